/*
 * Geometry producer exposing its source IFace and the IMember it belongs to.
 */
using com.renvonix.net;
using com.renvonix.topology;

namespace com.renvonix.design
{
    public interface IRevolvedFaceAxisProducer : IGeometryProducer
    {
        IFace SourceFace { get; }
        IMember FaceMember { get; }
    }
}
