/*
 * Extends ITopologyOperation with read-only access to one angle parameter.
 */
using com.renvonix.parametrics;

namespace com.renvonix.design
{
    public interface IDraftOperation : ITopologyOperation
    {
        IAngleParameter AngleParameter { get; }
    }
}
