/*
 * Describes a point producer built from a source plane and a source axis, each with its own
 * member.
 */
using com.renvonix.net;
using com.renvonix.geometry;

namespace com.renvonix.design
{
	/// <summary>
	/// Summary description for IPlaneAxisPointProducer.
	/// </summary>
	public interface IPlaneAxisPointProducer:IGeometryProducer
	{
		IRemotePlaneProducerXYZ SourcePlane
		{
			get;
		}
		IMember PlaneMember
		{
			get;
		}
		IRemoteAxisProducerXYZ SourceAxis
		{
			get;
		}
		IMember AxisMember
		{
			get;
		}
	}
}
