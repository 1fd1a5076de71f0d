/*
 * Describes a boundary condition set at an offset from a topology target, which can also be
 * fetched under a substitute-topology policy.
 */
using com.renvonix.net;

namespace com.renvonix.design
{
	public interface IOffsetTopologyEndCondition:IBoundaryCondition
	{
		IDesignMember TopologyMember
		{
			get;
		}
		double TopologyOffset
		{
			get;
		}
		IRemote TopologyTarget
		{
			get;
		}

		IRemote getTopologyTarget(UseSubstituteTopologyPolicy eSubstitutePolicy);
	}
}
