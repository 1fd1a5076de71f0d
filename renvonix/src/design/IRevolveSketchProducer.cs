/*
 * Revolve producer that combines the boolean, sketch, thin and boundary-condition producer
 * contracts. It adds forward and reverse angle parameters, a default dimension style, and the
 * revolve axis, both as a producer and as a resolved AxisXYZ.
 */
using com.renvonix.engineering;
using com.renvonix.parametrics;
using com.renvonix.geometry;
using com.renvonix.net;

namespace com.renvonix.design
{
    public interface IRevolveSketchProducer : IBooleanProducer, IDesignSketchProducer, IThinProducer, IRevolveBoundaryConditionProducer
    {
                    DimensionStyle DefaultDimensionStyle { get; }
                    IAngleParameter RevolveAngle { get; }
                    IAngleParameter ReverseRevolveAngle { get; }
                    IRemoteAxisProducerXYZ RevolveAxisProducer { get; }
                    /// <summary>
                    /// Overload of RevolveAxisProducer that takes an explicit substitute-topology
                    /// policy.
                    /// </summary>
                    IRemoteAxisProducerXYZ getRevolveAxisProducer(UseSubstituteTopologyPolicy eSubstituteTopologyPolicy);
                    AxisXYZ RevolveAxis { get; }
    }
}
