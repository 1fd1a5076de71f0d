/*
 * Defines integer codes for the tokens of a thread text template and the localized display names
 * for most of them. The codes fall in three bands: placeholder values from 0 to 17, fixed symbols
 * from 2000 to 2010, and user-defined tokens numbered from 3000. The const codes are compiled into
 * the code that uses them. The names are static readonly fields filled by
 * LString.getLocalizedString when the struct's static data is first touched, so they use the
 * locale active at that moment and never change afterwards.
 */
using System;
using com.renvonix.executive.locale;

namespace com.renvonix.engineering
{
	/// <summary> 
	/// Token text strings from interface
	/// <seealso cref="com.renvonix.engineering.IExternalThreadInfoProvider">
	/// </seealso>
	/// </summary>
	public struct IExternalThreadInfoProvider_Fields
	{
		/* Thread placeholder tokens */
		public const int PLACEHOLDER_VALUE_TOKEN_START = 0;
		/// <summary>
		/// Placeholder codes run without gaps from 1 to 17, and a token's meaning is fixed only by
		/// its number, so changing a number changes which token any code holding that number refers
		/// to.
		/// </summary>
		public const int THREAD_CLASS = 1;
		public const int THREAD_DRILL = 2;
		public const int THREAD_CALLOUT = 3;
		public const int THREAD_LENGTH = 4;
		public const int NUMBER_OF_THREADS = 5;
		public const int DIAMETER = 6;
		public const int DIAMETER_TOLERANCE = 7;
		public const int THREAD_MAJOR_DIAMETER = 8;
		public const int THREAD_PITCH_DIAMETER = 9;
		public const int THREAD_MINOR_DIAMETER = 10;
		public const int THREAD_CALLOUT_USER_DEFINED = 11;
		public const int RADIUS = 12;
		public const int RADIUS_TOLERANCE = 13;
		public const int THREAD_MAJOR_RADIUS = 14;
		public const int THREAD_PITCH_RADIUS = 15;
		public const int THREAD_MINOR_RADIUS = 16;
		public const int THREAD_DRILL_RADIUS = 17;
		/// <summary>
		/// The end marker equals THREAD_DRILL_RADIUS rather than lying past it, so a range test
		/// against these bounds must be inclusive to admit code 17. START (0) is a value of its
		/// own, one below THREAD_CLASS.
		/// </summary>
		public const int PLACEHOLDER_VALUE_TOKEN_END = 17;

		/* Constant value tokens */
		public const int CONSTANT_VALUE_TOKEN_START = 2000;
		/// <summary>
		/// Symbol codes begin at 2001, one above CONSTANT_VALUE_TOKEN_START, and the large gap
		/// after 17 keeps this band apart from the placeholder band.
		/// </summary>
		public const int DASH = 2001;
		public const int DEGREE_SYMBOL = 2002;
		public const int DEPTH_SYMBOL = 2003;
		public const int DIAMETER_SYMBOL = 2004;
		public const int EXTERNAL_SYMBOL = 2005;
		public const int INTERNAL_SYMBOL = 2006;
		public const int SPACE = 2007;
		public const int UPPERCASE_X = 2008;
		public const int LOWERCASE_X = 2009;
		public const int NEW_LINE = 2010;
		/// <summary>
		/// As with the placeholders, this end marker equals the last code (NEW_LINE, 2010), so
		/// comparisons against it must be inclusive.
		/// </summary>
		public const int CONSTANT_VALUE_TOKEN_END = 2010;

		/// <summary>
		/// 3000 lies above both bands, so codes from it upward cannot collide with a placeholder or
		/// a constant token.
		/// </summary>
		public const int USER_DEFINED_TOKEN_OFFSET = 3000;

		/// <summary>
		/// Each lookup runs once during static initialization, so a later change of locale does not
		/// reach these fields.
		/// </summary>
		public static readonly String CONSTANT_VALUE_TOKEN_START_NAME = LString.getLocalizedString("DOM_CONSTANT_VALUE_TOKEN");
		public static readonly String DASH_NAME = LString.getLocalizedString("DOM_DASH");
		public static readonly String DEGREE_SYMBOL_NAME = LString.getLocalizedString("DOM_DEGREE_SYMBOL");
		public static readonly String DEPTH_SYMBOL_NAME = LString.getLocalizedString("DOM_DEPTH_SYMBOL");
		public static readonly String DIAMETER_SYMBOL_NAME = LString.getLocalizedString("DOM_DIAMETER_SYMBOL");
		public static readonly String EXTERNAL_SYMBOL_NAME = LString.getLocalizedString("DOM_EXTERNAL_SYMBOL");
		public static readonly String INTERNAL_SYMBOL_NAME = LString.getLocalizedString("DOM_INTERNAL_SYMBOL");
		public static readonly String SPACE_NAME = LString.getLocalizedString("DOM_SPACE");
		public static readonly String CONSTANT_VALUE_TOKEN_END_NAME = LString.getLocalizedString("DOM_CONSTANT_VALUE_TOKEN_1");
		public static readonly String PLACEHOLDER_VALUE_TOKEN_START_NAME = LString.getLocalizedString("DOM_PLACEHOLDE_VALUE_TOKEN");
		public static readonly String THREAD_CLASS_NAME = LString.getLocalizedString("DOM_THREAD_CLASS");
		public static readonly String THREAD_DRILL_NAME = LString.getLocalizedString("DOM_THREAD_DRILL");
		public static readonly String THREAD_DRILL_RADIUS_NAME = LString.getLocalizedString("DOM_THREAD_DRILL_RADIUS");
		public static readonly String THREAD_CALLOUT_NAME = LString.getLocalizedString("DOM_THREAD_CALLOUT");
		public static readonly String THREAD_MAJOR_DIAMETER_NAME = LString.getLocalizedString("DOM_MAJOR_DIAMETER");
		public static readonly String THREAD_PITCH_DIAMETER_NAME = LString.getLocalizedString("DOM_PITCH_DIAMETER");
		public static readonly String THREAD_MINOR_DIAMETER_NAME = LString.getLocalizedString("DOM_MINOR_DIAMETER");
		public static readonly String THREAD_TAP_DRILL_DIAMETER_NAME = LString.getLocalizedString("DOM_THREAD_TAP_DRILL");
		public static readonly String THREAD_MAJOR_RADIUS_NAME = LString.getLocalizedString("DOM_MAJOR_RADIUS");
		public static readonly String THREAD_PITCH_RADIUS_NAME = LString.getLocalizedString("DOM_PITCH_RADIUS");
		public static readonly String THREAD_MINOR_RADIUS_NAME = LString.getLocalizedString("DOM_MINOR_RADIUS");
		/// <summary>
		/// Uses the same resource key as THREAD_TAP_DRILL_DIAMETER_NAME, so the radius and diameter
		/// forms show identical text.
		/// </summary>
		public static readonly String THREAD_TAP_DRILL_RADIUS_NAME = LString.getLocalizedString("DOM_THREAD_TAP_DRILL");
		public static readonly String THREAD_LENGTH_NAME = LString.getLocalizedString("DOM_THREAD_LENGTH");
		public static readonly String NUMBER_OF_THREADS_NAME = LString.getLocalizedString("DOM_NUMBER_OF_THREADS");
		public static readonly String DIAMETER_NAME = LString.getLocalizedString("DOM_DIAMETER");
		public static readonly String DIAMETER_TOLERANCE_NAME = LString.getLocalizedString("DOM_DIAMETER_TOLERANCE");
		public static readonly String RADIUS_NAME = LString.getLocalizedString("DOM_RADIUS_FIELD");
		public static readonly String RADIUS_TOLERANCE_NAME = LString.getLocalizedString("DOM_RADIUS_TOLERANCE");
		public static readonly String PLACEHOLDER_VALUE_TOKEN_END_NAME = LString.getLocalizedString("DOM_PLACEHOLDE_VALUE_TOKEN_1");
		public static readonly String NEW_LINE_NAME = LString.getLocalizedString("DOM_NEW_LINE");


		/// <summary>
		/// Display name for the user-defined band that starts at USER_DEFINED_TOKEN_OFFSET.
		/// </summary>
		public static readonly String USER_DEFINED_TOKEN_OFFSET_NAME = LString.getLocalizedString("DOM_USER_DEFINED_TOKEN");

	}
}
