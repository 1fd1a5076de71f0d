/*
 * Boundary condition adding a read-only double NegativeDepth.
 */
namespace com.renvonix.design
{
    public interface IThroughAllEndCondition : IBoundaryCondition
    {
        double NegativeDepth { get; }
    }
}
