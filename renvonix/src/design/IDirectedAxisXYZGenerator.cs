using com.renvonix.geometry;
using com.renvonix.topology;
using System.Collections.Generic;

namespace com.renvonix.design
{
    /// <summary>
    /// Gives an axis producer and its orienting face as one pair.
    /// </summary>
    public interface IDirectedAxisXYZGenerator
    {
        //if called on the actual subassembly member -- could return null.
        KeyValuePair<IRemoteAxisProducerXYZ, IFace> AxisProducer_OrientingFacePair { get; }

        /// <summary>
        /// Same pair, found under the given substitute topology policy.
        /// </summary>
        KeyValuePair<IRemoteAxisProducerXYZ, IFace> getAxisProducer_OrientingFacePair(UseSubstituteTopologyPolicy eSubstitutePolicy);

        IDesignMember AxisProducerMember { get; }  //the member on which this feature existed before it was adjusted for assembly. This differs in a subassembly case. Will never return the subassemblymember
        /// <summary>
        /// The direction of the axis.
        /// </summary>
        DirectedAxisOrientation Orientation { get; }
    }
}
