namespace com.renvonix.topology
{
	/// <summary>
	/// Summary description for ISubstituteTopologyObject.
	/// </summary>
	public interface ISubstituteTopologyObject
	{
		com.renvonix.utils.IDataMeshProducer getDataMeshProducer();

		/// <summary>
		/// False means no mesh is available for display.
		/// </summary>
		bool HasVisualMeshData { get; }

		/// <summary>
		/// True means the object is drawn as a wireframe rather than shaded.
		/// </summary>
		bool VisualizeAsWire { get; }
	}
}
