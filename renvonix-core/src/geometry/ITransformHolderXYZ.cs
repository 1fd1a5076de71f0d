/*
 * Transform listener that also exposes its current transform.
 */
namespace com.renvonix.geometry
{
    public interface ITransformHolderXYZ : ITransformListenerXYZ
	{
		TransformXYZ getTransform();
	}
}
