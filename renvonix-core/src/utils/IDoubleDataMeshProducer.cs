using com.objectspace.jgl.adapters;

namespace com.renvonix.utils
{
	/// <summary>
	///  %*This* Interface defines a method for a class that contains or produces mesh data.
	/// </summary>
	public interface IDoubleDataMeshProducer : IDataMeshProducer
	{
		/// <summary>
		/// Double-precision versions of the normal and vertex arrays from IDataMeshProducer.
		/// </summary>
		DoubleArray NormalDoubleData { get; }
		DoubleArray VertexDoubleData { get; }
	}
}
