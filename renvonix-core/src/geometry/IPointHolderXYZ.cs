/*
 * XYZ point producer whose point can be set or given a transform to apply.
 */
namespace com.renvonix.geometry
{
    public interface IPointHolderXYZ : IPointProducerXYZ
	{
		void setPoint(PointXYZ point);
		void applyTransformToHolder(TransformXYZ transform);
    }
}
