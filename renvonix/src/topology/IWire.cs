namespace com.renvonix.topology
{
	/// <summary>
	/// Summary description for IWire.
	/// </summary>
	public interface IWire : ITopologyObject, com.renvonix.net.IRemote, IEdgeSource
	{
		/// <summary>
		/// Edges of the wire, in sequence order.
		/// </summary>
		com.objectspace.jgl.Sequence EdgeSequence { get; }
	}
}
