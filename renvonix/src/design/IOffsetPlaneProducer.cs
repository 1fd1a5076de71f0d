/*
 * Describes a plane producer offset from a source plane, exposing that plane and its base member.
 */
using com.renvonix.utils;
using com.renvonix.net;
using com.renvonix.geometry;

namespace com.renvonix.design
{
	public interface IOffsetPlaneProducer:IGeometryProducer,IRemotePlaneProducerXYZ,IPlaneProducerXYZ
	{
		IRemotePlaneProducerXYZ SourcePlane
		{
			get;
		}
		IMember BasePlaneMember
		{
			get;
		}
	}
}
