using TransformXYZ = com.renvonix.geometry.TransformXYZ;

namespace com.renvonix.engineering
{
	/// <summary>
	/// Summary description for IDimensionXYZ.
	/// </summary>
	public interface IDimensionXYZ : IDimensionProducer
	{
		/// <summary>
		/// The 3D plane in which this dimension lies.
		/// </summary>
		com.renvonix.geometry.PlaneXYZ getPlane();
	}
}
