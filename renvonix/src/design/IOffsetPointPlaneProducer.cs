/*
 * Describes a plane producer derived from a source plane and a source point, each with its own
 * member.
 */
using com.renvonix.utils;
using com.renvonix.net;
using com.renvonix.geometry;

namespace com.renvonix.design
{
	public interface IOffsetPointPlaneProducer:IGeometryProducer,IRemotePlaneProducerXYZ,IPlaneProducerXYZ
	{
		IRemotePlaneProducerXYZ SourcePlane
		{
			get;
		}
		IRemotePointProducerXYZ SourcePoint
		{
			get;
		}
		IMember BasePlaneMember
		{
			get;
		}
		IMember PointMember
		{
			get;
		}
	}
}
