/*
 * Declares a fixed set of ObservationAdjective values, each built once during static
 * initialization from a string equal to its own field name, naming kinds of session change such as
 * color, transform, undo or autosave. The struct keeps no instance data; code shares these static
 * instances, so adding a kind means adding another field here.
 */
using com.renvonix.utils;

namespace com.renvonix.engineering{
	/// <summary>
	/// Engineering session Interface
	/// </summary>
	public struct IEngineeringSession_Fields 
	{
		//  Observers

		public static readonly ObservationAdjective COLOR     = new ObservationAdjective( @"COLOR" );
		public static readonly ObservationAdjective PREVIEW     = new ObservationAdjective( @"PREVIEW" );
		public static readonly ObservationAdjective REFLECTIVITY     = new ObservationAdjective( @"REFLECTIVITY" );
		public static readonly ObservationAdjective FEATURE_COLOR     = new ObservationAdjective( @"FEATURE_COLOR" );
		public static readonly ObservationAdjective TRANSFORM     = new ObservationAdjective( @"TRANSFORM" );
		/// <summary>
		/// TRANSFORM_RETAIN_SELECTION is its own instance with a different name string from
		/// TRANSFORM, so handling that matches only TRANSFORM does not cover it.
		/// </summary>
		public static readonly ObservationAdjective TRANSFORM_RETAIN_SELECTION     = new ObservationAdjective( @"TRANSFORM_RETAIN_SELECTION" );
		public static readonly ObservationAdjective VISIBILITY     = new ObservationAdjective( @"VISIBILITY" );
		public static readonly ObservationAdjective RENAME     = new ObservationAdjective( @"RENAME" );
		public static readonly ObservationAdjective ADD_DIMENSION_STYLE     = new ObservationAdjective( @"ADD_DIMENSION_STYLE" );
		public static readonly ObservationAdjective REMOVE_DIMENSION_STYLE  = new ObservationAdjective( @"REMOVE_DIMENSION_STYLE" );
		public static readonly ObservationAdjective MODIFY_DIMENSION_STYLE     = new ObservationAdjective( @"MODIFY_DIMENSION_STYLE" );
		public static readonly ObservationAdjective MODIFY_USED_DIMENSION_STYLE     = new ObservationAdjective( @"MODIFY_USED_DIMENSION_STYLE" );
		public static readonly ObservationAdjective DIMENSION_ADDED_WITH_SKETCH     = new ObservationAdjective( @"DIMENSION_ADDED_WITH_SKETCH" );
		public static readonly ObservationAdjective DIMENSION_ADDED_FOR_REASSOCIATE  = new ObservationAdjective( @"DIMENSION_ADDED_FOR_REASSOCIATE" );
		public static readonly ObservationAdjective RESTORE  = new ObservationAdjective( @"RESTORE" );
		public static readonly ObservationAdjective RESTORE_REPLACEMENT  = new ObservationAdjective( @"RESTORE_REPLACEMENT" );
		/// <summary>
		/// AUTOSAVESTART and AUTOSAVEEND form a pair, as do UNDO and REDO below; each is a separate
		/// instance with its own name.
		/// </summary>
		public static readonly ObservationAdjective AUTOSAVESTART  = new ObservationAdjective( @"AUTOSAVESTART" );
		public static readonly ObservationAdjective AUTOSAVEEND  = new ObservationAdjective( @"AUTOSAVEEND" );
		public static readonly ObservationAdjective TIME_TO_SAVE  = new ObservationAdjective( @"TIME_TO_SAVE" );
		public static readonly ObservationAdjective UNDO  = new ObservationAdjective( @"UNDO" );
		public static readonly ObservationAdjective REDO  = new ObservationAdjective( @"REDO" );
		/// <summary>
		/// Its name parallels the SaveLockState key and the SaveLockStateProperty conversion in
		/// IEngineeringWorkspace_Fields.
		/// </summary>
		public static readonly ObservationAdjective MODIFY_SAVE_LOCK_STATE  = new ObservationAdjective( @"MODIFY_SAVE_LOCK_STATE" );
	}

}
