/*
 * Sweep termination condition that stops at a geometry target, with an offset and the member it
 * belongs to.
 */
using System;
using com.renvonix.net;
using com.renvonix.parametrics;

namespace com.renvonix.design
{
    public interface ISweepToGeometryCondition : ISweepTerminationCondition
    {
                    Double GeometryOffset { get; }
                    IDesignMember GeometryMember { get; }


                    /// <summary>
                    /// The target is fetched with an explicit substitute-topology policy; no
                    /// policy-free form is declared.
                    /// </summary>
                    IRemote getGeometryTarget(UseSubstituteTopologyPolicy eSubstituteTopologyPolicy);
    }
}
