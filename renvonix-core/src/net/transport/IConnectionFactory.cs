namespace com.renvonix.net.transport
{
	/// <summary>
	/// Summary description for IConnectionFactory.
	/// </summary>
	public interface IConnectionFactory
	{
		/// <summary>
		/// Creates a connection to one peer over the given transport within a network context.
		/// </summary>
		Connection newConnection(core.NetContext context, Transport transport, PeerEndPoint destination);
	}
}
