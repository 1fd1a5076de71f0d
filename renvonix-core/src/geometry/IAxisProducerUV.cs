/*
 * Source of a single AxisUV value read through getAxis.
 */
namespace com.renvonix.geometry
{
    public interface IAxisProducerUV
    {
        AxisUV getAxis();
    }
}
