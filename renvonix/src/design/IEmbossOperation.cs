/*
 * Extends ITopologyOperation with a depth, a deboss flag and a target-face lookup under a
 * substitute policy. Focus is its only settable member.
 */
using com.renvonix.parametrics;
using com.renvonix.topology;

namespace com.renvonix.design
{
    public interface IEmbossOperation : ITopologyOperation, IDesignSketchProducer, IBooleanProducer
    {
        IDoubleParameter Depth { get; }

        bool IsDeboss { get; }

        IFace getTargetFace(UseSubstituteTopologyPolicy eSubstituteTopologyPolicy);
        EmbossFocus Focus { get; set; }
    }
}
