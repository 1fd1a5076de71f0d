/*
 * Design point contract built like the associated plane: it combines point production, remote
 * access, suppression, deletion, naming and associated-geometry members, plus read-only
 * parameters.
 */
namespace com.renvonix.design
{
	public interface IDesignAssociatedPoint:IDesignPoint, com.renvonix.geometry.IRemotePointProducerXYZ, com.renvonix.net.IRemote, com.renvonix.geometry.IPointProducerXYZ, IDesignReferenceGeometry, IDesignComponent, com.renvonix.engineering.ISuppressible, IDesignDeletable, com.renvonix.utils.IDeletable, com.renvonix.utils.IRemoteNameProducer, com.renvonix.utils.INameProducer, IDesignAssociatedGeometry
	{
		com.objectspace.jgl.Sequence Parameters
		{
			get;
		}
	}
}
