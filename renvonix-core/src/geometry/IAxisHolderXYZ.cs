/*
 * Axis producer whose XYZ axis can also be replaced.
 */
namespace com.renvonix.geometry
{
    public interface IAxisHolderXYZ : IAxisProducerXYZ
	{
		void setAxis(AxisXYZ axis);
	}
}
