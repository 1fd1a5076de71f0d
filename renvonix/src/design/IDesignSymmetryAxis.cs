/*
 * Extends IDesignAxis with read-only access to a symmetry member and its topology target.
 */
using com.renvonix.engineering;
using com.renvonix.net;
using com.renvonix.repository;
using com.renvonix.topology;

namespace com.renvonix.design
{
    public interface IDesignSymmetryAxis : IDesignAxis
    {
        IDesignMember SymmetryMember { get; }

        ITopologyObject SymmetryTarget { get; }
    }
}
