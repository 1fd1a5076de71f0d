/*
 * Adds a second, solid set of face, normal and vertex data, each with its size or count, alongside
 * the inherited mesh data, plus a double-sided flag.
 */
using com.objectspace.jgl.adapters;

namespace com.renvonix.utils
{
	/// <summary>
	/// Summary description for ISolidDataMeshProducer.
	/// </summary>
	public interface ISolidDataMeshProducer : IDataMeshProducer
	{
		IntArray SolidFaceData { get; }
		int SolidFaceDataSize { get; }
		int SolidNormalCount { get; }
		FloatArray SolidNormalData { get; }
		int SolidVertexCount { get; }
		FloatArray SolidVertexData { get; }
		bool DoubleSided { get; }
	}
}
