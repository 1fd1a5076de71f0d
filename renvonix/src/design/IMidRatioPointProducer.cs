/*
 * Describes a point producer built from two source points, each with its own member, and a double
 * ratio.
 */
using com.renvonix.net;
using com.renvonix.geometry;

namespace com.renvonix.design
{
	public interface IMidRatioPointProducer:IGeometryProducer
	{
		IRemotePointProducerXYZ SourcePoint1
		{
			get;
		}
		IMember PointMember1
		{
			get;
		}
		IRemotePointProducerXYZ SourcePoint2
		{
			get;
		}
		IMember PointMember2
		{
			get;
		}
		double Ratio
		{
			get;
		}
	}
}
