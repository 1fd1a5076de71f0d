/*
 * Formats one measurement segment as decimal text. setFields converts a physical value into
 * display units and splits it into Value and Remainder. getSegmentString then builds the string
 * from the prefix, number, trailing-zero rule, units, parentheses and suffix, and localizes the
 * decimal separator. A single shared instance is reset on every access to Instance, so callers
 * must finish using it before the next access.
 */
using System;


using com.renvonix.executive.locale;

using Math = System.Math;
using String = System.String;

namespace com.renvonix.engineering
{
	public class DecimalStringBuilder : FormattedStringBuilder
	{
		private static DecimalStringBuilder instance = new DecimalStringBuilder();
		protected internal static DecimalStringBuilder Instance
		{
			get
			{
				instance.resetAllValues();
				return instance;
			}
		}

		public override string getSegmentString(MeasurementSegmentFormat format, bool suppressUnits)
		{
			return getSegmentString(format, suppressUnits, false, null);
		}

		public override string getSegmentString(MeasurementSegmentFormat format, bool suppressUnits, bool overrideDecimalSeparator, String overridenDecimalSeparator)
		{
			String segmentString = format.PrefixString;

			if (format.hasParenthesis())
			{
				segmentString += " (";
			}

            if (format.TrailingPrecision == 0)
            {
				
    			if (Value >= 0)
    			{
    				// The 0.000001 nudge keeps a value like 4.9999999 from truncating to 4; a
    				// negative value is nudged away from zero instead.
    				segmentString += ((int)(Value + 0.000001)).ToString();
    			}
    			else
    			{
    				segmentString += ((int)(Value - 0.000001)).ToString();
    			}
            }
            else
            {
                segmentString += getDecimalString(Value);
            }

			String trailingString = segmentString.IndexOf(".") == -1 ? "" : segmentString.Substring(segmentString.IndexOf(".") + 1);
			String substring = segmentString;
			// A negative count truncates extra decimals and a positive count means zeros are
			// missing. For "12.3456" with precision 2, trailingZeros is -2 and the result is
			// "12.34". For "12.3" with precision 3, two zeros are missing.
			int trailingZeros = format.TrailingPrecision - trailingString.Length;
			substring = trailingZeros < 0 ? substring.Substring(0, substring.Length + trailingZeros) : substring;

			double val = Value;
			if (!format.ShowLeadingZero)
			{
				if (val < 0 && Math.Abs(val) < 1)
				{
					// Drops the leading "0" after the sign, so "-0.5" becomes "-.5" and "0.5"
					// becomes ".5".
					substring = "-" + substring.Substring(2);
				}
				else if (val < 1 && val >= 0)
				{
					substring = substring.Substring(1);
				}
			}

			// Status 1 always pads to the full precision. Status 0 drops the decimal part of whole
			// numbers and pads others. Status 2 drops the decimal part of whole numbers and leaves
			// others as they are.
			if (format.TrailingZerosStatus == 1)
			{
				substring += appendTrailingZeros(trailingZeros);
			}
			else if (format.TrailingZerosStatus == 0)
			{
				substring = isWholeNumber(Value) ? substring.IndexOf(".") != -1 ? substring.Substring(0, substring.IndexOf(".")) :  substring 
					: substring + appendTrailingZeros(trailingZeros);
			}
			else if (format.TrailingZerosStatus == 2)
			{
				substring = isWholeNumber(Value) ? substring.IndexOf(".") != -1 ? substring.Substring(0, substring.IndexOf(".")) : substring : substring;
			}

			if (substring.Length == 0)
			{
				// Zero without a leading zero would otherwise be empty ("0" becomes ""), so it is
				// shown as "0".
				substring = "0";
			}
			appendUnitString(format, suppressUnits, ref substring);
			if (format.hasParenthesis())
			{
				substring += ")";
			}
			substring += format.SuffixString;

			if (overrideDecimalSeparator)
			{
				return Localizer.localizeNumber(substring, overridenDecimalSeparator);
			}
			else
			{
				return Localizer.localizeNumber(substring);
			}
		}

		protected internal override void setFields(double inputValue, MeasurementSegmentFormat format, MeasurementSegmentFormat nextFormat = null)
		{
			Value = inputValue;
			Remainder = inputValue - Value / format.PhysicalToDisplayUnitConversionFactor;
			int trailingPrecision = format.TrailingPrecision;
			double inputInDisplayUnits = inputValue * format.PhysicalToDisplayUnitConversionFactor;
			if (format.hasFollowingSegments())
			{
                // With following segments, this segment keeps only whole display units. Remainder
                // is the leftover converted back to physical units, which adjustValueAndRemainder
                // then refines with the next segment's format.
                if (inputInDisplayUnits >= 0)
                {
				    Value = (long)(inputInDisplayUnits + 0.000001);
                }
                else
                {
				    Value = (long)(inputInDisplayUnits - 0.000001);
                }
				Remainder = inputValue - Value / format.PhysicalToDisplayUnitConversionFactor;
				adjustValueAndRemainder(format, nextFormat, inputInDisplayUnits);
                return;
			}
            if (format.Rounding)
            {
                Remainder = 0;
                Value = getRoundedValue(inputInDisplayUnits, trailingPrecision);
                return;
            }
            // Truncates to the given precision after a tiny bias of 0.5/(cVal·10). At precision 2,
            // cVal is 100, so 3.14159 becomes 314.159 + 0.0005, truncates to 314 and gives 3.14.
            double cVal = Math.Pow(10, trailingPrecision);
            if (inputInDisplayUnits > 0)
            {
                Value = (long)((inputInDisplayUnits * cVal + 0.5 / (cVal * 10))) / cVal;
            }
            else
            {
                Value = (long)((inputInDisplayUnits * cVal - 0.5 / (cVal * 10))) / cVal;
            }
            Remainder = inputValue - Value / format.PhysicalToDisplayUnitConversionFactor;
		}

		private string appendTrailingZeros(int trailingZeros)
		{
			String zeroString = ""; 
			// A zero or negative count returns an empty string.
			for (int i = 0; i < trailingZeros; i++)
			{
				zeroString += "0";
			}
			return zeroString;
		}

		private bool isWholeNumber(double number)
		{
			// Values within 0.000001 of their truncated integer count as whole.
			return Math.Abs(number - (int) number) < 0.000001;
		}
	}
}
