using com.renvonix.parametrics;

namespace com.renvonix.design
{
    /// <summary>
    /// Emboss or deboss by projecting a sketch; IsIntoSketchPlane sets which side of the sketch
    /// plane the depth is taken on.
    /// </summary>
    public interface IEmbossProjectionOperation : ITopologyOperation, IDesignSketchProducer, IBooleanProducer
    {
        /// <summary>
        /// Get the IDoubleParameter for the projection depth.
        /// </summary>
        IDoubleParameter Depth { get; }

        /// <summary>
        /// Returns true if this IEmbossProjectionOperation produces a debossed body.
        /// Returns false is this IEmbossProjectionOperation produces an embossed body.
        /// </summary>
        bool IsDeboss { get; }

        /// <summary>
        /// Returns true if a thin feature's profile will be sketched on the
        /// sketch plane with the extrusion starting from the sketch plane.
        /// Returns false thin feature's profile will be sketched parallel to
        /// the sketch plane with the extrusion starting on the sketch plane and
        /// going away from the sketch plane.
        /// </summary>
        bool IsIntoSketchPlane { get; }
    }
}
