/*
 * Surface thicken operation with a thickness parameter, reversed and both-sides flags, and the
 * surface body name.
 */
using com.renvonix.engineering;
using com.renvonix.net;
using com.renvonix.parametrics;
using System;

namespace com.renvonix.design
{
    public interface IThickenSurfaceOperation : ITopologyOperation
    {
        Boolean Reversed { get; }
        Boolean BothSides { get; }
        IDoubleParameter Thickness { get; }
        String SurfaceBodyName { get; }
    }
}
