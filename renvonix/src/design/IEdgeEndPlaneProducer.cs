using com.renvonix.geometry;
using com.renvonix.topology;

namespace com.renvonix.design
{
    /// <summary>
    /// An IEdgeEndPlaneProducer produces a PlaneXYZ aligned with one end of a given topological edge along with a x-axis that's orthogonal to a specified face.
    /// </summary>
    public interface IEdgeEndPlaneProducer : IGeometryProducer, IRemotePlaneProducerXYZ
    {
        /// <summary>
        /// Gets the IRemoteAxisProducerXYZ that produced the topological edge from which the plane is produced.
        /// </summary>
        IRemoteAxisProducerXYZ SourceAxis { get; }

        /// <summary>
        /// Gets the IMember owning the IRemoteAxisProducerXYZ that produced the topological edge from which the plane is produced.
        /// </summary>
        IMember AxisMember { get; }

        /// <summary>
        /// Gets the IFace to which the x-axis of the produced plane orthogonal.
        /// </summary>
        IFace SourceFace { get; }

        /// <summary>
        /// Gets the IMember owning the IFace to which the x-axis of the produced plane orthogonal.
        /// </summary>
        IMember FaceMember { get; }

        /// <summary>
        /// Gets the boolean that indicates whether the produced plane is reversed for the start of the axis.  A reversed plane has a z-axis that points away from the edge.
        /// </summary>
        bool Reversed { get; }
    }
}
