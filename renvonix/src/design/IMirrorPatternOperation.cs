/*
 * Describes a pattern mirrored across a plane member.
 */
using com.renvonix.geometry;

namespace com.renvonix.design
{
	public interface IMirrorPatternOperation:IPatternOperation
	{
		/// <summary>
		/// Callers that omit the argument pass UseSubstituteTopologyPolicy.Never.
		/// </summary>
		IRemotePlaneProducerXYZ getPlane(UseSubstituteTopologyPolicy eSubstitutePolicy
						= UseSubstituteTopologyPolicy.Never);

		IDesignMember PlaneMember
		{
			get;
		}
	}
}
