/*
 * Design plane contract combining plane production, remote access, suppression, deletion, naming
 * and associated-geometry members, plus a read-only sequence of parameters.
 */
namespace com.renvonix.design
{
	public interface IDesignAssociatedPlane:IDesignPlane, com.renvonix.geometry.IRemotePlaneProducerXYZ, com.renvonix.geometry.IPlaneProducerXYZ, com.renvonix.net.IRemote, IDesignReferenceGeometry, IDesignComponent, com.renvonix.engineering.ISuppressible, IDesignDeletable, com.renvonix.utils.IDeletable, com.renvonix.utils.IRemoteNameProducer, com.renvonix.utils.INameProducer, IDesignAssociatedGeometry
	{
		com.objectspace.jgl.Sequence Parameters
		{
			get;
		}
	}
}
