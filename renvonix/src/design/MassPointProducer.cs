/*
 * Supplies a point by asking the design for mass properties for its active configuration, passing
 * 0.1 as the first argument, and returning the centre of gravity. A TopologyException from that
 * call is logged and turns into a null result.
 */
using com.renvonix.geometry;
using com.renvonix.topology;
using com.renvonix.utils;

namespace com.renvonix.design
{
    [System.Serializable]
	public class MassPointProducer : IPointProducerXYZ
	{
        public MassPointProducer(IDesign design)
        {
            this.design = design;
        }

        IDesign design;

        public virtual PointXYZ getPoint()
        {
            try
            {
                return design.getMassProperties(0.1, design.ActiveConfiguration.Id).CenterofGravity;
            }
            catch (TopologyException e) // thrown by getMassProperties
            {
                ApplicationContext.logException(e);
            }
            // On null, HoleStep.RootPoint falls back to the origin.
            return null;
        }

        public override bool Equals(System.Object that)
        {
            return that is MassPointProducer;
        }
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
