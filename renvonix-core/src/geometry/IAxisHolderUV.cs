/*
 * Axis producer whose UV axis can also be replaced.
 */
namespace com.renvonix.geometry
{
    public interface IAxisHolderUV : IAxisProducerUV
    {
        void setAxis(AxisUV axis);
    }
}
