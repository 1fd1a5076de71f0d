/*
 * Describes a draft over faces about a neutral plane; the plane and the faces are each exposed
 * both as a property and as a method that takes a substitute-topology policy.
 */
using com.renvonix.geometry;

namespace com.renvonix.design
{
	public interface IFaceDraftOperation:IDraftOperation
	{
		object NeutralPlane
		{
			get;
		}

		IRemotePlaneProducerXYZ getNeutralPlane(UseSubstituteTopologyPolicy eSubstituteTopologyPolicy);

		IMember NeutralPlaneMember
		{
			get;
		}

		com.objectspace.jgl.Sequence Faces
		{
			get;
		}

		com.objectspace.jgl.Sequence getFaces(UseSubstituteTopologyPolicy eSubstituteTopologyPolicy);
		bool DraftReversed
		{
			get;
		}
	}
}
