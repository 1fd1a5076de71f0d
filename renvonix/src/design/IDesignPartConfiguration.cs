/*
 * Holds integer sentinel constants for part states and configurations, and declares a part state
 * that adds a rollover check to the state, suppression, deletion and remote-naming contracts.
 */
namespace com.renvonix.design
{

		using com.renvonix.engineering;
		using com.renvonix.geometry;
		using com.renvonix.net;
		using com.renvonix.parametrics;
		using com.renvonix.topology;
		using com.renvonix.utils;
		using com.objectspace.jgl;
	using Nullable = System.Nullable<int>;


	////////////////////////////////////////////////////////////////////////////////////////////////
	// Struct IDesignPartConfiguration_Fields:
	public struct IDesignPartConfiguration_Fields
	{
		public const int ALL_PART_CUSTOM_LOCKS = 3225;
		/// <summary>
		/// NO_STATE_INDEX, UNKNOWN_RESTORED_STATE_ID and NO_STATE_ID all equal -1, so a value of -1
		/// alone cannot show which meaning was intended; only NEW_STATE_ID at -2 is distinct.
		/// </summary>
		public const int NO_STATE_INDEX = -1;
		public const int NEW_STATE_ID = -2;
		public const int UNKNOWN_RESTORED_STATE_ID = -1;
		public const int NO_STATE_ID = -1;
	}

	////////////////////////////////////////////////////////////////////////////////////////////////
	// Interface IDesignPartState:
	//
	public interface IDesignPartState : IDesignState, ISuppressible, IDesignDeletable, IRemoteNameProducer
	{
		bool canRollover();
	}


}
