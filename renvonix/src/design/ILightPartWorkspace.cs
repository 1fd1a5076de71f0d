/*
 * Describes a workspace with a numeric load state and a lookup of light topology mapped from
 * source topology within a given body.
 */
using com.renvonix.topology;

namespace com.renvonix.design
{
	public interface ILightPartWorkspace
	{
		int LoadState
		{
			get;
		}

		ILightTopology getMappedLightTopology(ITopologyObject sourceTopology, ISolidBody findInBody);

		bool isLoaded(int? configurationId);
	}

	public struct ILightPartWorkspace_Fields
	{
		public const int UNLOADED_STATE = 0;
		public const int BODY_LOADED_STATE = 1;
		public const int PART_LOADED_STATE = 2;		
	}
}
