namespace com.renvonix.engineering
{
	/// <summary>
	/// Values that stand for "no value": a material property that is missing or cannot be read
	/// reads as DOUBLE_IRM_VALUE, which no physical property takes.
	/// </summary>
	public static class IrmConstants
	{
		public const double DOUBLE_IRM_VALUE = -1.0;
	}
}
