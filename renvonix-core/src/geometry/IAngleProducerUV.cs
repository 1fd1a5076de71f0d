/*
 * Source of a single AngleUV value read through getAngle.
 */
namespace com.renvonix.geometry
{
    public interface IAngleProducerUV
    {
        AngleUV getAngle();
    }
}
