namespace com.renvonix.net.transport
{
	/// <summary>
	/// Marks a message handled by the pipe itself (identity, exceptions, pings).
	/// </summary>
	public interface IPipeMessage
	{
	}
}
