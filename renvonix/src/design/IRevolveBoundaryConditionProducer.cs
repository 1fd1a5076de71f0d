/*
 * Exposes one read-only IRevolveBoundaryCondition for producers that carry one.
 */
namespace com.renvonix.design
{
    public interface IRevolveBoundaryConditionProducer
    {
        IRevolveBoundaryCondition BoundaryCondition { get; }
    }
}
