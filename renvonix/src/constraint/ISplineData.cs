/*
 * Declares a single read-only integer mask that spline data exposes.
 */
namespace com.renvonix.constraint
{
    public interface ISplineData
    {
        int DataMask { get; }
    }
}
