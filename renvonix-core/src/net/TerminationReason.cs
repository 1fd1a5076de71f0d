namespace com.renvonix.net
{
	/// <summary>
	/// Marks an event that carries a termination reason; the reason codes are in
	/// <see cref="TerminationReason_Fields"/>.
	/// </summary>
	public interface TerminationReason
	{
	}
}
