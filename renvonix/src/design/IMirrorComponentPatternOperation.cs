/*
 * Describes a component pattern mirrored across a plane, giving the seed inclusions, the mirror
 * inclusions for each seed, and the mirror members.
 */
using System;

namespace com.renvonix.design
{
	public interface IMirrorComponentPatternOperation:IComponentPatternOperation
	{
		com.renvonix.geometry.IRemotePlaneProducerXYZ MirrorPlane
		{
			get;
		}

		IDesignMember MirrorPlaneMember
		{
			get;
		}

		/// <summary>
		/// Each seed inclusion is paired with a dictionary from guid to mirror type; because this
		/// is a list of pairs, finding a given seed means a linear scan.
		/// </summary>
		System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<IDesignInclusion,
					System.Collections.Generic.Dictionary<com.renvonix.utils.Guid, MirrorComponentType>>> PatternSeedInfos
		{
			get;
		}

		System.Collections.Generic.List<IDesignInclusion> getMirrorInclusionsForSeed(IDesignInclusion seedInclusion);
		System.Collections.Generic.List<IDesignInclusion> getSeedInclusions();
		System.Collections.Generic.List<IDesignMember> getMirrorMembers();
	}
}
