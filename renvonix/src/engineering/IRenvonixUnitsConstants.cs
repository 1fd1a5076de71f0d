/*
 * Defines code page numbers, integer unit codes grouped by kind, and display strings for those
 * units, most of them fetched through LString.getLocalizedString when the struct's static fields
 * first initialize. Degree symbols come from DegreeGetter, which returns character 176 when a
 * given code page equals the current locale's ANSI code page and character 730 otherwise. Because
 * the strings are static readonly, they are fixed at first use and do not follow later locale
 * changes.
 */
using System;
using com.renvonix.executive.locale;
using com.renvonix.utils;

namespace com.renvonix.engineering{
	/// <summary>
	/// Summary description for IRenvonixUnits.
	/// This is not a "real" Renvonix interface.
	/// </summary>
	public struct IRenvonixUnitsConstants
	{
		public const int JAPANESE_CODEPAGE = 932; //Shift JIS
		public const int SIMPLIFIED_CHINESE_CODEPAGE = 936; //GBK
		public const int TRADITIONAL_CHINESE_CODEPAGE = 950; //BIG5
		public const int KOREAN_CODEPAGE = 949;
		public const int MICROSOFT_LATIN1_CODEPAGE = 1252; //WINDOWS ANSI

		// Units
		public const int UNKNOWN = 0;			// MISC --------
		/// <summary>
		/// Unit codes sit in bands of 100, so integer division separates the kinds: 0 and 1 give 0,
		/// angular 100 to 111 give 1, distance 200 to 217 give 2 and mass 400 to 402 give 4; for
		/// example INCHES is 203 / 100 = 2.
		/// </summary>
		public const int UNITLESS = 1;
		// Angular Units ------------
		public const int DEGREES = 100;
		public const int DEGREE_MINUTES = 101;
		public const int DEGREES_MINUTES_SECONDS = 102;
		public const int RADIANS = 103;
		// Legacy
		public const int MINUTES = 104;
		public const int SECONDS = 105;
		public const int CIRCLES = 106;
		public const int GRADES = 107;
		public const int OCTANTS = 108;
		public const int QUADRANTS = 109;
		public const int REVOLUTIONS = 110;
		public const int SEXTANTS = 111;
		// Distance Units
		public const int MILLIMETERS = 200;
		public const int CENTIMETERS = 201;
		public const int METERS = 202;
		public const int INCHES = 203;
		public const int FEET = 204;
		public const int FEET_AND_INCHES = 205;
		public const int POINTS = 206;
		// Legacy
		public const int MILES = 207;
		public const int MILS = 208;
		public const int MICROMETERS = 209;
		public const int DECIMETERS = 210;
		public const int DEKAMETERS = 211;
		public const int HECTOMETERS = 212;
		public const int KILOMETERS = 213;
		public const int NANOMETERS = 214;
		public const int NAUTICALMILES = 215;
		public const int YARDS = 216;
		public const int FURLONGS = 217;

		// MASS UNITS -----------
		public const int KILOGRAMS = 400;
		public const int GRAMS = 401;
		public const int POUNDMASS = 402;


		/// <summary>
		/// Each string is computed once, in declaration order, during static initialization, so its
		/// text is whatever LString.getLocalizedString returned at that moment.
		/// </summary>
		public static readonly String UNITLESS_STRING = LString.getLocalizedString( Nls.DOM_NA );
		public static readonly String UNKNOWN_STRING = LString.getLocalizedString( Nls.DOM_UNKNOWN );
		public static readonly String SQUARED = CharacterEncoder.processUnicodeCharacters( "\\U+00B2" );
		public static readonly String CUBED = CharacterEncoder.processUnicodeCharacters( "\\U+00B3" );
		public static readonly String BULLET = CharacterEncoder.processUnicodeCharacters( "\\U+00B7" );

		// MASS ---------
		public static readonly String KILOGRAMS_STRING = LString.getLocalizedString( Nls.DOM_KG );
		public static readonly String GRAMS_STRING = LString.getLocalizedString( Nls.DOM_GRAMS_1 );
		public static readonly String POUNDMASS_STRING = LString.getLocalizedString( Nls.DOM_POUND );

		// ANGULAR
		public static readonly String RADIANS_STRING = LString.getLocalizedString( Nls.DOM_RADIANS );
		public static readonly String DEGREES_STRING = LString.getLocalizedString( Nls.DOM_DEGREES );
		public static readonly String MINUTES_STRING = LString.getLocalizedString( Nls.DOM_MINUTES );
		public static readonly String SECONDS_STRING = LString.getLocalizedString( Nls.DOM_SECONDS );
		/// <summary>
		/// This passes the current ANSI code page, so DegreeGetter compares it with itself and
		/// gives 176 whenever the page reads the same on both lookups. The four fixed-page variants
		/// below give 176 only when the current page equals theirs; with 1252 active, the Japanese
		/// one compares 932 with 1252 and gets 730. The code pages are consts, so field order does
		/// not affect them.
		/// </summary>
		public static readonly String SPECIAL_DEGREES_STRING = DegreeGetter.getDegree(Localizer.Locale.TextInfo.ANSICodePage);
		public static readonly String SPECIAL_SIMPLIFIED_CHINESE_DEGREES_STRING = DegreeGetter.getDegree(IRenvonixUnitsConstants.SIMPLIFIED_CHINESE_CODEPAGE);
		public static readonly String SPECIAL_JAPANESE_DEGREES_STRING = DegreeGetter.getDegree(IRenvonixUnitsConstants.JAPANESE_CODEPAGE);
		public static readonly String SPECIAL_KOREAN_DEGREES_STRING = DegreeGetter.getDegree(IRenvonixUnitsConstants.KOREAN_CODEPAGE);
		public static readonly String SPECIAL_TRADITIONAL_CHINESE_DEGREES_STRING = DegreeGetter.getDegree(IRenvonixUnitsConstants.TRADITIONAL_CHINESE_CODEPAGE);
		public static readonly String SPECIAL_ENGLISH_DEGREES_STRING = Convert.ToString((char) 176);//SPECIAL DEGREES CHARACTER IN UNICODE
		/// <summary>
		/// The minute and second marks are the same characters as SPECIAL_FEET_STRING and
		/// SPECIAL_INCHES_STRING, so a symbol alone does not tell an angle from a length; only the
		/// unit code separates them.
		/// </summary>
		public const String SPECIAL_MINUTES_STRING = "'";
		public const String SPECIAL_SECONDS_STRING = "\"";

		public static readonly String CIRCLES_STRING = LString.getLocalizedString( Nls.DOM_CIRCLES );
		public static readonly String GRADES_STRING = LString.getLocalizedString( Nls.DOM_GRADES );
		public static readonly String QUADRANTS_STRING = LString.getLocalizedString( Nls.DOM_QUADRANTS );
		public static readonly String OCTANTS_STRING = LString.getLocalizedString( Nls.DOM_OCTANTS );
		public static readonly String SEXTANTS_STRING = LString.getLocalizedString( Nls.DOM_SEXTANTS );
		public static readonly String REVOLUTIONS_STRING = LString.getLocalizedString( Nls.DOM_REVOLUTION );
		/// <summary>
		/// Passing -1 gives 176 only if the current ANSI code page reads -1; otherwise the result
		/// is character 730.
		/// </summary>
		public static readonly String LEGACY_SPECIAL_DEGREES_STRING = DegreeGetter.getDegree(-1);//SPECIAL DEGREES CHARACTER IN UNICODE
		// DISTANCE
		public static readonly String MILLIMETERS_STRING = LString.getLocalizedString( Nls.DOM_MM_1 );
		public static readonly String CENTIMETERS_STRING = LString.getLocalizedString( Nls.DOM_CM_1 );
		public static readonly String METERS_STRING = LString.getLocalizedString( Nls.DOM_METERS_1 );
		public static readonly String INCHES_STRING = LString.getLocalizedString( Nls.DOM_INCHES );
		public static readonly String FEET_STRING = LString.getLocalizedString( Nls.DOM_FEET );
		public static readonly String POINTS_STRING = LString.getLocalizedString( Nls.DOM_POINTS );
		public const String SPECIAL_FEET_STRING = "'";
		public const String SPECIAL_INCHES_STRING = "\"";

		public static readonly String MILES_STRING = LString.getLocalizedString( Nls.DOM_MILES );
		public static readonly String MILS_STRING = LString.getLocalizedString( Nls.DOM_MILS );
		public static readonly String MICROMETERS_STRING = LString.getLocalizedString( Nls.DOM_MICROMETER );
		public static readonly String DECIMETERS_STRING = LString.getLocalizedString( Nls.DOM_DECIMETERS );
		public static readonly String DEKAMETERS_STRING = LString.getLocalizedString( Nls.DOM_DEKAMETERS );
		public static readonly String HECTOMETERS_STRING = LString.getLocalizedString( Nls.DOM_HECTOMETERS_2 );
		public static readonly String KILOMETERS_STRING = LString.getLocalizedString( Nls.DOM_KILOMETERS );
		public static readonly String NANOMETERS_STRING = LString.getLocalizedString( Nls.DOM_NANOMETERS );
		public static readonly String NAUTICALMILES_STRING = LString.getLocalizedString( Nls.DOM_NAUTICAL_MILES );
		public static readonly String YARDS_STRING = LString.getLocalizedString( Nls.DOM_YARDS );
		public static readonly String FURLONGS_STRING = LString.getLocalizedString( Nls.DOM_FURLONGS );
	}

	internal class DegreeGetter
	{
		/// <summary>
		/// Returns a one-character string: 176 when inputCodePage equals
		/// Localizer.Locale.TextInfo.ANSICodePage, otherwise 730. The locale is read on every call,
		/// so the same argument can give different results under different locales.
		/// </summary>
		internal static String getDegree(int inputCodePage)
		{
			return Convert.ToString((char) (inputCodePage == Localizer.Locale.TextInfo.ANSICodePage ? 176 : 730) );
		}
	}
}
