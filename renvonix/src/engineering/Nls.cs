/*
 * Groups string constants naming unit labels, each used as a key into the language resources;
 * there is no logic or state.
 */
namespace com.renvonix.engineering
{
	/// <summary>
	/// Resource ids of the unit names that IRenvonixUnitsConstants looks up through LString; each
	/// id is the key of one string in the language resources.
	/// </summary>
	public static class Nls
	{
		/// <summary>
		/// Each value equals its own identifier, numeric suffixes such as _1 or _2 included, so the
		/// resource entry must carry exactly that string or the lookup finds nothing.
		/// </summary>
		public const string DOM_CIRCLES = "DOM_CIRCLES";
		public const string DOM_CM_1 = "DOM_CM_1";
		public const string DOM_DECIMETERS = "DOM_DECIMETERS";
		public const string DOM_DEGREES = "DOM_DEGREES";
		public const string DOM_DEKAMETERS = "DOM_DEKAMETERS";
		public const string DOM_FEET = "DOM_FEET";
		public const string DOM_FURLONGS = "DOM_FURLONGS";
		public const string DOM_GRADES = "DOM_GRADES";
		public const string DOM_GRAMS_1 = "DOM_GRAMS_1";
		public const string DOM_HECTOMETERS_2 = "DOM_HECTOMETERS_2";
		public const string DOM_INCHES = "DOM_INCHES";
		public const string DOM_KG = "DOM_KG";
		public const string DOM_KILOMETERS = "DOM_KILOMETERS";
		public const string DOM_METERS_1 = "DOM_METERS_1";
		public const string DOM_MICROMETER = "DOM_MICROMETER";
		public const string DOM_MILES = "DOM_MILES";
		public const string DOM_MILS = "DOM_MILS";
		public const string DOM_MINUTES = "DOM_MINUTES";
		public const string DOM_MM_1 = "DOM_MM_1";
		/// <summary>
		/// Being const, these strings are copied into calling code when it compiles, so an edited
		/// value reaches other assemblies only after they are rebuilt.
		/// </summary>
		public const string DOM_NA = "DOM_NA";
		public const string DOM_NANOMETERS = "DOM_NANOMETERS";
		public const string DOM_NAUTICAL_MILES = "DOM_NAUTICAL_MILES";
		public const string DOM_OCTANTS = "DOM_OCTANTS";
		public const string DOM_POINTS = "DOM_POINTS";
		public const string DOM_POUND = "DOM_POUND";
		public const string DOM_QUADRANTS = "DOM_QUADRANTS";
		public const string DOM_RADIANS = "DOM_RADIANS";
		public const string DOM_REVOLUTION = "DOM_REVOLUTION";
		public const string DOM_SECONDS = "DOM_SECONDS";
		public const string DOM_SEXTANTS = "DOM_SEXTANTS";
		public const string DOM_UNKNOWN = "DOM_UNKNOWN";
		/// <summary>
		/// Constants run in alphabetical order, which carries no meaning because each is used by
		/// its value alone.
		/// </summary>
		public const string DOM_YARDS = "DOM_YARDS";
	}
}
