using System;
using com.renvonix.utils;

namespace com.renvonix.engineering{

	/// <summary>
	///  This is really not an interface - it is basically for constimts.
	/// </summary>
	public struct IBlockDefinitionSession_Fields
	{
		// Possible return values from the CheckConstraintForPossibility
		public const int CONSTRAINT_POSSIBLE = 1;
		/// <summary>
		/// Result codes are distinct powers of two, so they can be combined and tested as bit
		/// flags.
		/// </summary>
		public const int CONSTRAINT_ALREADY_EXISTS = 2;
		public const int CONSTRAINT_NOT_POSSIBLE = 4;
		public const int CONSTRAINT_UNKNOWN = 8;

		// Possible return values from CommitConstraint
		public const int CONSTRAINT_FAILED = 16;
		public const int CONSTRAINT_SUCCESS = 32;
		
		// Possible return values from CheckConstraintForPossibility and CommitConstraint
		public const int CONSTRAINT_OVERDEFINED = 64;

		/// <summary>
		/// These status codes are a plain sequence starting at 0 for success; unlike the constraint
		/// codes they are not bit flags.
		/// </summary>
		public const int SUCCESS = 0;
		public const int DCM_FAILURE = 1;
		public const int DESIGN_FAILURE = 2;
		public const int CONVERT_REGULAR_FIGURES = 3;
		public const int CONVERT_REFERENCE_FIGURES = 4;
		public const int UPDATE_DRIVEN_PARAMETERS_FAILURE = 5;

		/// <summary>
		/// Change-notification tags; the text passed in is the tag's identity.
		/// </summary>
		public static readonly ObservationAdjective FIX_GEOMETRY			= new ObservationAdjective( @"FIX_GEOMETRY" );
		public static readonly ObservationAdjective UNFIX_GEOMETRY			= new ObservationAdjective( @"UNFIX_GEOMETRY" );
		public static readonly ObservationAdjective EDIT_TAG_INSTANCE		= new ObservationAdjective( @"EDIT_TAG_INSTANCE" );
		public static readonly ObservationAdjective UPDATE_REFERENCE_NODES	= new ObservationAdjective( @"UPDATE_REFERENCE_NODES" );

		public const String SKETCH_FORMAT_NAME = "RENVONIX_SKETCH";
	}
}
