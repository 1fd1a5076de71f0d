/*
 * Static helpers for parametric values: checking parameter names, turning text into angles,
 * distances and numbers, swapping the decimal point in equations between internal and local forms,
 * and negating an equation. Parsers return null when the text is rejected, so callers test for
 * null. The error-bit constants are flags ORed into one int.
 */
using System;
using com.renvonix.engineering;
using com.renvonix.executive.locale;
using com.renvonix.geometry;
using System.IO;
using System.Collections.Generic;

namespace com.renvonix.parametrics
{
	public sealed class ParametricsHelper
	{
        public const int INVALID_START_CHARACTER_ERROR_BIT = 0x00000001;
        public const int CONTAINS_INTERNAL_SPACE_CHARACTERS_ERROR_BIT = 0x00000002;
        public const int INVALID_INTERNAL_CHARACTER_ERROR_BIT = 0x00000004;
        public const int DUPLICATE_NAME_ERROR_BIT = 0x00000008;
        public const int EMPTY_NAME_ERROR_BIT = 0x00000010;
        public const int MISSING_VALUE_ERROR_BIT = 0x00000020;
        public const int INVALID_THREAD_DEFINITION = 0x00000040;
        public const int INVALID_VALUE_ERROR_BIT = 0x00000001;

        public static bool isNameValid(string name)
		{
			int errorBits = 0;
			return isNameValid(name, ref errorBits);
		}
		
		/// <summary>
		/// Checks emptiness, then the first character, then the rest, and returns at the first
		/// failure. One call therefore ORs in at most one bit and keeps any bits the caller already
		/// set.
		/// </summary>
		public static bool isNameValid(string name, ref int errorBits)
		{
			if (name == null || name.Equals(""))
			{
				errorBits |= EMPTY_NAME_ERROR_BIT;
				return false;
			}
			
			if (!SupportClass.isUnicodeIdentifierStart(name[0]))
			{
				errorBits |= INVALID_START_CHARACTER_ERROR_BIT;
				return false;
			}
			
			int length = name.Length;
			for (int i = 1; i < length; ++i)
			{
				if (!SupportClass.isUnicodeIdentifierPart(name[i]))
				{
					errorBits |= INVALID_INTERNAL_CHARACTER_ERROR_BIT;
					return false;
				}
			}
			
			return true;
		}
		
		public static System.Object parseAngle(System.String inputString, MeasurementFormat angleFormat, MeasurementParser parser)
		{
			System.Object outputObject = null;
			double displayToPhysicsFactor = angleFormat.PhysicalToDisplayUnitConversionFactor;
			
			parser.setInputString(inputString, angleFormat);
			
			if (parser.InputStringValid)
			{
				// setInputString must run before InputStringValid and OutputValue are read. The
				// output is taken as radians and boxed in an AngleUV.
				outputObject = AngleUV.fromRadians(parser.OutputValue);
			}
			else
			{
				return null;
			}
			return outputObject;
		}
		

		public static System.Object parseDistance(System.String inputString, 
					MeasurementFormat distanceFormat, MeasurementParser parser)
		{
			System.Object outputObject = null;
			double displayToPhysicsFactor = distanceFormat.PhysicalToDisplayUnitConversionFactor;
			
			SupportClass.StreamTokenizerSupport inputStringTokenizer = new SupportClass.StreamTokenizerSupport(new StringReader(inputString));
			
			parser.setInputString(inputString, distanceFormat);
			
			try
			{
				while (inputStringTokenizer.NextToken() != SupportClass.StreamTokenizerSupport.TT_EOF)
				{
					inputStringTokenizer.ToString(); // DEBUG
				}
			}
			catch (System.Exception e)
			{
			}
			
			if (parser.InputStringValid)
			{
				// Divides by the format's physical-to-display factor: an output of 2500 with a
				// factor of 1000 yields 2.5, boxed as a double.
				outputObject = parser.OutputValue / displayToPhysicsFactor;
			}
			else
			{
				return null;
			}
			return outputObject;
		}

        /// <summary>
        /// Only a FormatException becomes null; null or out-of-range text still throws.
        /// </summary>
        public static object parseInteger(string inputString)
        {
            try
            {
                return Int32.Parse(inputString);
            }
            catch (System.FormatException e)
            {
                return null;
            }
        }

        public static System.Object parseDouble(System.String inputString)
		{
			try
			{
				return System.Double.Parse(inputString);
			}
			catch (System.FormatException e)
			{
				return null;
			}
		}

		public static string localizeEquation(string inputString)
		{
			try
			{
				if (inputString == null)
				{
					return null;
				}
				char decimalSeperator = Localizer.Locale.NumberFormat.NumberDecimalSeparator[0];
				// Every '.' becomes the first character of the locale's decimal separator, so
				// "1.5*x" turns into "1,5*x" where that is a comma. Any failure returns the input
				// unchanged.
				return inputString.Replace('.', decimalSeperator);
			}
			catch (System.Exception e)
			{
				return inputString;
			}
		}

		public static string internalizeEquation(string inputString)
		{
			try
			{
				if (inputString == null)
				{
					return null;
				}
				char decimalSeperator = Localizer.Locale.NumberFormat.NumberDecimalSeparator[0];
				// Every occurrence of the separator character becomes '.', whether or not it sits
				// in a number.
				return inputString.Replace(decimalSeperator, '.');
			}
			catch (System.Exception e)
			{
				return inputString;
			}
		}

		/// <summary>
		/// "-(a+b)", "-1*(a+b)" and "-1.0*(a+b)" lose the negation and return "a+b". Anything else
		/// is wrapped, so "(a)+(b)" becomes "-((a)+(b))". Null or blank input is returned as is.
		/// </summary>
		public static System.String invertEquation(System.String equation)
		{
			if (string.IsNullOrWhiteSpace(equation))
			{
				return equation;
			}

			bool simpleNegationFound = false;
			System.String result = null;
			int equationOpenParenIndex = equation.IndexOf('(');
			int equationCloseParenIndex = equation.LastIndexOf(')');
			if (equationOpenParenIndex != -1 && equationCloseParenIndex != -1)
			{
                // Count the number of occurrences of opening and closing parens.
                int parenCount = 0;
				// Scans from the first '(' up to the last ')'. A count still at 1 means the first
				// paren stays open to the end, as in "-(a+(b))". In "(a)+(b)" the count drops to 0
				// and the loop stops.
				for (int i = equationOpenParenIndex; i < equationCloseParenIndex; ++i)
				{
					char equationChar = equation[i];
					if (equationChar == '(')
					{
						++parenCount;
					}
					if (equationChar == ')')
					{
						--parenCount;
						if (parenCount == 0)
							break;
					}
				}
                // If the first paren does not enclose everything up to the last paren, then it's not a simple equation.
                // Otherwise, if the equation is a paren'd equation, we can just negate it with a simple minus sign.
                if (parenCount == 1)
				{
					System.String trailingStr = equation.Substring(equationCloseParenIndex + 1).Trim();
					// Spaces before the first '(' are dropped, so "- 1 * (x)" also counts as a
					// simple negation; nothing may follow the last ')'.
					System.String leadingStr = equation.Remove(equationOpenParenIndex).Replace(" ", "");
					if (String.IsNullOrEmpty(trailingStr))
					{
						if (leadingStr.Equals("-") || leadingStr.Equals("-1*") || leadingStr.Equals("-1.0*"))
						{
							simpleNegationFound = true;
						}
					}
				}
			}
			if (simpleNegationFound)
			{
				result = equation.Substring(equationOpenParenIndex + 1, (equationCloseParenIndex) - (equationOpenParenIndex + 1));
			}
			else
			{
				result = "-(" + equation + ")";
			}
			return result;
		}
    }
}
