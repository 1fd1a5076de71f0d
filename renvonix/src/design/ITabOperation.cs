/*
 * Tab operation combining the topology, boolean and sketch producer contracts, plus a read-only
 * Reversed flag.
 */
using System;
using com.renvonix.engineering;
using com.renvonix.parametrics;
using com.renvonix.net;
using com.renvonix.topology;

namespace com.renvonix.design
{
    public interface ITabOperation : ITopologyOperation, IBooleanProducer, IDesignSketchProducer
    {
                    Boolean Reversed { get; }
    }
}
