/*
 * Describes a coordinates point producer derived from a source point and its member.
 */
using com.renvonix.net;
using com.renvonix.geometry;

namespace com.renvonix.design
{
	public interface IOffsetPointProducer:ICoordinatesPointProducer,IGeometryProducer
	{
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
