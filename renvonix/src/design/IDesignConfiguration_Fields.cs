namespace com.renvonix.design
{
	/// <summary>
	/// Constants for configuration sync, availability, unlock modes and lock flags.
	/// </summary>
	public struct IDesignConfiguration_Fields
	{
		// Configuration specific sync status: fields and constants
		public const int UNKNOWN_SYNC_WITH_ACTIVE_CONFIG = 0; // i.e., unknown whether in sync
		public const int IN_SYNC_WITH_ACTIVE_CONFIG = 1; // e.g., neither assm nor it's members have been modified since last sync
		public const int NOT_IN_SYNC_WITH_ACTIVE_CONFIG = 2; // details of unsynced state may be obtained by user
		
		// Configuration specific availability: fields and constants
		public const int UNKNOWN_AVAILABILITY = 0; // i.e., defer to active configuration
		public const int AVAILABLE = 1;
		public const int NOT_AVAILABLE = 2;
		
		/// <summary>
		/// ID given to the first, default configuration.
		/// </summary>
		public const int INITIAL_DEFAULT_CONFIGURATION_ID = 0;
		
		/// <summary>
		/// Unlock scope values 0 to 3 and unlock change values 0 to 2 share numbers, so keep each
		/// set to its own field.
		/// </summary>
		public const int UNLOCK_ACTIVE_CONFIGURATION_ONLY = 0;
		public const int UNLOCK_ALL_CONFIGURATIONS = 1;
		public const int UNLOCK_SELECT_CONFIGURATIONS = 2;
		public const int UNLOCK_PER_CONFIGURATION_SETTINGS = 3; // i.e., uses per-configuration CustomItems
		public const int UNLOCK_NONE = 0;
		public const int UNLOCK_ALL_CHANGES = 1;
		public const int UNLOCK_SPECIFIC_CHANGES = 2;
		/// <summary>
		/// Flags from here to 0x1000 are single bits that are OR-ed into one int such as
		/// CustomLocks.
		/// </summary>
		public const int SUPPRESS_NEW_FEATURES = 0x1;
		public const int SUPPRESS_NEW_INCLUSIONS = 0x2;
		public const int SUPPRESS_NEW_MATINGS = 0x4;
		public const int LOCK_PARAMETER_VALUES = 0x8;
		public const int LOCK_PROPERTY_VALUES = 0x10;
		public const int LOCK_COMPONENT_CONFIG = 0x20; // use specific version of component design
		public const int HIDE_NEW_INCLUSIONS = 0x40;
		public const int HIDE_NEW_REF_GEOMETRY = 0x80;
		public const int HIDE_NEW_ANNOTATIONS = 0x100;
		public const int HIDE_NEW_SKETCHES = 0x200;
		public const int LOCK_OTHER_EDITS = 0x400;
		public const int LOCK_ACTIVE_SECTION_VIEW = 0x800;
		public const int UNLOCK_ALL_OVERRIDE = 0x1000;
		/// <summary>
		/// Combines five flags: 0x8 | 0x400 | 0x800 | 0x10 | 0x80 = 0xC98. Suppress flags and the
		/// other hide flags are left out.
		/// </summary>
		public const int ALL_CUSTOM_LOCKS = LOCK_PARAMETER_VALUES | LOCK_OTHER_EDITS | LOCK_ACTIVE_SECTION_VIEW | LOCK_PROPERTY_VALUES | HIDE_NEW_REF_GEOMETRY;
	}
}
