namespace com.renvonix.engineering
{
	/// <summary>
	/// Trailing zeros status of a measurement segment format (TrailingZerosStatus): SMART 0 drops
	/// them from whole values only, ON 1 shows them, OFF 2 suppresses them.
	/// </summary>
	public enum TrailingZero
	{
		SMART = 0,
		ON = 1,
		OFF = 2
	}
}
