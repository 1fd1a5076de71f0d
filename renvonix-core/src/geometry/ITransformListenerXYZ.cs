/*
 * Receiver of an XYZ transform to apply.
 */
namespace com.renvonix.geometry
{
    public interface ITransformListenerXYZ
	{
		void applyTransform(TransformXYZ transform);
	}
}
