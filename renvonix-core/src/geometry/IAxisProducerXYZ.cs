/*
 * Source of a single AxisXYZ value read through getAxis.
 */
namespace com.renvonix.geometry
{
    public interface IAxisProducerXYZ
	{
		AxisXYZ getAxis();
	}
}
