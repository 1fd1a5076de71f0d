using System;
using com.renvonix.geometry;
using com.renvonix.net;
using com.renvonix.parametrics;
namespace com.renvonix.design
{
    /// <summary>
    /// Contract for moving a surface by a transform, driven by parameters, by producers of an axis
    /// or plane, and by any attached free-drag transforms. It implements ICloneable, so a copy has
    /// to bring its parameters and producers along with it.
    /// </summary>
    public partial interface IPositionSurfaceTransform : System.ICloneable
    {
        void addFreeDragTransform(FreeDragSurfaceTransform freeDragTransform);
        IAngleParameter AxisEdgeAngleParameter { get; set; }
        IDoubleParameter AxisEdgeOffsetParameter { get; set; }
        /// <summary>
        /// This property has a setter only. Callers read the source back through
        /// AxisProducerSource.
        /// </summary>
        IRemoteAxisProducerXYZ AxisEdgeProducer { set; }
        IRemote AxisProducerSource { get; }
        TransformXYZ getMoveTransform();
        /// <summary>
        /// This overload takes a preview transform, so the move can be worked out against a
        /// transform that is still being edited.
        /// </summary>
        TransformXYZ getMoveTransform(TransformXYZ previewTransform);
        bool IsActive { get; set; }
        /// <summary>
        /// The flag tells the check whether the transform is being edited or newly created, so the
        /// two cases may be held to different rules.
        /// </summary>
        bool isValidTransform(bool isEditingOperation);
        /// <summary>
        /// MoveMethod and MoveType are plain ints, and their allowed values are not defined in this
        /// contract.
        /// </summary>
        int MoveMethod { get; set; }
        int MoveType { get; set; }
        IDoubleParameter MoveXParameter { get; set; }
        IDoubleParameter MoveYParameter { get; set; }
        IDoubleParameter MoveZParameter { get; set; }
        IRemote PlaneFaceProducer { get; set; }
        IRemote PlaneFaceFromPointProducer { get; set; }
        IRemote PlaneFaceToPointProducer { get; set; }
        void removeFreeDragTransform(FreeDragSurfaceTransform freeDragTransform);
        bool Reverse { get; set; }
    }
}
