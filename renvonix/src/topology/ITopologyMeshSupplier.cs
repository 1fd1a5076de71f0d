namespace com.renvonix.topology
{
	/// <summary>
	/// Summary description for ITopologyMeshSupplier.
	/// </summary>
	public interface ITopologyMeshSupplier
	{
		/// <summary>
		/// Returns the mesh producer for the given topology object.
		/// </summary>
		com.renvonix.utils.IDataMeshProducer getDataMesh(ITopologyObject topologyObject);
	}
}
