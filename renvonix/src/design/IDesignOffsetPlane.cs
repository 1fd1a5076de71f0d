/*
 * Design plane defined relative to a base plane: it exposes the member and the remote plane
 * producer of the base plane, and the offset as a double parameter.
 */
namespace com.renvonix.design
{
	public interface IDesignOffsetPlane:IDesignPlane, com.renvonix.geometry.IRemotePlaneProducerXYZ, com.renvonix.geometry.IPlaneProducerXYZ, com.renvonix.net.IRemote, IDesignReferenceGeometry, IDesignComponent, com.renvonix.engineering.ISuppressible, IDesignDeletable, com.renvonix.utils.IDeletable, com.renvonix.utils.IRemoteNameProducer, com.renvonix.utils.INameProducer
	{
		IDesignMember BasePlaneMember
		{
			get;
		}
		com.renvonix.geometry.IRemotePlaneProducerXYZ BasePlaneTarget
		{
			get;
			
		}
		com.renvonix.parametrics.IDoubleParameter Offset
		{
			get;
			
		}
	}
}
