/*
 * Maps integer unit constants for angle, distance and mass to display strings and conversion
 * factors, and keeps, per instance, a case-insensitive map from unit strings to Delimiter objects.
 * Static lookups split a unit constant by hundreds into a row and a column of unitStrings, then
 * ask that family's DEFAULT_SET (AngleDelimiterSet, DistanceDelimiterSet or MassDelimiterSet) for
 * the factor stored under that string. An instance is filled by resetDelimiters, which clears the
 * map, adds a unitless entry, lets initializeSet add the subclass's DelimiterEntries rescaled to
 * the default unit, and then adds the default unit string itself. Factor lookups that find nothing
 * fall back to 1.
 */
using System;
using com.objectspace.jgl;
using com.renvonix.utils;
using com.renvonix.executive.locale;

namespace com.renvonix.engineering
{	
	/// <summary>
	/// Base class that defines a set of delimiters.  
	/// 
	/// Also provides static utilities for converting inbetween
	/// these unit types using the native Renvonix internal unit 
	/// representation.
	/// </summary>
	public abstract class DelimiterSet {

		#region public static strings for displaying units

		/// <summary>
		/// Display strings come from IRenvonixUnitsConstants, except the prime and double-quote
		/// literals for minutes, seconds, feet and inches and the localized abbreviated inches
		/// string. They must stay declared above unitStrings, because static initializers run in
		/// textual order and the table would otherwise capture nulls.
		/// </summary>
		public static readonly string KILOGRAMS_STRING = IRenvonixUnitsConstants.KILOGRAMS_STRING;
		public static readonly string GRAMS_STRING = IRenvonixUnitsConstants.GRAMS_STRING;
		public static readonly string LBM_STRING = IRenvonixUnitsConstants.POUNDMASS_STRING;
		public static readonly string RADIANS_STRING = IRenvonixUnitsConstants.RADIANS_STRING;
		public static readonly string STANDARD_DEGREES_STRING = IRenvonixUnitsConstants.DEGREES_STRING;
		public static readonly string SPECIAL_DEGREES_STRING = IRenvonixUnitsConstants.SPECIAL_DEGREES_STRING;
		public static readonly string SPECIAL_TRADITIONAL_CHINESE_DEGREES_STRING = IRenvonixUnitsConstants.SPECIAL_TRADITIONAL_CHINESE_DEGREES_STRING;
		public static readonly string SPECIAL_JAPANESE_DEGREES_STRING = IRenvonixUnitsConstants.SPECIAL_JAPANESE_DEGREES_STRING;
		public static readonly string SPECIAL_SIMPLIFIED_CHINESE_DEGREES_STRING = IRenvonixUnitsConstants.SPECIAL_SIMPLIFIED_CHINESE_DEGREES_STRING;
		public static readonly string SPECIAL_KOREAN_DEGREES_STRING = IRenvonixUnitsConstants.SPECIAL_KOREAN_DEGREES_STRING;
		public static readonly string SPECIAL_ENGLISH_DEGREES_STRING = IRenvonixUnitsConstants.SPECIAL_ENGLISH_DEGREES_STRING;
		public static readonly string STANDARD_MINUTES_STRING = IRenvonixUnitsConstants.MINUTES_STRING;
		public static readonly string SPECIAL_MINUTES_STRING = "'";
		public static readonly string STANDARD_SECONDS_STRING = IRenvonixUnitsConstants.SECONDS_STRING;
		public static readonly string SPECIAL_SECONDS_STRING = "\"";
		public static readonly string CIRCLES_STRING = IRenvonixUnitsConstants.CIRCLES_STRING;
		public static readonly string GRADES_STRING = IRenvonixUnitsConstants.GRADES_STRING;
		public static readonly string OCTANTS_STRING = IRenvonixUnitsConstants.OCTANTS_STRING;
		public static readonly string QUADRANTS_STRING = IRenvonixUnitsConstants.QUADRANTS_STRING;
		public static readonly string REVOLUTIONS_STRING = IRenvonixUnitsConstants.REVOLUTIONS_STRING;
		public static readonly string SEXTANTS_STRING = IRenvonixUnitsConstants.SEXTANTS_STRING;
		public static readonly string MILLIMETERS_STRING = IRenvonixUnitsConstants.MILLIMETERS_STRING;
		public static readonly string CENTIMETERS_STRING = IRenvonixUnitsConstants.CENTIMETERS_STRING;
		public static readonly string METERS_STRING = IRenvonixUnitsConstants.METERS_STRING;
		public static readonly string STANDARD_FEET_STRING = IRenvonixUnitsConstants.FEET_STRING;
		public static readonly string SPECIAL_FEET_STRING = "'";
		public static readonly string STANDARD_INCHES_STRING = IRenvonixUnitsConstants.INCHES_STRING;
		public static readonly string SPECIAL_INCHES_STRING = "\"";
		public static readonly string POINTS_UNIT_STRING = IRenvonixUnitsConstants.POINTS_STRING;
		/// <summary>
		/// Fetched through LString once, during type initialization, and not used by unitStrings.
		/// </summary>
		public static readonly string INCHES_STRING_ABBREVIATED = LString.getLocalizedString("DOM_INCHES_3");
		public static readonly string MILES_STRING = IRenvonixUnitsConstants.MILES_STRING;
		public static readonly string MILS_STRING = IRenvonixUnitsConstants.MILS_STRING;
		public static readonly string MICROMETERS_STRING = IRenvonixUnitsConstants.MICROMETERS_STRING;
		public static readonly string DECIMETERS_STRING = IRenvonixUnitsConstants.DECIMETERS_STRING;
		public static readonly string DEKAMETERS_STRING = IRenvonixUnitsConstants.DEKAMETERS_STRING;
		public static readonly string HECTOMETERS_STRING = IRenvonixUnitsConstants.HECTOMETERS_STRING;
		public static readonly string KILOMETERS_STRING = IRenvonixUnitsConstants.KILOMETERS_STRING;
		public static readonly string NANOMETERS_STRING = IRenvonixUnitsConstants.NANOMETERS_STRING;
		public static readonly string NAUTICALMILES_STRING = IRenvonixUnitsConstants.NAUTICALMILES_STRING;
		public static readonly string YARDS_STRING = IRenvonixUnitsConstants.YARDS_STRING;
		public static readonly string FURLONGS_STRING = IRenvonixUnitsConstants.FURLONGS_STRING;
		
		#endregion public static strings for displaying units

		#region public static fields for identifying units

		/// <summary>
		/// Each family fills a contiguous block inside its own hundred: the hundreds digit picks
		/// the row of unitStrings and the remainder the column. A new constant therefore needs its
		/// family's MAX bound raised and a string appended to the matching row at the same
		/// position.
		/// </summary>
		public const int MIN_RENVONIX_ANGLE_UNIT_CONST    =  100;
		public const int MAX_RENVONIX_ANGLE_UNIT_CONST    =  111;
		public const int MIN_RENVONIX_LINEAR_UNIT_CONST   =  200;
		public const int MAX_RENVONIX_LINEAR_UNIT_CONST   =  217;
		public const int MIN_RENVONIX_MASS_UNIT_CONST     =  400;
		public const int MAX_RENVONIX_MASS_UNIT_CONST     =  402;

		/// <summary>
		/// METRIC_MODE and ENGLISH_MODE are returned only by getUnitMode. INVALID_UNITS is what the
		/// unit-index lookups return when they fail, and it is also the unit index of unitless
		/// delimiters.
		/// </summary>
		public const int METRIC_MODE =  0;
		public const int ENGLISH_MODE = 1;
		public const int INVALID_UNITS = -1;
		public const int DEGREES =  100; // Angle Unit Constants
		public const int DEGREE_MINUTES =  101;
		public const int DEGREES_MINUTES_SECONDS =  102;
		public const int RADIANS =  103;
		public const int MINUTES =  104;
		public const int SECONDS =  105;
		public const int CIRCLES =  106;
		public const int GRADES =  107;
		public const int OCTANTS =  108;
		public const int QUADRANTS =  109;
		public const int REVOLUTIONS =  110;
		public const int SEXTANTS =  111; 
		
		public const int MILLIMETERS =  200; // Distance Unit Constants
		public const int CENTIMETERS =  201;
		public const int METERS =  202;
		public const int INCHES =  203;
		public const int FEET =  204;
		/// <summary>
		/// In unitStrings this shares the feet symbol; getSecondaryUnitString supplies the inches
		/// symbol for its second part.
		/// </summary>
		public const int FEET_AND_INCHES =  205;
		public const int POINTS =  206;
		public const int MILES =  207;
		public const int MILS =  208;
		public const int MICROMETERS =  209;
		public const int DECIMETERS =  210;
		public const int DEKAMETERS =  211;
		public const int HECTOMETERS =  212;
		public const int KILOMETERS =  213;
		public const int NANOMETERS =  214;
		public const int NAUTICALMILES =  215;
		public const int YARDS =  216;
		public const int FURLONGS =  217;

		public const int KILOGRAMS =  400; // Mass Unit Constants 
		public const int GRAMS =  401;
		public const int LBM =  402;

		// Indexes of the delimiter table entries and of the UnitOptions units; both are the unit
		// constants above (see getInternalUnitIndexForUnitOptionsTerm).
		public const int MM_INDEX = MILLIMETERS;
		public const int CM_INDEX = CENTIMETERS;
		public const int METERS_INDEX = METERS;
		public const int STANDARD_INCHES_INDEX = INCHES;
		public const int STANDARD_FEET_INDEX = FEET;
		public const int POINTS_INCHES_INDEX = POINTS;
		public const int MILES_INDEX = MILES;
		public const int MILS_INDEX = MILS;
		public const int MICROMETER_INDEX = MICROMETERS;
		public const int DECIMETERS_INDEX = DECIMETERS;
		public const int DEKAMETER_INDEX = DEKAMETERS;
		public const int HECTOMETER_INDEX = HECTOMETERS;
		public const int KILOMETERS_INDEX = KILOMETERS;
		public const int NONOMETERS_INDEX = NANOMETERS;
		public const int NAUTICAL_MILES_INDEX = NAUTICALMILES;
		public const int YARDS_INDEX = YARDS;
		public const int FURLONGS_INDEX = FURLONGS;
		public const int UU_FEET = FEET;
		public const int UU_FEET_INCHES_FRACTIONAL = FEET_AND_INCHES;
		public const int UU_DEGREES_MINUTES = DEGREE_MINUTES;
		public const int UU_DEGREES_MINUTES_SECONDS = DEGREES_MINUTES_SECONDS;

		#endregion public static fields for identifying units

		/// <summary>
		/// Rows are indexed by unit/100 and columns by unit%100; rows 0 and 3 are empty so that row
		/// 4 holds mass. DEGREES, DEGREE_MINUTES and DEGREES_MINUTES_SECONDS share the special
		/// degrees symbol, and FEET and FEET_AND_INCHES share the feet symbol, so each group
		/// resolves to the same string and thus the same conversion factor.
		/// </summary>
		private static readonly string[][] unitStrings =
			{ 
				new string[0],
				new string[]{SPECIAL_DEGREES_STRING, SPECIAL_DEGREES_STRING, SPECIAL_DEGREES_STRING, RADIANS_STRING,
								      STANDARD_MINUTES_STRING, STANDARD_SECONDS_STRING, CIRCLES_STRING, GRADES_STRING,
								      OCTANTS_STRING, QUADRANTS_STRING, REVOLUTIONS_STRING, SEXTANTS_STRING },
				new string[]{MILLIMETERS_STRING, CENTIMETERS_STRING, METERS_STRING, SPECIAL_INCHES_STRING, SPECIAL_FEET_STRING, SPECIAL_FEET_STRING, POINTS_UNIT_STRING, 
									MILES_STRING, MILS_STRING, MICROMETERS_STRING, DECIMETERS_STRING, DEKAMETERS_STRING, 
									HECTOMETERS_STRING, KILOMETERS_STRING, NANOMETERS_STRING, NAUTICALMILES_STRING,
									YARDS_STRING, FURLONGS_STRING},
				new string[0],
				new string[] { KILOGRAMS_STRING, GRAMS_STRING, LBM_STRING }
			};
	

		/// <summary>
		/// Keys are lowercased unit strings and values are Delimiter objects, so strings differing
		/// only in case collide on one key.
		/// </summary>
		private HashMap delimiters = new HashMap();
		/// <summary>
		/// The unit this set's factors are made relative to; also the key used when
		/// findDelimiter(string) is given null.
		/// </summary>
		private string defaultUnitString = "";
		/// <summary>
		/// Unit constant of the default string, set by resetDelimiters; it is INVALID_UNITS when
		/// that string is not a known unit.
		/// </summary>
		private int defaultIndex = -1;

		public    abstract DelimiterSet copy(); 
		/// <summary>
		/// Only records the default unit; the map stays empty until resetDelimiters fills it.
		/// </summary>
		protected internal DelimiterSet(string defaultUnitString) 
		{
			this.defaultUnitString = defaultUnitString; 
		}

		/// <summary>
		/// Returns the ratio of the two units' factors, each taken from its family's default set.
		/// With hypothetical factors 2 for the source and 0.5 for the target, the result is 4. An
		/// unknown index contributes a factor of 1 rather than failing, so -1 is returned only when
		/// a stored factor is zero or negative.
		/// </summary>
		public static double getConversionFactor(int fromUnitIndex, int toUnitIndex) 
		{
			double fromConvert = getUnitConversionFactor(fromUnitIndex);
			double toConvert = getUnitConversionFactor(toUnitIndex);

			if (fromConvert <= 0 || toConvert <= 0) return -1;

			return fromConvert/toConvert;
		}

		/// <summary>
		/// Delimiters are stored in internal form 
		/// (currently same as UnitOptions form).
		/// </summary>
		public static int getInternalUnitIndexForUnitOptionsTerm(int index)
		{
			return index; //the delimiter tables now store values as same as unitoptions
		}
		public static int getDelimiterSetUnitFromUnitOptionsUnits(int unitOptionsUnit)
		{
			// UnitOptions distance codes 0 to 5 map to millimeters, centimeters, meters, inches,
			// feet and feet-and-inches; any other code yields INVALID_UNITS.
			switch(unitOptionsUnit)
				{
					case 3:
						return INCHES;
					case 4:
						return FEET;
					case 5:
						return FEET_AND_INCHES;
					case 0:
						return MILLIMETERS;
					case 1:
						return CENTIMETERS;
					case 2:
						return METERS;
					default:
						return INVALID_UNITS;
				}
		}

		public static int getDelimiterSetMassUnitFromUnitOptionsUnits(int unitOptionsUnit)
		{
			// UnitOptions mass codes 0, 1 and 2 map to kilograms, grams and pound-mass; anything
			// else yields INVALID_UNITS.
			switch (unitOptionsUnit)
				{
					case 0:
						return DelimiterSet.KILOGRAMS ;
					case 1:
						return DelimiterSet.GRAMS;
					case 2:
						return DelimiterSet.LBM;
					default:
						return INVALID_UNITS;
				}
		}
		/// <summary>
		/// Angles, Distances, and Mass use internal conversion tables.
		/// </summary>
		public static string getUnitString(int internalUnitIndex) 
		{
			try 
			{
				// For 203, row 2 column 3 gives the inches symbol. An index in an empty row (300),
				// beyond the table (500) or negative (-1 gives row 0, column -1) throws
				// IndexOutOfRangeException. That exception is swallowed, so the method returns
				// null.
				return unitStrings[internalUnitIndex/100][internalUnitIndex%100];
			}
			catch (IndexOutOfRangeException)
			{
			}
			return null;
		}

		public static String getSecondaryUnitString(int internalUnitIndex) 
		{

			// Only compound units have a second symbol: minutes for the two degree-minute forms
			// and inches for feet-and-inches. Every other unit gets null.
			switch (internalUnitIndex) 
			{
				case  DEGREE_MINUTES:
				case  DEGREES_MINUTES_SECONDS : 
					return SPECIAL_MINUTES_STRING;

				case FEET_AND_INCHES:
					return SPECIAL_INCHES_STRING;
			}
			return null;
		}

		public static String getTertiaryUnitString(int internalUnitIndex) 
		{

			// Only degrees-minutes-seconds has a third part, the seconds symbol.
			switch (internalUnitIndex) 
			{
				case  DEGREES_MINUTES_SECONDS :
					return SPECIAL_SECONDS_STRING;
			}
			return null;
		}

		public static double getUnitConversionFactor(int internalUnitIndex) 
		{
			try 
			{
				// The range checks pick the family whose DEFAULT_SET holds the factor, and the
				// unitStrings entry is the key used there. Indexes outside every range, and
				// strings the set lacks, end in a factor of 1.
				if (isValidAngleUnits(internalUnitIndex)) 
				{
					return AngleDelimiterSet.DEFAULT_SET.getConversionFactor(unitStrings[internalUnitIndex/100][internalUnitIndex%100]);
				}
				
				else if (isValidDistanceUnits(internalUnitIndex)) 
				{
					return DistanceDelimiterSet.DEFAULT_SET.getConversionFactor(unitStrings[internalUnitIndex/100][internalUnitIndex%100]);
				}

				else if (isValidMassUnits(internalUnitIndex)) 
				{
					return MassDelimiterSet.DEFAULT_SET.getConversionFactor(unitStrings[internalUnitIndex/100][internalUnitIndex%100]);
				}
			}
			catch (IndexOutOfRangeException) 
			{
			}
			return 1;
		}

		public static double getUnitConversionFactor(string unitString) 
		{
			// Goes through the unit constant, so a string counts only if one of the three default
			// sets knows it. It is then priced by its unit's unitStrings entry rather than by its
			// own delimiter.
			return getUnitConversionFactor(getInternalUnitIndex(unitString));
		}

		public static int getInternalUnitIndex(String unitString) 
		{
			// Null and empty strings are rejected first, so the unitless "" delimiter of the
			// default sets is never matched here.
			if (unitString == null || unitString.Equals("")) return INVALID_UNITS;

			// Distance is searched before angle and mass, so a string present in more than one
			// default set resolves to the distance unit. The match's UnitIndex is returned, and
			// that is INVALID_UNITS for delimiters added without a unit.
			Delimiter d = DistanceDelimiterSet.DEFAULT_SET.findDelimiter(unitString);
			if (d == null) 
			{
				d = AngleDelimiterSet.DEFAULT_SET.findDelimiter(unitString);
			}
			if (d == null) 
			{
				d = MassDelimiterSet.DEFAULT_SET.findDelimiter(unitString);
			}
			if (d == null) 
			{
				return INVALID_UNITS;
			}
			return d.UnitIndex;
		}

		/// <summary>
		/// Bounds are inclusive; passing a range check does not mean the unit has a delimiter in
		/// its family set.
		/// </summary>
		public static bool isValidAngleUnits(int index) 
		{
			return (index >= MIN_RENVONIX_ANGLE_UNIT_CONST && index <= MAX_RENVONIX_ANGLE_UNIT_CONST);
		}

		public static bool isValidDistanceUnits(int index) 
		{
			return (index >= MIN_RENVONIX_LINEAR_UNIT_CONST && index <= MAX_RENVONIX_LINEAR_UNIT_CONST);
		}

		public static bool isValidMassUnits(int index) 
		{
			return (index >= MIN_RENVONIX_MASS_UNIT_CONST && index <= MAX_RENVONIX_MASS_UNIT_CONST);
		}

		/// <summary>
		/// Obtain the delimiter that represents this internal unit index, if one exists.
		/// Note that multiple delimiters may be defined for the same internal unit index,
		/// in which case the "first one found" is returned.
		/// 
		/// Note that the current implementation steps through the hashmap, so the performance cost of this
		/// function grows linearly with the number of delimiters in the set.
		/// </summary>	
		/// <param name="internalUnitIndex">the internal unit to check</param>
		/// <returns>This set's corresponding delimiter, or null</returns>
		public Delimiter findDelimiter(int internalUnitIndex)
		{
			
			// Walks the map's key/value pairs and inspects the value half. The order is hash
			// order, which need not match insertion order.
			ForwardIterator i = delimiters.start();
			while (i.hasMoreElements() == true)
			{
				Delimiter d = (Delimiter)((Pair)i.nextElement()).second;
				if (d.UnitIndex == internalUnitIndex)
					return d;
			}

			return null;	
		}

		public Delimiter findDelimiter(string unitString) 
		{	
			// Lowercasing matches how addDelimiter stores keys, which makes lookups
			// case-insensitive; null falls back to the default unit string as stored.
			return (Delimiter)delimiters.get(unitString != null ? unitString.ToLower() : defaultUnitString);
		}

		/// <summary>
		/// A unit the set lacks is treated as the default unit, with factor 1; the string overload
		/// below behaves the same way.
		/// </summary>
		public double getConversionFactor(int internalUnitIndex) 
		{
			Delimiter del = findDelimiter(internalUnitIndex);
			return (del != null ? del.ConversionFactor : 1);
		}

		public double getConversionFactor(string unitString) 
		{
			Delimiter del = findDelimiter(unitString);
			return (del != null ? del.ConversionFactor : 1);
		}

		public void printDelimiters() 
		{
			// Writes each delimiter's string and factor to the console, in map iteration order.
			HashMapIterator iter = delimiters.begin();
			while (!iter.atEnd()) 
			{
				Delimiter del = (Delimiter)iter.value();
				Console.WriteLine("unitString=" + del.UnitString);
				Console.WriteLine("conversion factor=" + del.ConversionFactor.ToString());
				iter.advance();
			}
		}

		public void resetDelimiters(string defaultUnitString) 
		{
			//This will clear away any "user defined" delimiters("0" or "scale" etc) 
			//that may exist in the hashmap  
			delimiters.clear();

			// A null or empty argument keeps the previous default unit.
			if (defaultUnitString != null && defaultUnitString.Length > 0) 
			{
				this.defaultUnitString = defaultUnitString;
			}

			//This will add a default no unit delimiter
			addDelimiter("",1.0,INVALID_UNITS);
			// Runs after the default string is settled, because initializeSet divides every table
			// factor by the default unit's factor. The unitless entry added just before gives "" a
			// factor of 1 and INVALID_UNITS.
			initializeSet(this.defaultUnitString);
			// get correct index for user units (degrees-minutes or feet and  inches will fail 
			// on the getInternal unit and return invalid_units
			
			// A default set is built during static initialization, before the other families'
			// default sets exist, so while its DefaultSet is still null only the argument is looked up.
			defaultIndex = getInternalUnitIndex(DefaultSet != null ? this.defaultUnitString : defaultUnitString);
			// add an entry to use with the default - note that if the defaultUnitString
			// is scaled then the lookup will fail - just use the set "as is" (convert factor of 1)

			addDelimiter(this.defaultUnitString,1.0,defaultIndex);
		}

		protected internal void addDelimiter(String unitString, double conversionFactor, int unitIndex) 
		{
			// Stores under the lowercased string while the Delimiter keeps the original casing for
			// display. A null string throws NullReferenceException at ToLower.
			delimiters.add(unitString.ToLower(), new Delimiter(unitString, conversionFactor, unitIndex));
		}

		protected internal void addDelimiter(String unitString, double conversionFactor)
		{
			// The delimiter gets no unit constant, so findDelimiter(int) reaches it only as
			// INVALID_UNITS, and getInternalUnitIndex reports INVALID_UNITS for it.
			delimiters.add(unitString.ToLower(), new Delimiter(unitString, conversionFactor, INVALID_UNITS));
		}

		/// <summary>
		/// One row of a subclass's table: the string, its factor before rescaling and its unit
		/// constant. initializeSet turns each row into a Delimiter.
		/// </summary>
		protected internal class DelimiterEntry 
		{
			internal readonly string unitString;
			internal readonly double conversionFactor;
			internal readonly int unitIndex;

			internal DelimiterEntry(String unitString, double conversionFactor, int unitIndex) 
			{
				this.unitString = unitString;
				this.conversionFactor = conversionFactor;
				this.unitIndex = unitIndex;
			}
		}

		public virtual Sequence Delimiters {
			get {
				// Builds a new jgl Array of the delimiter values on every read, in map iteration
				// order. Adding to or removing from it leaves the map unchanged.
				com.objectspace.jgl.Array values = new com.objectspace.jgl.Array();
				HashMapIterator i = delimiters.begin();
				while (!i.atEnd()) 
				{
					values.add(i.value());
					i.advance();
				}
				return values;
			}
 		}

		public virtual string DefaultUnitString {
			get {
				return this.defaultUnitString;
			}
		}

		/// <summary>
		/// The base set has no table, so it holds only the unitless and default entries; subclasses
		/// override this to supply their rows.
		/// </summary>
		virtual protected internal DelimiterEntry[] DelimiterEntries {
			get {
				return new DelimiterEntry[0];
			}
		}

		/// <summary>
		/// Null in the base. A non-null set here prices the default unit in initializeSet and makes
		/// resetDelimiters look up the updated default string.
		/// </summary>
		virtual protected internal DelimiterSet DefaultSet {
			get {
				return null;
			}
		}

		virtual protected internal void initializeSet(String defaultUnitString) 
		{
			// Example: if the default set prices the default unit at 10 and an entry's raw factor
			// is 1000, the entry is stored at 100, so factors become relative to the default unit.
			// With no default set, or one lacking the string, the divisor is 1 and raw factors are
			// kept.
			Delimiter defaultDelimiter = null;
			if (DefaultSet != null)
				defaultDelimiter = DefaultSet.findDelimiter(defaultUnitString);

			double defaultConversionFactor = (defaultDelimiter != null ? defaultDelimiter.ConversionFactor : 1);

			foreach (DelimiterEntry entry in DelimiterEntries) 
			{
				addDelimiter(entry.unitString, entry.conversionFactor / defaultConversionFactor, entry.unitIndex);
			}	
		}

		private static int getUnitMode(int unitIndex)
		{
			// Only inches, feet and feet-and-inches (203 to 205) count as English. Every other
			// constant, including miles, yards and the angle and mass units, is reported as
			// metric.
			if (unitIndex >= INCHES && unitIndex <= FEET_AND_INCHES)
				return ENGLISH_MODE;

			return METRIC_MODE;
		}
	}

}
