/*
 * Geometry and plane producer built from three point producers, each paired by number with the
 * IMember it belongs to. Source and member properties with the same number are meant to describe
 * the same point, so a caller must keep them matched.
 */
using com.renvonix.geometry;
using com.renvonix.net;
using com.renvonix.parametrics;


namespace com.renvonix.design
{

    /** A producer of a plane defined by points.
    */
    public interface IThreePointPlaneProducer : IGeometryProducer, IRemotePlaneProducerXYZ
    {
		IRemotePointProducerXYZ SourcePoint1 { get; }
		IRemotePointProducerXYZ SourcePoint2 { get; }
		IRemotePointProducerXYZ SourcePoint3 { get; }
        IMember PointMember1 { get; }
        IMember PointMember2 { get; }
        IMember PointMember3 { get; }
    }



}
