/*
 * Source of a vector that can also copy itself under a transform.
 */
namespace com.renvonix.geometry
{
    public interface IVectorProducerXYZ
	{
		VectorXYZ getVector();
		IVectorProducerXYZ copyTransform(TransformXYZ transform);
	}
}
