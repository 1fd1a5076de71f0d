/*
 * Describes a geometry producer derived from a source plane and a source point, each with its own
 * member.
 */
using com.renvonix.net;
using com.renvonix.geometry;
using com.renvonix.utils;

namespace com.renvonix.design
{
	/// <summary>
	/// Summary description for IPointPlaneAxisProducer.
	/// </summary>
	public interface IPointPlaneAxisProducer:IGeometryProducer
	{
		IRemotePlaneProducerXYZ SourcePlane
		{
			get;
		}
		IRemotePointProducerXYZ SourcePoint
		{
			get;
		}
		IMember PlaneMember
		{
			get;
		}
		IMember PointMember
		{
			get;
		}
	}
}
