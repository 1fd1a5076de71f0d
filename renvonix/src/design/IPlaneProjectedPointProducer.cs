/*
 * Describes a coordinates point producer built from a source plane and a source point, each with
 * its own member.
 */
using com.renvonix.utils;
using com.renvonix.net;
using com.renvonix.geometry;

namespace com.renvonix.design
{
	public interface IPlaneProjectedPointProducer:ICoordinatesPointProducer,IGeometryProducer
	{
		IRemotePlaneProducerXYZ SourcePlane
		{
			get;
		}
		IMember PlaneMember
		{
			get;
		}
		IRemotePointProducerXYZ SourcePoint
		{
			get;
		}
		IMember PointMember
		{
			get;
		}
	}
}
