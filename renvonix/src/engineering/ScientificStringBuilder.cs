/*
 * Turns a measurement value into display text, either as a mantissa with a superscript
 * power-of-ten label or as a mantissa followed by E and a power. The result is wrapped in the
 * format's prefix, optional parentheses, units and suffix. setFields stores the value in display
 * units, rounded unless it lies in the scientific range, and getSegmentString formats that stored
 * Value. Instance resets the one shared builder on each access, so setFields must follow it before
 * formatting.
 */
using System;
using System.Globalization;
using com.renvonix.geometry;

namespace com.renvonix.engineering
{
	public class ScientificStringBuilder : FormattedStringBuilder
	{
		/// <summary>
		/// Hands out the single shared builder after resetAllValues; callers holding it at the same
		/// time share its state.
		/// </summary>
		protected internal static ScientificStringBuilder Instance
		{
			get
			{
				instance.resetAllValues();
				return instance;
			}
		}
		private bool powerTenFormat = true;
		private static ScientificStringBuilder instance = new ScientificStringBuilder();

		public override string getSegmentString(MeasurementSegmentFormat format, bool suppressUnits)
		{
			return getSegmentString(format, suppressUnits, false, null);
		}

        public override string getSegmentString(MeasurementSegmentFormat format, bool suppressUnits, bool overrideDecimalSeparator, string overridenDecimalSeparator)
        {
	        if (powerTenFormat)
	        {
		        return getSegmentStringPowerTen(format, suppressUnits, overrideDecimalSeparator,
			        overridenDecimalSeparator);
	        }
	        else
	        {
		        return getSegmentStringE(format, suppressUnits, overrideDecimalSeparator, overridenDecimalSeparator);
	        }
        }

		private string getSegmentStringPowerTen(MeasurementSegmentFormat format, bool suppressUnits,
			bool overrideDecimalSeparator, string overridenDecimalSeparator)
		{

			string segmentString = format.PrefixString;

			if (format.hasParenthesis())
				segmentString += " (";

			int precision = format.TrailingPrecision;

			if (format.hasFollowingSegments() && precision == 0)
			{
				precision = FormatTrailingPrecision;
			}

			// Counts the decimals |Value| needs, stopping when the fraction is within 1e-6 of zero
			// or the count reaches precision; 2.5 at precision 3 needs one multiply by 10 and
			// gives 1.
			int precisionForThisValue = 0;
			double mantissa = System.Math.Abs(Value);
			while ((System.Math.Abs(mantissa - (int)mantissa)) > 1e-06)
			{
				precisionForThisValue++;
				if (precisionForThisValue >= precision)
				{
					break;
				}
				mantissa *= 10.0;
			}

			// Status 2 drops trailing zeros by shrinking precision to that count.
			if (format.TrailingZerosStatus == 2)
			{
				precision = (precisionForThisValue < precision) ? precisionForThisValue : precision;
			}

			string formatString = "f" + precision;

			bool hasExponent = false;

			string numberString = numberInScientificFormat(Value, format, precision, out hasExponent);
			var hasExponentMissing = !showScientificFormat(Value);
			if (hasExponentMissing)
			{
				double tempSSValue = Value;
				if (!format.ShowLeadingZero)
				{
					// Removes the zero before the separator: "-0.5" becomes "-.5" and "0.5"
					// becomes ".5"; zero matches neither test and stays "0".
					if (tempSSValue < 0.0 && Math.Abs(tempSSValue) < 1.0)
					{
						numberString = "-" + numberString.Substring(2);
					}
					else if (tempSSValue < 1.0 && tempSSValue > 0.0)
					{
						numberString = numberString.Substring(1);
					}
				}
			}

			// The number was built with the current culture's separator, which is why that
			// separator is the one replaced.
			if (overrideDecimalSeparator)
				numberString = numberString.Replace(CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator, overridenDecimalSeparator);
			segmentString += numberString;

			if (!suppressUnits)
			{
				string unitString = format.UnitString;
				segmentString += " " + format.UnitString + ((format.hasFollowingSegments()) ? " " : "");
			}

			if (format.hasParenthesis())
				segmentString += ")";

			segmentString += format.SuffixString;

			return segmentString;
		}


		/// <summary>
		/// Scales Value by tens to a mantissa whose magnitude lies in [1, 10), counting the power:
		/// 1234.5 gives about 1.2345 and power 3, written 1.2345E3; zero skips both loops and gets
		/// no E part.
		/// </summary>
		private string getSegmentStringE(MeasurementSegmentFormat format, bool suppressUnits, bool overrideDecimalSeparator, string overridenDecimalSeparator)
		{
			int power = 0;
			double ss = Value;
			while (System.Math.Abs(ss) >= 10.0)
			{
				ss /= 10.0;
				power++;
			}

			while (System.Math.Abs(ss) < 1.0 && System.Math.Abs(ss) > 0.0)
			{
				ss *= 10.0;
				power--;
			}
			// The shared DecimalStringBuilder formats the mantissa with units suppressed, through
			// a temporary format that carries this segment's trailing precision; prefix, units and
			// suffix are added here instead.
			MeasurementSegmentFormat format2 = new MeasurementSegmentFormat(false, true, false, 1.0, 1.0, 0, 1, 0, format.TrailingPrecision, 0, "", "", "");
			DecimalStringBuilder dsb = DecimalStringBuilder.Instance;
			dsb.setFields(ss, format2, null);
			string segmentString = format.PrefixString;

			if (format.hasParenthesis())
				segmentString += " (";

			segmentString += dsb.getSegmentString(format2, true, overrideDecimalSeparator, overridenDecimalSeparator);

			if (power != 0)
			{
				segmentString += "E";
				segmentString += Convert.ToString(power);
			}

			if (!suppressUnits)
				segmentString += " " + format.UnitString;

			if (format.hasParenthesis())
				segmentString += ")";

			segmentString += format.SuffixString;

			return segmentString;
		}

		protected internal override void setFields(double inputValue, MeasurementSegmentFormat format, MeasurementSegmentFormat nextFormat = null)
		{
			Value = inputValue;
			Remainder = inputValue - Value / format.PhysicalToDisplayUnitConversionFactor;
			int precision = format.TrailingPrecision;
			double value = inputValue * format.PhysicalToDisplayUnitConversionFactor;

			if (format.hasFollowingSegments())
			{
				// Truncates toward zero after a 1e-6 nudge away from zero, so 2.9999999 counts as
				// 3, then passes the result on to adjustValueAndRemainder with nextFormat.
				if (value >= 0.0)
					Value = (long)(value + 1e-06);
				else
					Value = (long)(value - 1e-06);

				Remainder = inputValue - Value / format.PhysicalToDisplayUnitConversionFactor;

				adjustValueAndRemainder(format, nextFormat, value);
			}
			else
			{
				// Scientific-range values, zero included, stay unrounded, because
				// numberInScientificFormat rounds their mantissa through its format string.
				if (showScientificFormat(value))
				{
					Value = value;
				}
				else
				{
					// Rounds half away from zero: 3.14159 at precision 2 gives (long)314.659 / 100
					// = 3.14, and -3.146 gives (long)-315.1 / 100 = -3.15.
					double power = System.Math.Pow(10, precision);
					if (value > 0)
					{
						Value = (long)(value * power + 0.5) / power;
					}
					else
					{
						Value = (long)(value * power - 0.5) / power;
					}
				}
				Remainder = inputValue - Value / format.PhysicalToDisplayUnitConversionFactor;
			}

			return;
		}

		/// <summary>
		/// Builds sign, mantissa and superscript exponent, to the given trailing precision;
		/// hasExponent is set only when the exponent is at least 2 in magnitude.
		/// </summary>
		private string numberInScientificFormat(double value, MeasurementSegmentFormat format,
			int trailingPrecision, out bool hasExponent)
		{
			hasExponent = false;
			if (value == 0)
			{
				return "0";
			}

			if (double.IsNaN(value) || double.IsInfinity(value))
				return value.ToString();


			int signOfValue = System.Math.Sign(value);
			double absoluteValue = System.Math.Abs(value);
			int exponent = 0;
			double mantissa = 0.0;
			bool isLessThanOne = false;
			bool isGreaterThanOrEqualToTen = false;
			// Steps the exponent by one from 0 and recomputes mantissa as |value| × 10^-exponent
			// until it lies in [1, 10): 1250 stops at exponent 3 with 1.25, and 0.005 stops at -3
			// with about 5.
			if (showScientificFormat(absoluteValue))
			{
				while (mantissa < 1.0 || mantissa >= 10.0)
				{
					if (mantissa != 0.0)
					{
						isLessThanOne |= (mantissa < 1.0);
						isGreaterThanOrEqualToTen |= (mantissa >= 10.0);
					}

					if (isLessThanOne && isGreaterThanOrEqualToTen)
					{
						System.Console.WriteLine(" !!! ---> ERROR nScientificStringBuilder.numberInScientificFormat() <--- !!!");
						break;
					}

					if (absoluteValue >= 1.0)
						exponent++;
					else
						exponent--;

					mantissa = absoluteValue * System.Math.Pow(10, -exponent);
				}
			}
			else
			{
				exponent = 0;
				mantissa = absoluteValue;
			}

			var precision = calculatePrecisionForValue(mantissa, exponent, trailingPrecision);
			// Unless status 2 drops them, trailing zeros pad the mantissa to the precision.
			if (format.TrailingZerosStatus != 2)
			{
				precision = Math.Max(precision, trailingPrecision);
			}

			string formatString = "f" + precision;
			string exponentLabel = string.Empty;

			// Builds the superscript digits lowest first and prepends each one, so they read in
			// normal order.
			int exponentSign = Math.Sign(exponent);
			int remainingExponent = Math.Abs(exponent);
			while (remainingExponent > 0)
			{
				int digit = remainingExponent % 10;
				string exponentDigit = "⁰¹²³⁴⁵⁶⁷⁸⁹"[digit].ToString();

				exponentLabel = exponentDigit + exponentLabel;
				remainingExponent /= 10;
			}

			if (exponentLabel.Length > 0 && exponentSign < 0)
			{
				string minusSign = ("⁺⁻⁼⁽⁾ⁿ")[1].ToString();
				exponentLabel = minusSign + exponentLabel;
			}

			var sign = (signOfValue < 0) ? "-" : "";
			// Only exponents of magnitude 2 or more get the ×10 label; the sign removed earlier is
			// restored in front.
			if (Math.Abs(exponent) >= 2)
			{
				hasExponent = true;
				return string.Concat(sign, mantissa.ToString(formatString), " ×10", exponentLabel);
			}
			else
			{
				return string.Concat(sign, mantissa.ToString(formatString));
			}
		}

		/// <summary>
		/// Counts the decimals the mantissa needs, capped at precision plus any positive exponent:
		/// a mantissa of 1.25 with exponent 3 and precision 0 has a cap of 3 and returns 2.
		/// </summary>
		private int calculatePrecisionForValue(double mantissa, int exponent, int precision)
		{
			var localPrecision = precision;
			if (exponent > 0)
			{
				localPrecision = exponent + precision;
			}

			int currentPrecision = 0;
			while ((System.Math.Abs(mantissa - (int)mantissa)) > 1e-06)
			{
				mantissa *= 10.0;
				currentPrecision++;
				if (currentPrecision >= localPrecision)
				{
					break;
				}
			}

			return currentPrecision;
		}
		
		/// <summary>
		/// True at or below 0.01 and at or above 100, and therefore also for zero.
		/// </summary>
		private bool showScientificFormat(double value)
		{
			var valueToBeConverted = Math.Abs(value);
			if (valueToBeConverted > 0.01 && valueToBeConverted < 100)
			{
				return false;
			}
			
			return true;
		}
	}
}
