/*
 * Describes a plane producer built from a source point and its member, an axis generator, and a
 * Normal flag.
 */
using com.renvonix.net;
using com.renvonix.geometry;
using com.renvonix.utils;

namespace com.renvonix.design
{
	public interface IPointAxisPlaneProducer:IGeometryProducer,IRemotePlaneProducerXYZ,IPlaneProducerXYZ
	{
		IRemotePointProducerXYZ SourcePoint
		{
			get;
		}
		IMember PointMember
		{
			get;
		}
		IDirectedAxisXYZGenerator AxisGenerator
		{
			get;
		}
		bool Normal
		{
			get;
		}
	}
}
