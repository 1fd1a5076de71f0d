/*
 * Keeps one current MeasurementFormat, built from a DelimiterSet and a unit string, and hands out
 * formats and measurements derived from it. The Current getters report fixed defaults while no
 * format exists. Every property setter goes through getCurrentFormat, which builds a format for
 * the default unit on first use. setCurrentFormat rebuilds the format from a unit index plus the
 * current or given display settings, passing the previous format to makeNewFormat, and
 * resetDelimiters resets the delimiters before rebuilding the format against them. Static helpers
 * normalise special unit strings and derive area and volume formats from a distance format.
 */
using System;

using com.objectspace.jgl;

namespace com.renvonix.engineering
{
	public sealed class MeasurementFactory
	{
		private string unitString;
		private DelimiterSet delimiters;
		private MeasurementFormat currentFormat;

		public double CurrentDisplayUnitConversionFactor {
			get { return delimiters.getConversionFactor(CurrentUnitString); }
		}

		public double CurrentModelUnitConversionFactor {
			// Always looked up for millimetres, whatever the display unit.
			get { return delimiters.getConversionFactor(DelimiterSet.MILLIMETERS_STRING); }
		}

		/// <summary>
		/// While no format exists the getters report defaults without creating one: precision 3,
		/// segment type 0, trailing zeros status 1 and units -1.
		/// </summary>
		public int CurrentPrecision {
			get { return (currentFormat == null) ? 3 : currentFormat.TrailingPrecision; }
			// Unlike the getter, the setter first creates the default-unit format when none
			// exists.
			set { getCurrentFormat().TrailingPrecision = value; }
		}

		public int CurrentPrecisionSecondary {
			get { return (currentFormat == null) ? 3 : currentFormat.SecondaryPrecision; }
		}

		public int CurrentSegmentType {
			get { return (currentFormat == null) ? 0 : currentFormat.PrimarySegmentType; }
			set { getCurrentFormat().SegmentType = value; }
		}

		public string CurrentSecondUnitString {
			get { return (currentFormat == null) ? null : currentFormat.SecondaryUnitString; }
		}

		public bool CurrentShowLeadingZero {
			get { return (currentFormat == null) ? UnitOptions.DEFAULT_SHOW_LEADING_ZERO : currentFormat.ShowLeadingZero; }
			set { getCurrentFormat().ShowLeadingZero = value; }
		}

		public int CurrentTrailingZerosStatus {
			get { return (currentFormat == null) ? 1 : currentFormat.TrailingZerosStatus; }
			set { getCurrentFormat().TrailingZerosStatus = value; }
		}

		public int CurrentUnits {
			get { return (currentFormat == null) ? -1 : currentFormat.Units; }
		}

		public string CurrentUnitString {
			get { return (currentFormat == null) ? DefaultUnitString : currentFormat.PrimaryUnitString; }
		}

		public string DefaultUnitString {
			get { return delimiters.DefaultUnitString; }
		}

		public DelimiterSet Delimiters {
            get { return delimiters; }
		}

		public int Denominator {
			// The denominator is two to the power of the trailing precision, so precision 4 gives
			// 16.
			get { return (int)Math.Pow((double)(2), (double)(getCurrentFormat().TrailingPrecision)); }
			set 
			{
				// Counts halvings down to 1, so 16 gives precision 4 and 1 gives 0; with integer
				// division, 12 goes 6, 3, 1 and gives 3.
				int power = 0;

				for (;value != 1; value /= 2)
					++power;

				getCurrentFormat().TrailingPrecision = power;
			}
		}

		public bool UseDecimals {
			// True selects segment type 0, which useDecimals treats as decimal, and false selects
			// 1.
			set { getCurrentFormat().SegmentType = value ? 0 : 1; }
		}

		public MeasurementFactory(DelimiterSet delimiters) : this(null, null, delimiters)
		{ }

		/// <summary>
		/// Nothing here assigns it after its initializer of 1, and it is passed to every
		/// makeNewFormat call; the initializer runs before either constructor body despite its
		/// position.
		/// </summary>
		private double conversionFactor = 1;

		public MeasurementFactory(string targetUnitString, MeasurementFormat targetFormat, DelimiterSet targetDelimiters)
		{
			unitString		= targetUnitString;
			currentFormat	= targetFormat;
			delimiters		= targetDelimiters;

			// A null unit string falls back to the delimiters' default before the format is built.
			if (unitString == null)
				unitString	= delimiters.DefaultUnitString;

			// The Current getters read targetFormat at this point, so its segment type, precision
			// and zero settings carry into the rebuilt format; if the delimiters lack the unit,
			// targetFormat is kept as it is.
			setCurrentFormat(DelimiterSet.getInternalUnitIndex(unitString));
		}

		public MeasurementFactory(MeasurementFactory source)
		{
			delimiters		= source.delimiters.copy();
			unitString		= source.unitString;
			// newFormat builds the source's default-unit format first if the source had none.
			currentFormat	= source.newFormat();
		}

		public static void checkFormat(MeasurementFormat format)
		{
			// Special feet and inch unit strings are replaced by plain ft and in. When the
			// secondary unit is the special inch string, the second segment, if there is one, gets
			// in as its unit.
			if (format != null)
			{
				if (DelimiterSet.SPECIAL_FEET_STRING.Equals(format.PrimaryUnitString))
					format.PrimaryUnitString = "ft";
				else if (DelimiterSet.SPECIAL_INCHES_STRING.Equals(format.PrimaryUnitString))
					format.PrimaryUnitString = "in";

				if (DelimiterSet.SPECIAL_INCHES_STRING.Equals(format.SecondaryUnitString))
				{
					Sequence segments = format.SegmentFormats;

					if (segments.size() > 1)
						((MeasurementSegmentFormat)(segments.at(1))).UnitString = "in";
				}
			}
		}

		public static MeasurementFormat getAreaFormat(MeasurementFormat distanceFormat, bool suppressUnits)
		{
			return getAreaFormat(distanceFormat, suppressUnits, true, true);
    	}

		public static MeasurementFormat getAreaFormat(MeasurementFormat distanceFormat, bool suppressUnits, bool useScientificNotation, bool changePrecision)
		{
			MeasurementFormat areaFormat = distanceFormat.copy();

			// Area factors are squared, so a factor of 25.4 becomes 645.16.
			areaFormat.ConversionFactor									= Math.Pow(areaFormat.ConversionFactor, 2);
			areaFormat.DisplayUnitConversionFactor		= Math.Pow(areaFormat.DisplayUnitConversionFactor, 2);

			if (changePrecision)
				areaFormat.TrailingPrecision						= 9;

			if (useScientificNotation)
				areaFormat.SegmentType								= 2;
			
			if (!suppressUnits)
				areaFormat.SuffixString								= IRenvonixUnitsConstants.SQUARED;

			return areaFormat;
		}

		public static MeasurementFormat getVolumeFormat(MeasurementFormat distanceFormat, bool suppressUnits)
		{
			return getVolumeFormat(distanceFormat, suppressUnits, true, true);
    	}
    
		public static MeasurementFormat getVolumeFormat(MeasurementFormat distanceFormat, bool suppressUnits, bool useScientificNotation, bool changePrecision)
		{
			MeasurementFormat areaFormat = distanceFormat.copy();
        
			// Volume factors are cubed, so a factor of 10 becomes 1000; the other settings follow
			// getAreaFormat, but with the CUBED suffix.
			areaFormat.ConversionFactor									= Math.Pow(areaFormat.ConversionFactor, 3);
			areaFormat.DisplayUnitConversionFactor		= Math.Pow(areaFormat.DisplayUnitConversionFactor, 3);
        
			if (changePrecision)
				areaFormat.TrailingPrecision						= 9;
        
			if (useScientificNotation)
				areaFormat.SegmentType								= 2;
        
			if (!suppressUnits) 
				areaFormat.SuffixString								= IRenvonixUnitsConstants.CUBED;
                        
			return areaFormat;
		}

		public MeasurementFormat newFormat()
		{
			return getCurrentFormat().copy();
		}

		public MeasurementFormat newFormatForUnits(int unitIndex)
		{
			// Builds a format for another unit from the current display settings without assigning
			// currentFormat.
			return MeasurementFormat.makeNewFormat(unitIndex, conversionFactor, CurrentSegmentType, CurrentPrecision, CurrentTrailingZerosStatus, CurrentShowLeadingZero, delimiters, currentFormat);
		}

		public Measurement newMeasurement(double value)
		{
			// Each call builds its format through newFormat, creating the default-unit format
			// first if none exists.
			return new Measurement(value, newFormat(), -1);
		}

		public void setCurrentFormat(int displayUnitIndex)
		{
			setCurrentFormat(displayUnitIndex, CurrentSegmentType, CurrentPrecision);
		}

		public void setCurrentFormat(int internalUnitIndex, int segmentType, int precision)
		{
			setCurrentFormat(internalUnitIndex, segmentType, precision, CurrentTrailingZerosStatus, CurrentShowLeadingZero);
		}

		public void setCurrentFormat(int internalUnitIndex, int segmentType, int precision, int trailingZerosStatus, bool showLeadingZero)
		{
			// A unit with no delimiter leaves currentFormat unchanged, so an unknown index is
			// ignored.
			if (delimiters.findDelimiter(DelimiterSet.getUnitString(internalUnitIndex)) != null)
				currentFormat = MeasurementFormat.makeNewFormat(internalUnitIndex, conversionFactor, segmentType, precision, trailingZerosStatus, showLeadingZero, delimiters, currentFormat);
		}

		public void setCurrentFormat(MeasurementFormat measurementFormat)
		{
			// Stores the given format as it is; a null sends the getters back to their defaults.
			currentFormat = measurementFormat;
		}

		public bool useDecimals()
		{
			return getCurrentFormat().PrimarySegmentType == 0;
		}

		private MeasurementFormat getCurrentFormat()
		{
			// The format is built from the defaults that the Current getters report while
			// currentFormat is null.
			if (currentFormat == null)
				setCurrentFormat(DelimiterSet.getInternalUnitIndex(DefaultUnitString), CurrentSegmentType, CurrentPrecision, CurrentTrailingZerosStatus, CurrentShowLeadingZero);

			return currentFormat;
		}

		public void resetDelimiters(int internalUnitIndex)
		{
			string unitString = DelimiterSet.getUnitString(internalUnitIndex);

			resetDelimiters(unitString);
		}

		public void resetDelimiters(string unitString)
		{
			delimiters.resetDelimiters(unitString);
			// Delimiters are reset first so that the format is reset against the updated set; the
			// result replaces currentFormat.
			currentFormat = getCurrentFormat().reset(delimiters);
		}
	}
}
