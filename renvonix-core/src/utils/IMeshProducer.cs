namespace com.renvonix.utils
{
	/// <summary>
	/// Marker interface for anything that yields a display mesh
	/// (see IDataMeshProducer and IHandleMeshProducer).
	/// </summary>
	public interface IMeshProducer
	{
	}
}
