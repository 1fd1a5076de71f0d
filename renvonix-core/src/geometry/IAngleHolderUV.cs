/*
 * Angle producer whose angle can also be replaced through setAngle.
 */
namespace com.renvonix.geometry
{
    public interface IAngleHolderUV : IAngleProducerUV
    {
        void setAngle(AngleUV point);
    }
}
