/*
 * Defines integer token codes for hole-information values and fixed text pieces, in three bands:
 * placeholder values from 1 to 26 framed by a START of 0 and an END of 26, fixed text pieces from
 * 2001 to 2014 framed by 2000 and 2014, and a base of 3000 for user-defined tokens. Alongside them
 * sit display names, each fetched once through LString.getLocalizedString when the struct's static
 * fields are initialized. The struct has no instance state and serves only as a container for
 * these values.
 */
using System;
using com.renvonix.executive.locale;


namespace com.renvonix.engineering
{
	/***
	 * <summary>Equates</summary>
	 */
	public struct IHoleInfoProvider_Fields {
		/// <summary>
		/// Start marker for the placeholder band; its value 0 is used by no real placeholder, which
		/// begin at THREAD_CLASS = 1. Because these are const fields, their values are copied into
		/// each compiled caller, so renumbering one requires rebuilding every assembly that uses
		/// it.
		/// </summary>
		public const int PLACEHOLDER_VALUE_TOKEN_START		=    0;
		public const int THREAD_CLASS						=    1;
		public const int THREAD_DEPTH						=    2;
		public const int THREAD_DRILL						=    3;
		public const int THREAD_CALLOUT						=    4;
		public const int COUNTER_DIA						=    5;
		public const int HOLE_DEPTH							=    6;
		public const int NUMBER_OF_HOLES					=    7;
		public const int DIAMETER							=    8;
		public const int DIAMETER_TOLERANCE					=    9;
		public const int CSINK_ANGLE						=   10;
		public const int CBORE_DEPTH						=   11;
		public const int THREAD_MAJOR_DIAMETER				=   12;
		public const int THREAD_PITCH_DIAMETER				=   13;
		public const int THREAD_MINOR_DIAMETER				=   14;
		public const int DRILLED_ANGLE						=   15;
		public const int COUNTER_DRILLED_ANGLE				=   16;
		public const int COUNTER_DRILLED_DEPTH				=   17;
		public const int COUNTER_DRILLED_DIAMETER			=   18;
		public const int RADIUS								=   19;
		public const int RADIUS_TOLERANCE					=   20;
		public const int THREAD_MAJOR_RADIUS				=   21;
		public const int THREAD_PITCH_RADIUS				=   22;
		public const int THREAD_MINOR_RADIUS				=   23;
		public const int COUNTER_DRILLED_RADIUS				=   24;
		public const int COUNTER_RADIUS						=   25;
		public const int THREAD_DRILL_RADIUS				=   26;
		/// <summary>
		/// This end marker shares its value with THREAD_DRILL_RADIUS, so it names the last real
		/// placeholder rather than one past it; a placeholder added as 27 would lie outside
		/// START..END unless this value is raised with it.
		/// </summary>
		public const int PLACEHOLDER_VALUE_TOKEN_END		=   26;
		/// <summary>
		/// Start marker for the fixed-text band: 2000 is used only by this marker, the real pieces
		/// run from 2001 to 2014, and the gap above 26 keeps the two bands apart by value alone.
		/// </summary>
		public const int CONSTANT_VALUE_TOKEN_START			= 2000;
		public const int CBORE_STRING						= 2001;
		public const int CBORE_SYMBOL						= 2002;
		public const int CSINK_STRING						= 2003;
		public const int CSINK_SYMBOL						= 2004;
		public const int DASH								= 2005;
		public const int DEGREE_SYMBOL						= 2006;
		public const int DEPTH_SYMBOL						= 2007;
		public const int DIAMETER_SYMBOL					= 2008;
		public const int EXTERNAL_SYMBOL					= 2009;
		public const int INTERNAL_SYMBOL					= 2010;
		public const int SPACE								= 2011;
		public const int UPPERCASE_X						= 2012;
		public const int LOWERCASE_X						= 2013;
		public const int NEW_LINE							= 2014;
		/// <summary>
		/// Like the placeholder END, this equals the last real piece, NEW_LINE = 2014.
		/// </summary>
		public const int CONSTANT_VALUE_TOKEN_END			= 2014;
		/// <summary>
		/// Base for user-defined tokens, set 986 above the fixed-text END so that it overlaps
		/// neither band.
		/// </summary>
		public const int USER_DEFINED_TOKEN_OFFSET			= 3000;


		/// <summary>
		/// Display names are static readonly rather than const because each is resolved at run time
		/// by resource key, so they hold whatever LString returns when the struct is first
		/// initialized and do not change afterward.
		/// </summary>
		public static readonly String CONSTANT_VALUE_TOKEN_START_NAME                       = LString.getLocalizedString("DOM_CONSTANT_VALUE_TOKEN");
		public static readonly String CBORE_STRING_NAME                                     = LString.getLocalizedString("DOM_CBORE_STRING");
		public static readonly String CBORE_SYMBOL_NAME                                     = LString.getLocalizedString("DOM_CBORE_SYMBOL");
		public static readonly String CSINK_STRING_NAME                                     = LString.getLocalizedString("DOM_CSINK_STRING");
		public static readonly String CSINK_SYMBOL_NAME                                     = LString.getLocalizedString("DOM_CSINK_SYMBOL");
		public static readonly String DASH_NAME                                             = LString.getLocalizedString("DOM_DASH");
		public static readonly String DEGREE_SYMBOL_NAME                                    = LString.getLocalizedString("DOM_DEGREE_SYMBOL");
		public static readonly String DEPTH_SYMBOL_NAME                                     = LString.getLocalizedString("DOM_DEPTH_SYMBOL");
		public static readonly String DIAMETER_SYMBOL_NAME                                  = LString.getLocalizedString("DOM_DIAMETER_SYMBOL");
		public static readonly String EXTERNAL_SYMBOL_NAME                                  = LString.getLocalizedString("DOM_EXTERNAL_SYMBOL");
		public static readonly String INTERNAL_SYMBOL_NAME                                  = LString.getLocalizedString("DOM_INTERNAL_SYMBOL");
		public static readonly String SPACE_NAME                                            = LString.getLocalizedString("DOM_SPACE");
		/// <summary>
		/// The end-marker names use their start marker's key with a _1 suffix, for both the
		/// fixed-text and the placeholder bands.
		/// </summary>
		public static readonly String CONSTANT_VALUE_TOKEN_END_NAME                         = LString.getLocalizedString("DOM_CONSTANT_VALUE_TOKEN_1");
		/// <summary>
		/// Placeholder names begin here; their order follows neither the numeric codes nor the
		/// constant block, so look each one up by field name.
		/// </summary>
		public static readonly String PLACEHOLDER_VALUE_TOKEN_START_NAME                    = LString.getLocalizedString("DOM_PLACEHOLDE_VALUE_TOKEN");
		public static readonly String THREAD_CLASS_NAME                                     = LString.getLocalizedString("DOM_THREAD_CLASS");
		public static readonly String THREAD_DEPTH_NAME                                     = LString.getLocalizedString("DOM_THREAD_DEPTH");
		public static readonly String THREAD_DRILL_NAME                                     = LString.getLocalizedString("DOM_THREAD_DRILL");
		/// <summary>
		/// THREAD_DRILL_RADIUS_NAME and THREAD_TAP_DRILL_RADIUS_NAME are separate fields with
		/// separate keys, as are THREAD_DRILL_NAME and THREAD_TAP_DRILL_DIAMETER_NAME; the
		/// tap-drill names have no int constant with a matching name.
		/// </summary>
		public static readonly String THREAD_DRILL_RADIUS_NAME								= LString.getLocalizedString("DOM_THREAD_DRILL_RADIUS");
		public static readonly String THREAD_CALLOUT_NAME                                   = LString.getLocalizedString("DOM_THREAD_CALLOUT");
		public static readonly String THREAD_MAJOR_DIAMETER_NAME                            = LString.getLocalizedString("DOM_MAJOR_DIAMETER");
		public static readonly String THREAD_PITCH_DIAMETER_NAME                            = LString.getLocalizedString("DOM_PITCH_DIAMETER");
		public static readonly String THREAD_MINOR_DIAMETER_NAME                            = LString.getLocalizedString("DOM_MINOR_DIAMETER");
		public static readonly String THREAD_TAP_DRILL_DIAMETER_NAME                        = LString.getLocalizedString("DOM_THREAD_TAP_DRILL");
		public static readonly String THREAD_MAJOR_RADIUS_NAME                              = LString.getLocalizedString("DOM_MAJOR_RADIUS");
		public static readonly String THREAD_PITCH_RADIUS_NAME                              = LString.getLocalizedString("DOM_PITCH_RADIUS");
		public static readonly String THREAD_MINOR_RADIUS_NAME                              = LString.getLocalizedString("DOM_MINOR_RADIUS");
		public static readonly String THREAD_TAP_DRILL_RADIUS_NAME                          = LString.getLocalizedString("DOM_THREAD_TAP_DRILL_RADIUS");
		public static readonly String COUNTER_DIA_NAME                                      = LString.getLocalizedString("DOM_COUNTER_DIA");
		public static readonly String COUNTER_RADIUS_NAME                                   = LString.getLocalizedString("DOM_COUNTER_RADIUS");
		public static readonly String HOLE_DEPTH_NAME                                       = LString.getLocalizedString("DOM_HOLE_DEPTH");
		public static readonly String NUMBER_OF_HOLES_NAME                                  = LString.getLocalizedString("DOM_NUMBER_OF_HOLES");
		public static readonly String DIAMETER_NAME                                         = LString.getLocalizedString("DOM_DIAMETER");
		public static readonly String DIAMETER_TOLERANCE_NAME                               = LString.getLocalizedString("DOM_DIAMETER_TOLERANCE");
		public static readonly String RADIUS_NAME                                           = LString.getLocalizedString("DOM_RADIUS_FIELD");
		public static readonly String RADIUS_TOLERANCE_NAME                                 = LString.getLocalizedString("DOM_RADIUS_TOLERANCE");
		public static readonly String CSINK_ANGLE_NAME                                      = LString.getLocalizedString("DOM_CSINK_ANGLE");
		public static readonly String CBORE_DEPTH_NAME                                      = LString.getLocalizedString("DOM_CBORE_DEPTH");
		/// <summary>
		/// These five are looked up with keys equal to their field names, without the DOM_ prefix
		/// the other keys carry, so their resource entries are named differently.
		/// </summary>
		public static readonly String DRILLED_ANGLE_NAME									= LString.getLocalizedString("DRILLED_ANGLE_NAME");
		public static readonly String COUNTER_DRILLED_ANGLE_NAME							= LString.getLocalizedString("COUNTER_DRILLED_ANGLE_NAME");
		public static readonly String COUNTER_DRILLED_DEPTH_NAME							= LString.getLocalizedString("COUNTER_DRILLED_DEPTH_NAME");
		public static readonly String COUNTER_DRILLED_DIAMETER_NAME							= LString.getLocalizedString("COUNTER_DRILLED_DIAMETER_NAME");
		public static readonly String COUNTER_DRILLED_RADIUS_NAME							= LString.getLocalizedString("COUNTER_DRILLED_RADIUS_NAME");
		public static readonly String PLACEHOLDER_VALUE_TOKEN_END_NAME                      = LString.getLocalizedString("DOM_PLACEHOLDE_VALUE_TOKEN_1");
		/// <summary>
		/// NEW_LINE_NAME sits after the placeholder block, although NEW_LINE is a fixed-text code
		/// (2014).
		/// </summary>
		public static readonly String NEW_LINE_NAME                                         = LString.getLocalizedString("DOM_NEW_LINE");
		/// <summary>
		/// Display name for the user-defined base value itself, not for any single user-defined
		/// token.
		/// </summary>
		public static readonly String USER_DEFINED_TOKEN_OFFSET_NAME                        = LString.getLocalizedString("DOM_USER_DEFINED_TOKEN");
	}
}
