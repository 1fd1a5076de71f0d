/*
 * Adds to the mesh producer contract: face data as an int array with its size, and normals and
 * vertices as float arrays, each with a count.
 */
using com.objectspace.jgl.adapters;

namespace com.renvonix.utils
{
	/// <summary>
	/// Summary description for IDataMeshProducer.
	/// </summary>
	public interface IDataMeshProducer : IMeshProducer
	{
		IntArray FaceData { get; }
		int FaceDataSize { get; }
		int NormalCount { get; }
		FloatArray NormalData { get; }
		int VertexCount { get; }
		FloatArray VertexData { get; }
	}
}
