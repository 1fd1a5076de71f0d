namespace com.renvonix.net.transport
{
	/// <summary>
	/// Marks a message handled by the transport itself (peer and domain management).
	/// </summary>
	public interface ITransportMessage
	{
	}
}
