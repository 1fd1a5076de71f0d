/*
 * Supplies the volume units a DelimiterSet uses, each paired with a factor in cubic millimetres.
 * The unit table is built once, on first read of DelimiterEntries, and then shared by every
 * instance, including the static default set and copies. The constructor gives the base class the
 * millimetres string and then calls resetDelimiters with the caller's unit string.
 */
using com.renvonix.executive.locale;

namespace com.renvonix.engineering
{
	public class VolumeDelimiterSet : com.renvonix.engineering.DelimiterSet
	{
		protected internal override com.renvonix.engineering.DelimiterSet DefaultSet
		{
			get
			{
				return DEFAULT_SET;
			}
		}

		/// <summary>
		/// Shared instance made with a null unit string, which is handed on to resetDelimiters, and
		/// returned by DefaultSet.
		/// </summary>
		public static readonly com.renvonix.engineering.VolumeDelimiterSet DEFAULT_SET = new com.renvonix.engineering.VolumeDelimiterSet(null);

		protected internal override com.renvonix.engineering.DelimiterSet.DelimiterEntry[] DelimiterEntries
		{
			get
			{
				// The table is static, so the localized names are looked up only on the first read
				// and kept for all later reads.
				if (unitTable == null)
				{
					// Each factor is the cube of the unit's length in millimetres, for example
					// 25.4 mm per inch gives 16387.064 and 0.0254 mm per mil gives 1.6387064e-05.
					// Foot and inch have several names that share the same factor.
					unitTable = new com.renvonix.engineering.DelimiterSet.DelimiterEntry[] { new com.renvonix.engineering.DelimiterSet.DelimiterEntry(LString.getLocalizedString("DOM_MM_1"), 1, -1), new com.renvonix.engineering.DelimiterSet.DelimiterEntry(LString.getLocalizedString("DOM_CM_1"), 1000, -1), new com.renvonix.engineering.DelimiterSet.DelimiterEntry(LString.getLocalizedString("DOM_DECIMETERS"), 1000000, -1), new com.renvonix.engineering.DelimiterSet.DelimiterEntry(LString.getLocalizedString("DOM_METERS_1"), 1000000000, -1), new com.renvonix.engineering.DelimiterSet.DelimiterEntry(LString.getLocalizedString("DOM_DEKAMETER_2"), 1000000000000L, -1), new com.renvonix.engineering.DelimiterSet.DelimiterEntry(LString.getLocalizedString("DOM_HECTOMETERS_2"), 1000000000000000L, -1), new com.renvonix.engineering.DelimiterSet.DelimiterEntry(LString.getLocalizedString("DOM_KM_1"), 1000000000000000000L, -1), new com.renvonix.engineering.DelimiterSet.DelimiterEntry(LString.getLocalizedString("DOM_NANOMETER"), 9.999999999999999e-19, -1), new com.renvonix.engineering.DelimiterSet.DelimiterEntry(LString.getLocalizedString("DOM_NAUTICAL_MILES"), 6.352182208e18, -1), new com.renvonix.engineering.DelimiterSet.DelimiterEntry(LString.getLocalizedString("DOM_YARDS"), 764554857.984, -1), new com.renvonix.engineering.DelimiterSet.DelimiterEntry(LString.getLocalizedString("DOM_FURLONG"), 8.140980127813632e15, -1), new com.renvonix.engineering.DelimiterSet.DelimiterEntry(LString.getLocalizedString("DOM_FT_1"), 28316846.592000004, -1), new com.renvonix.engineering.DelimiterSet.DelimiterEntry(LString.getLocalizedString("DOM_FOOT"), 28316846.592000004, -1), new com.renvonix.engineering.DelimiterSet.DelimiterEntry(com.renvonix.engineering.DelimiterSet.STANDARD_FEET_STRING, 28316846.592000004, -1), new com.renvonix.engineering.DelimiterSet.DelimiterEntry(LString.getLocalizedString("DOM_INCHES"), 16387.064, -1), new com.renvonix.engineering.DelimiterSet.DelimiterEntry(LString.getLocalizedString("DOM_INCHES_2"), 16387.064, -1), new com.renvonix.engineering.DelimiterSet.DelimiterEntry(com.renvonix.engineering.DelimiterSet.SPECIAL_INCHES_STRING, 16387.064, -1), new com.renvonix.engineering.DelimiterSet.DelimiterEntry(LString.getLocalizedString("DOM_MILES"), 4.168181825440579584e18, -1), new com.renvonix.engineering.DelimiterSet.DelimiterEntry(LString.getLocalizedString("DOM_MIL"), 1.6387064e-05, -1) };
				}
				return unitTable;
			}
		}

		private static com.renvonix.engineering.DelimiterSet.DelimiterEntry[] unitTable;

		/// <summary>
		/// Base receives the millimetres string, so cubic millimetres are the base unit, with
		/// factor 1 in the table.
		/// </summary>
		public VolumeDelimiterSet(string defaultUnitString) : base(com.renvonix.engineering.DelimiterSet.MILLIMETERS_STRING)
		{
			resetDelimiters(defaultUnitString);
		}//VolumeDelimiterSet

		/// <summary>
		/// The copy keeps only DefaultUnitString and reads the same static table as the original.
		/// </summary>
		public override com.renvonix.engineering.DelimiterSet copy()
		{
			return new com.renvonix.engineering.VolumeDelimiterSet(DefaultUnitString);
		}//copy

	}//end class VolumeDelimiterSet
}//end namespace com.renvonix.engineering
