using System;
using com.renvonix.geometry;
using com.renvonix.net;
using com.renvonix.topology;

namespace com.renvonix.design
{

    /** A producer of a plane tangent to a face, a plane and a slope from
        the intersection of the plane with the face.
    */
    public interface ITangentSlopePlaneProducer : IGeometryProducer, IRemotePlaneProducerXYZ
    {
                    /// <summary>
                    /// Produces a plane tangent to a face, sloped from where a source plane crosses
                    /// that face. VersionID is kept so that planes stored under older rules are
                    /// still evaluated the same way.
                    /// </summary>
                    IFace SourceFace { get; }
                    IRemotePlaneProducerXYZ SourcePlane { get; }
                    IMember BasefaceMember { get; }
                    IMember PlaneMember { get; }
                    /// <summary>
                    /// IsAxis and IsReversed change the resulting plane, so they have to be copied
                    /// along with the sources.
                    /// </summary>
                    Boolean IsAxis { get; }
                    Boolean IsReversed { get; }
                    int VersionID { get; }
    }



}
