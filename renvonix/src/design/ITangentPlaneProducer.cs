using com.renvonix.geometry;
using com.renvonix.net;
using com.renvonix.topology;

namespace com.renvonix.design
{

    /** A producer of a plane tangent to a selected face.
    */
    public interface ITangentPlaneProducer : IGeometryProducer, IRemotePlaneProducerXYZ
    {
                    /// <summary>
                    /// Produces a plane tangent to a face. The source point locates where on the
                    /// face the tangent is taken.
                    /// </summary>
                    IFace SourceFace { get; }
                    IRemotePointProducerXYZ SourcePoint { get; }
                    IMember BasefaceMember { get; }
                    IMember PointMember { get; }
    }



}
