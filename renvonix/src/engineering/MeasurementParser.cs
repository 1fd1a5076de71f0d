/*
 * Parses typed measurements, such as a number and unit followed by another number and unit, or a
 * mixed fraction like 1 3/4, into one number, and rewrites arithmetic expressions between model
 * and display units. parse drives a tokenizer and hands numbers to processNumber and words to
 * processWord, which together run a small state machine kept in previousToken. parsedLength tracks
 * how much of inputString has been consumed, and moveForward restarts the tokenizer on the unread
 * rest whenever a word token may have run on past the part just used. Each finished segment is
 * converted through the unit delimiters of the subclass's Factory and added into
 * summedOutputValue. OutputValue and InputStringValid describe the text most recently passed to
 * setInputString.
 */
using System;
using com.renvonix.utils;
using com.renvonix.executive.locale;
using System.IO;
using java = System;

namespace com.renvonix.engineering
{
	/// <summary>
	/// Summary description for MeasurementParser.
	/// </summary>
	
	public abstract class MeasurementParser
	 {
		/// <summary>
		/// Counts how many characters from parsedLength onward are digits, '.', '-' or '+',
		/// stopping at the first other one; for remaining text "12.5x" it returns 4. processNumber
		/// adds this count to parsedLength so the position follows the number the tokenizer has
		/// just read.
		/// </summary>
		virtual protected internal int InputNumberLength
		 {
			get
            {
                int inputLength = inputString.Length - parsedLength;
                for (int i = 0; i < inputLength; i ++)
                {
                    char ch = inputString[parsedLength + i];
                    if (!Char.IsDigit(ch) && ch != '.' && ch != '-' && ch != '+')
                    {
                        return i;
                    }//if
                }//for
                return inputLength;
            }
		}
        public abstract MeasurementFactory Factory
		{
			get;
			
		}
        virtual public DelimiterSet Delimiters
		{
			get
			{
				return Factory.Delimiters;
			}
			
		}
        virtual public double OutputValue
		{
			get
			{
				return summedOutputValue;
			}
			
		}
        virtual public bool InputStringValid
        {
            get
            {
                return inputStringValid;
            }

        }
        /// <summary>
        /// When true, a matched unit resets the state to NONE so a following number starts a new
        /// segment that is summed in; when false, a second number after a space ends in
        /// NUMBER_SPACE_NUMBER and the unit after it is rejected.
        /// </summary>
        static protected internal bool ALLOW_MULTI_SEGMENT_USER_INPUT = true;

		/// <summary>
		/// States stored in previousToken, named after the tokens seen so far in the current
		/// segment; ERROR, CONTINUE and NORMAL are only used as return codes. For "1 3/4" the state
		/// runs NUMBER, NUMBER_SPACE, NUMBER_SPACE_NUMBER, NUMBER_SPACE_NUMBER_SLASH, then
		/// FRACTIONAL_NUMBER.
		/// </summary>
		protected internal const int ERROR = - 1;
		protected internal const int NONE = 0;
		protected internal const int NUMBER = 1;
		protected internal const int SLASH = 2;
		protected internal const int FRACTIONAL_NUMBER = 3;
		protected internal const int NORMAL = 4;
		protected internal const int CONTINUE = 5;
		protected internal const int SPACE = 6;
		protected internal const int NUMBER_SPACE = 7;
		protected internal const int NUMBER_SPACE_NUMBER = 8;
		protected internal const int NUMBER_SLASH = 9;
		protected internal const int NUMBER_SPACE_NUMBER_SLASH = 10;
		
		/// <summary>
		/// Running total of completed segments, each already multiplied by its unit's conversion
		/// factor.
		/// </summary>
		protected internal double summedOutputValue;
		protected internal double denominator;
		protected internal double numerator;
		
		/// <summary>
		/// Value of the segment being read, before unit conversion, carrying the sign chosen by
		/// getValueAdjustedForSummation.
		/// </summary>
		protected internal double currentParsedNumericalValue;
		
		/// <summary>
		/// Index in inputString of the first character not yet consumed; moveForward restarts the
		/// tokenizer from here.
		/// </summary>
		protected internal int parsedLength;
		protected internal int previousToken;
		/// <summary>
		/// Set when the last segment ended in a unit, so parse does not add it a second time with
		/// the default unit.
		/// </summary>
		protected internal bool isUnitComplete;
		/// <summary>
		/// Guards the single re-parse tried after an IndexOutOfRangeException.
		/// </summary>
		protected internal bool isRetryingParse;
        protected internal bool inputStringValid = true;

		protected internal string inputString = "";
		
		protected MeasurementParser()
		{
		}
		
		public virtual string getInputString()
		{
			return inputString;
		}
		/// <summary>
		/// Normalizes the decimal separator, resets the state to NONE and parses with a default
		/// unit for a segment written without one: the delimiter set's own default when the format
		/// is null or has a null primary unit, otherwise the format's primary unit, with the empty
		/// string passed through as is. Angle delimiter sets are parsed with the format's unit
		/// without touching the set; for any other set its default is switched to the format's unit
		/// for the parse and set back once parse returns.
		/// </summary>
		public virtual void  setInputString(System.String inputString, MeasurementFormat defaultFormat)
		{
			this.inputString = getInternalizedInputString(inputString);
			
			previousToken = 0;
			
			System.String defaultUnitString = null;
			if (defaultFormat != null)
			{
				defaultUnitString = defaultFormat.PrimaryUnitString;
			}
			
			if (defaultUnitString == null)
			{
				parse(Delimiters.DefaultUnitString);
				
				return ;
			}
			else if (defaultUnitString.Equals(""))
			{
				parse(defaultUnitString);
				
				return ;
			}

			DelimiterSet delimiters = Delimiters;

			if (delimiters is AngleDelimiterSet)
			{
				parse(defaultUnitString);
				
				return ;
			}
			
			System.String originalDefaultUnitString = delimiters.DefaultUnitString;
			
			delimiters.resetDelimiters(defaultUnitString);
			
			parse(defaultUnitString);
			
			delimiters.resetDelimiters(originalDefaultUnitString);
		}
		
		/// <summary>
		/// Example: a value of 3 whose delimiter has a conversion factor of 12 gives 36; with no
		/// matching delimiter the factor is 1 and 3 is returned.
		/// </summary>
		protected internal virtual double calculateValue(double inputValue, System.String unitString)
		{
			// NOTE: any previous defaults (from decimal, angle, ...) are pushed
			// so far back you might as well just lookup the delimiter based on the passed string and get
			// the conversion factor.
			
			Delimiter delimiter = Delimiters.findDelimiter(unitString);
			
			double conversionFactor = (delimiter != null?delimiter.ConversionFactor:1);
			
			return (inputValue * conversionFactor);
		}
		
		/// <summary>
		/// Character codes 22 to 255, space and '/' included, become word characters and numbers
		/// are parsed, so a space or slash reaches processWord as the start of a word token;
		/// characters below 22 become ordinary tokens, which parse rejects.
		/// </summary>
		protected internal virtual void  initializeTokenizer(SupportClass.StreamTokenizerSupport tokenizer)
		{
			tokenizer.ResetSyntax();
			
			tokenizer.WordChars(22, 255);
			tokenizer.LowerCaseMode(false);
			tokenizer.ParseNumbers();
		}
		
		/// <summary>
		/// Replaces the tokenizer held in the one-element array with a new one over the text from
		/// parsedLength on; the array lets processWord swap the tokenizer that the loop in parse
		/// goes on reading. A word such as "/4" or " 3", which may run on into the following
		/// number, is cut this way after its first character.
		/// </summary>
		protected internal virtual void  moveForward(SupportClass.StreamTokenizerSupport[] tokenizer)
		{
			System.String newString = inputString.Substring(parsedLength);
			
			tokenizer[0] = new SupportClass.StreamTokenizerSupport(new System.IO.StringReader(newString));
			
			initializeTokenizer(tokenizer[0]);
		}

        // A part added to a negative sum is made negative too, so "-1 3/4" stays negative.
        private double getValueAdjustedForSummation(double targetValue, double targetSummedValue)
        {
            if (targetSummedValue == 0) { return targetValue; }
            if (targetValue < 0) { return targetValue; }
            if (targetSummedValue < 0) { return -Math.Abs(targetValue); }

            return targetValue;
        }
		
		/// <summary>
		/// Clears the totals and the validity flag, trims the text, and returns valid with a value
		/// of 0 when nothing is left. previousToken is reset by setInputString, not here. The loop
		/// ends at the end of the text, at an ERROR return, or at a token that is neither number
		/// nor word.
		/// </summary>
		protected internal virtual void parse(string defaultUnitString)
		{
			parsedLength = 0;
			currentParsedNumericalValue = 0;
			summedOutputValue = 0;
            inputStringValid = true;
			
			inputString = inputString.Trim();
			if(inputString.Length==0) return;

			SupportClass.StreamTokenizerSupport[] tokenizer = new SupportClass.StreamTokenizerSupport[1];
			tokenizer[0] = new SupportClass.StreamTokenizerSupport(new System.IO.StringReader(inputString));
			
			initializeTokenizer(tokenizer[0]);
			
			try
			{
				int type = tokenizer[0].NextToken();
				// Text that starts with a word, such as a bare unit, is invalid.
				if(type != SupportClass.StreamTokenizerSupport.TT_NUMBER)
				{
					inputStringValid = false;
					return;
				}

				while (type != SupportClass.StreamTokenizerSupport.TT_EOF)
				{
					if (type == SupportClass.StreamTokenizerSupport.TT_NUMBER)
					{
						if(processNumber(tokenizer)==ERROR)
						{
							return;
						}
						else
						{
							type = tokenizer[0].NextToken();
						}
					}
					else if (type == SupportClass.StreamTokenizerSupport.TT_WORD)
					{
						if(processWord(tokenizer)==ERROR)
						{
							return;
						}
						else
						{
							type = tokenizer[0].NextToken();
						}
					}
					else
					{
						// An ordinary character outside the word range ends the parse as invalid.
						inputStringValid = false;
						return;
					}
				}

				// A fraction or mixed number still waiting for its next part, as in "1 3" or "3/",
				// makes the whole input invalid.
				int tempPreviousToken =	previousToken;
				
				if ((tempPreviousToken == NUMBER_SPACE_NUMBER) || (tempPreviousToken == NUMBER_SLASH) || (tempPreviousToken == NUMBER_SPACE_NUMBER_SLASH))
				{
					inputStringValid = false;
					return;
				}
				
				// A last segment without a unit is converted with the default unit; with a default
				// factor of 1, "1 3/4" gives 1.75.
				if (!isUnitComplete)
				{
	                summedOutputValue += calculateValue(currentParsedNumericalValue, defaultUnitString);
				}
			}
			catch (IndexOutOfRangeException e) // found an invalid character but no delimeter - " blah" should fail
			{
				if (!isRetryingParse) // avoid infinite retry loop
				{
					// The regex finds a number followed by a run of characters outside Basic Latin
					// and Latin-1 Supplement, and a space is inserted before each such run so the
					// unit is read as a word after a space. parse then runs once more with
					// isRetryingParse set; text with no such run is invalid.
					System.Text.RegularExpressions.MatchCollection matches = System.Text.RegularExpressions.Regex.Matches(inputString, @"\b\d+(\.|\/)?\d*(?<units>[^\p{IsBasicLatin}\p{IsLatin-1Supplement}]+)\S*");
					if (matches != null &&
						matches.Count > 0)
					{
						int groupsExamined = 0;
						for (System.Text.RegularExpressions.Match match = matches[0]; match != null && match.Success; match = match.NextMatch())
						{
							System.Text.RegularExpressions.Group group = match.Groups["units"];
							// Match indexes refer to the unpadded string, so each is shifted by
							// the spaces already inserted: runs found at 1 and 5 get their spaces
							// at 1 and 6.
							inputString = inputString.Insert(group.Index + groupsExamined /*current input length*/, " ");
							++groupsExamined;
						}

						isRetryingParse = true;

						parse(defaultUnitString);

						isRetryingParse = false;
					}
					else
					{
						inputStringValid = false;
					}
				}
				else // an attempt to refine the conversion failed - throw the problem out
				{
					// A failure inside the retry marks the input invalid and clears the flag for
					// the next call.
					inputStringValid = false;
					isRetryingParse = false;
				}//if
			}
            catch(IOException e)
            {
                // ioexception no attempt to parse string
            }
		}
		
		/// <summary>
		/// Advances parsedLength over the number and moves the state on from previousToken: after
		/// NONE or SPACE the number starts a segment, after NUMBER_SPACE it is held as the
		/// numerator of a mixed fraction, after a slash it is a denominator. Any other state sets
		/// the input invalid and returns ERROR; every other return is the new state.
		/// </summary>
		protected internal virtual int processNumber(SupportClass.StreamTokenizerSupport[] tokenizer)
		{
			isUnitComplete = false;
			
			parsedLength += InputNumberLength;
			
			switch (previousToken)
			{
				
				case (NONE):
				case (SPACE): 
					currentParsedNumericalValue = (double) tokenizer[0].nval;

					currentParsedNumericalValue = getValueAdjustedForSummation(currentParsedNumericalValue, summedOutputValue);

					return (previousToken = NUMBER);
				case (NUMBER_SPACE): 
					numerator = tokenizer[0].nval;
					return (previousToken = NUMBER_SPACE_NUMBER);
				// For "3/4" the held 3 becomes the numerator and the segment value becomes 0.75.
				case (NUMBER_SLASH): 
					
					denominator = tokenizer[0].nval;
					numerator = currentParsedNumericalValue;
					
					currentParsedNumericalValue = (numerator / denominator);

                    currentParsedNumericalValue = getValueAdjustedForSummation(currentParsedNumericalValue, summedOutputValue);
					
					return (previousToken = FRACTIONAL_NUMBER);
				// For "1 3/4" the part 3/4 takes the sign of the whole part and is added, giving
				// 1.75; "-1 3/4" gives -1.75.
				case (NUMBER_SPACE_NUMBER_SLASH): 
					denominator = tokenizer[0].nval;
					double additionalNumber = (numerator / denominator);

					additionalNumber = getValueAdjustedForSummation(additionalNumber, currentParsedNumericalValue);

					currentParsedNumericalValue += additionalNumber;
					
					return (previousToken = FRACTIONAL_NUMBER);
				default: 
					inputStringValid = false;
					return ( - 1);
				
			}
		}
		
		/// <summary>
		/// A word starts with a slash, a space, or a unit. A slash or space consumes one character
		/// and restarts the tokenizer so the rest is read afresh; a unit is matched against the
		/// delimiters and closes the segment.
		/// </summary>
		protected internal virtual int processWord(SupportClass.StreamTokenizerSupport[] tokenizer)
		{
			bool wordMatched = false;
			
			if (tokenizer[0].sval.StartsWith("/"))
			{
				parsedLength++;
				
				moveForward(tokenizer);

				int tempPreviousToken =	previousToken;

				switch (tempPreviousToken)
				{
					
					// A slash is accepted only after a whole number or after the second number of
					// a mixed fraction.
					case (NUMBER): 
						previousToken = NUMBER_SLASH;
						break;
					
					case (NUMBER_SPACE_NUMBER): 
						previousToken = NUMBER_SPACE_NUMBER_SLASH;
						break;
					
					default: 
						inputStringValid = false;
						return ( - 1);
					
				}

				return (CONTINUE);
			}
			else if (tokenizer[0].sval.StartsWith(" "))
			{
				parsedLength++;
				
				moveForward(tokenizer);
				
				int tempPreviousToken =	previousToken;

				switch (tempPreviousToken)
				{
					
					// Leading or repeated spaces stay in SPACE; a space after a number or fraction
					// becomes NUMBER_SPACE, which allows both a mixed fraction and a space before
					// a unit.
					case (NONE): 
					case (SPACE): 
						return (previousToken = SPACE);
					
					case (NUMBER): 
					case (FRACTIONAL_NUMBER): 
					case (NUMBER_SPACE): 
						return (previousToken = NUMBER_SPACE);
					
					default: 
						inputStringValid = false;
						return ( - 1);
					
				}
			}
			else
			{
				
				// Takes the longest unit string the word starts with: with units "a" and "ab", the
				// word "abc" selects "ab". Only a non-empty unit string counts as a match.
				int unitStringSize = 0;
				Delimiter foundDelimiter = Delimiters.findDelimiter("");
				
				for (com.objectspace.jgl.ForwardIterator iter = Delimiters.Delimiters.start(); !iter.atEnd(); )
				{
					Delimiter possibleDelimiter = (Delimiter) ((com.objectspace.jgl.Enumeration)iter).nextElement();
					
					System.String unitString = possibleDelimiter.UnitString;
					
					if (tokenizer[0].sval.StartsWith(unitString) && (unitString.Length > unitStringSize))
					{
						// Got a longer match - override previous
						unitStringSize = unitString.Length;
						foundDelimiter = possibleDelimiter;
					}
				}
				
				if (unitStringSize > 0)
				{
					// A unit is accepted only after a number, a finished fraction, or a number and
					// a space. Its value is converted and added, the segment value cleared, and
					// the tokenizer restarted just past the unit text so anything after it is read
					// separately.
					if ((previousToken == NUMBER) || (previousToken == FRACTIONAL_NUMBER) || (previousToken == NUMBER_SPACE))
					{
						summedOutputValue += calculateValue(currentParsedNumericalValue, foundDelimiter.UnitString);

						currentParsedNumericalValue = 0;
						
						parsedLength += foundDelimiter.UnitString.Length;
						
						moveForward(tokenizer);
						
						if (ALLOW_MULTI_SEGMENT_USER_INPUT)
						{
							previousToken = NONE;
						}
						
						wordMatched = true;
						isUnitComplete = true;
					}
					else
					{
						inputStringValid = false;
						return ( - 1);
					}
				}
				
				// A word that matches no unit string makes the input invalid.
				if (!wordMatched)
				{
					inputStringValid = false;
					return ( - 1);
				}
				
				wordMatched = false;
				return (NORMAL);
			}
		}
		
		/// <summary>
		/// Divides by the format's physical-to-display conversion factor.
		/// </summary>
		public static System.String convertToModelUnits(System.String inputString, MeasurementParser parser, MeasurementFormat format)
		{
			double physicalToDisplayUnitConversionFactor = format.PhysicalToDisplayUnitConversionFactor;
			return convertToModelUnits(inputString, parser, format, physicalToDisplayUnitConversionFactor);
		}
		
		/// <summary>
		/// Splits the text on '+', '-' and '=' with the delimiters kept, so a minus sign stays as
		/// text and the number after it is converted without its sign. Each operand the parser
		/// accepts becomes its value divided by conversionFactor, an operand the parser rejects is
		/// tried with CalculatorUV, and anything else is copied as typed. With a factor of 2 and a
		/// default unit factor of 1, "10+4" becomes "5+2". Text with parentheses returns null.
		/// </summary>
		public static System.String convertToModelUnits(System.String inputString, MeasurementParser parser, MeasurementFormat format, double conversionFactor)
		{
			if ((inputString.IndexOf("(") != - 1) || (inputString.IndexOf(")") != - 1))
				// brackets cause problems
				return null;

            System.String delimiters = "+-=";

			SupportClass.Tokenizer tokenizer = new SupportClass.Tokenizer(inputString, delimiters, true);
			
			System.String token = null;
			System.String lasttoken = null;
			System.String previousToken = null;
			
			System.String output = System.String.Empty;
			double value = 0;
			while (tokenizer.HasMoreTokens())
			{
                previousToken = lasttoken;
                lasttoken = tokenizer.NextToken();

                bool isDelimiter = delimiters.IndexOf(lasttoken) != -1;

                // token holds the operand before the last delimiter; when it looks like a mantissa
                // ending in 'e' or 'E', the current operand is the exponent split off at the sign
                // and is copied unchanged, so the 3 of "2.5e-3" is not converted.
                if (!isDelimiter && !isPartOfScientificNotation(token))
                {
                    parser.setInputString(lasttoken, format);
                    
                    if (!parser.InputStringValid)
                    {
                        // The operand is evaluated as an expression, and a result is divided by
                        // the factor like a parsed value.
                        double? expressionValue = CalculatorUV.Singleton.evaluateExpression(lasttoken);

                        if (!expressionValue.HasValue)
                        {
                            output += lasttoken;
                        }
                        else
                        {
                            value = expressionValue.Value;

                            value /= conversionFactor;

                            System.String outputString = value.ToString();

                            output += outputString;

                            outputString = null;
                        }
                    }
                    else
                    {
                        value = parser.OutputValue;
                        value /= conversionFactor;
                        System.String outputString = value.ToString();
                        output += outputString;

                        outputString = null;
                    }
                }
                else
                {
                    // Delimiters are copied, and the operand before them is remembered for the
                    // scientific-notation check on the next operand.
                    token = previousToken;
                    output += lasttoken;
                }

			}
			return output;
		}
		
		public static System.String convertToDisplayUnits(System.String inputString, MeasurementFormat format)
		{
			double physicalToDisplayUnitConversionFactor = format.PhysicalToDisplayUnitConversionFactor;
			return convertToDisplayUnits(inputString, format, physicalToDisplayUnitConversionFactor);
		}
		
		/// <summary>
		/// Each operand that parses as a double is multiplied by conversionFactor, rounded and cut
		/// to the format's trailing precision and followed by the primary unit string; other text
		/// and the '+', '-', '=' delimiters are copied as they are. Text with parentheses returns
		/// null.
		/// </summary>
		public static System.String convertToDisplayUnits(System.String inputString, MeasurementFormat format, double conversionFactor)
		{
			if ((inputString.IndexOf("(") != - 1) || (inputString.IndexOf(")") != - 1))
				// brackets cause problems
				return null;

			System.String primaryUnit = format.PrimaryUnitString;
			if (primaryUnit == null)
				primaryUnit = "";
			
			int trailingPrecision = format.TrailingPrecision;
			
			int trailingZeroStatus = format.TrailingZerosStatus;
			
			System.String delimiters = "+-=";

			System.String displayString = System.String.Empty;
			SupportClass.Tokenizer tokenizer = new SupportClass.Tokenizer(inputString, delimiters, true);
			
			System.String token = null;
			System.String outputString = System.String.Empty;
			double value = 0;
			while (tokenizer.HasMoreTokens())
			{
                
                // If not a delimiter, found a number		
                token = tokenizer.NextToken();
                
                if (delimiters.IndexOf(token) == -1)
                {
                    // isADouble is used because IsNumber cannot be trusted with .123
                    if (isADouble(token) == false)
                    {
                        displayString += token;
                    }
                    else
                    {
                        try
                        {
                            value = getDoubleValue(token);
                        }
                        catch (System.Exception e)
                        {
                            // A token that does not parse counts as 0.
                            value = 0;
                        }
                        
                        // Example with precision 2: 1.23456 scales to 123.456, rounds to 123 and
                        // divides back to 1.23; Math.Round rounds halves to the even neighbour.
                        value *= conversionFactor;
                        
                        
                        // Converting to a string would spoil the formatting, so the value is rounded and put out raw
                        value = ((long) System.Math.Round(value * System.Math.Pow(10, trailingPrecision))) / System.Math.Pow(10, trailingPrecision);
                        
                        // Swapping the Localizer's decimal separator for '.' lets the search for
                        // '.' below find the decimal point.
                        System.String destString = getInternalizedInputString(value.ToString());
                        int decimalIndex = destString.IndexOf(".");

                        // there's going to be a string we're going to display, but it may have trailing zeros
                        //
                        // trailing values of zero will not be shown past the precision value applying to the units
                        // so precision 2, in inches, a value of .125 will display as ".12"
                        // but formatting it as centimeters with precision 3 will show as .317 (.125 * 2.54)
                        //
                        // but converting the .125 to a string provides a string ".125"
                        // and inherently shows the .317cm as .3175
                        // so slice it up
                        // ugly as hell but SCT01600711 needs to be fixed ASAP and this looks acceptable (avoid changing formatDouble() as well as parser).

                        if (decimalIndex == -1)
                        {
                            outputString = destString;
                        }
                        else
                        {
                            int destStream = destString.Length;

                            // Keeps the point and at most trailingPrecision digits after it: for
                            // "1.2300001" with precision 2 the point is at 1, the cut ends at 4,
                            // and "1.23" remains.
                            int magicIndex = (decimalIndex + trailingPrecision) + 1;
                            System.String firstHalf = destString.Substring(0, decimalIndex);
                            System.String secondHalf = destString.Substring(decimalIndex, ((magicIndex < destStream) ? magicIndex : destStream) - decimalIndex);

                            outputString = firstHalf + secondHalf;
                        }
                        
                        outputString += primaryUnit;
                        
                        displayString += outputString;
                        
                        outputString = null;
                    }
                }
                else
                {
                    displayString += token;
                }//if
			}
			return displayString;
		}

        /// <summary>
        /// Replaces every occurrence of the first character of the Localizer's decimal separator
        /// with '.', so under a comma separator "1,5" becomes "1.5"; null is returned as is.
        /// </summary>
        protected internal static System.String getInternalizedInputString(System.String inputString)
		{
			if (inputString == null)
				return inputString;

            System.String decimalCharacter = Localizer.Locale.NumberFormat.NumberDecimalSeparator;

            if(decimalCharacter != null && decimalCharacter.Length > 0)
            {
                return inputString.Replace(decimalCharacter[0], '.');
            }
			else
				return inputString;
		}

        /// <summary>
        /// prevent tokenization from destroying scientific notation from Interpreter
        /// based on parse operation occurring at sub-token level.
        /// </summary>
        /// <param name="inputString">initial portion of e (beginning of token from inputString)</param>
		protected internal static bool isPartOfScientificNotation(System.String inputString)
		{
			if (inputString == null)
				return false;

			if (inputString.EndsWith("e") || inputString.EndsWith("E"))
			{
				// given an inputString like "-134.34E5", "-134.34e12346", "123462e", and "1e"
				// enter here when inputString = "134.34E"  would cover the first two cases.

                if (inputString.Length > 1)
                {
                    System.String prefix = inputString.Substring(0, inputString.Length - 2);

                    // return true if except for the possibility of the initial -, all other characters
                    // are numeric (can only see negatives as an issue with the first parse, any extremely negative
                    // values have already have had their sign with space filled in.
                    if (new SupportClass.Tokenizer(prefix, "1234567890.", true).Count == prefix.Length)
                    {
                        return true;
                    }
                }
			}

			return false;
		}
		
		/// <summary>
		/// Any failure of double.Parse, and null, surface as a FormatException.
		/// </summary>
		protected internal static double getDoubleValue(System.String inputString)
		{
			if (inputString == null)
				throw new System.FormatException("Null String");
			
			double? tempDouble = null;

            try
            {
				tempDouble = double.Parse(inputString);
            }
			catch (System.Exception e)
			{
			}
			
			if (!tempDouble.HasValue)
				throw new System.FormatException("Invalid Number");
			
			return tempDouble.Value;
		}
		
		/// <summary>
		/// True when Double.Parse, using the current culture, accepts the text.
		/// </summary>
		protected internal static bool isADouble(System.String inputString)
		{
			try
			{
			    Double.Parse(inputString);
			}
			catch (System.Exception e)
			{
				return false;
			}
			
			return true;
		}
	}
}
