using System;
using Int32 = System.Int32;
using com.renvonix.parametrics;
using com.objectspace.jgl;
using com.renvonix.utils;
using IParameter = com.renvonix.parametrics.IParameter;

namespace com.renvonix.engineering
{
    /// <summary>   A measurement. </summary>
    ///
    /// <remarks>   C10 6/21/2023. </remarks>

    [Serializable]
    public class Measurement
	{
        internal Measurement()
        {}

        /// <summary>
        /// -1 means that no measurement ID has been assigned.
        /// </summary>
        private int measurementID = -1;

        /// <summary>   Instantiates a measurement. </summary>
        ///
        /// <param name="value">            The value. </param>
        /// <param name="format">           Describes the format to use. </param>
        /// <param name="measurementID">    Identifier for the measurement. </param>
        ///
        /// <seealso cref="Measurement.Measurement(double, MeasurementFormat, Tolerance)"/>
        public Measurement(double value, MeasurementFormat format, int measurementID = -1)
            :this( value, format, (Tolerance) null )
        {
            this.measurementID = measurementID;
        }

        /// <summary>   Instantiates a measurement. </summary>
        ///
        /// <remarks>   C10 6/21/2023. </remarks>
        ///
        /// <param name="value">        The value. </param>
        /// <param name="format">       Describes the format to use. </param>
        /// <param name="tolerance">    The tolerance. </param>
        public Measurement(double value, MeasurementFormat format, Tolerance tolerance)
        {
            doubleValue = value;
            this.format = format;
            this.tolerance = tolerance;
        }

        /// <summary>   Instantiates a measurement. </summary>
        ///
        /// <remarks>   C10 6/21/2023. </remarks>
        ///
        /// <param name="parameter">    The parameter. </param>
        /// <param name="format">       Describes the format to use. </param>
        public Measurement(IParameter parameter, MeasurementFormat format)
        {
            this.parameter = parameter;
            this.format = format;

            // Built lazily from the parameter by getDisplayableEquation.
            displayableEquation = null;
        }

        /// <summary>   Gets the edit string (as entered by user) with out units. </summary>
        ///
        /// <remarks>   C10 6/21/2023. </remarks>
        ///
        /// <value> The edit string with out units. </value>
        public virtual String EditStringWithOutUnits
		{
			get
			{
				// The cached lineString is reused only when it was built without units.
				buildLineStringWithoutUnits();

				String editString = lineString;
				String prefixString = format.PrefixString;
				int prefixLength = prefixString.Length;
				String tmpEditString;
				// Only the format prefix is removed, and only when the cached string starts with
				// it.
				if ( editString.StartsWith( prefixString ) )
				{
					tmpEditString = editString.Substring( prefixLength );
                } else
                {
                    tmpEditString = editString;
                }
				return tmpEditString;
			}
		}
        /// <summary>
        /// Gets conversion factor as a nullable double.    
        /// We are using the first to calculate the overall conversion factor 
        /// for measurement value based on the conversion factor and offset factor value 
        /// for a segment. There could be many parts or segments used to represent a value, 
        /// But any value that is first in sequence is used for this calculation.
        /// </summary>
        ///
        /// <remarks>   C10 6/21/2023. </remarks>
        ///
        /// <value> The model to mm conversion factor. </value>
        public Nullable<double> ModelToMMConversionFactor
		{
			get
			{
				// Empty when there is no format or no segment formats. Otherwise the first
				// segment's factor is used.
				Nullable<double> conversionFactor = new Nullable<double>();
				if ( format != null )
				{
					Sequence formats = format.SegmentFormats; // measurements should be one segment only, ex: volume 1/2 quart.
					if ( !formats.isEmpty() )
					{
						MeasurementSegmentFormat nextFormat = (MeasurementSegmentFormat)formats.front();
						conversionFactor = nextFormat.ConversionFactor;
					}
				}
				return conversionFactor;
			}
		}
        /// <summary>   Gets or sets the format. </summary>
        ///
        /// <remarks>   C10 6/21/2023. </remarks>
        ///
        /// <value> The format. </value>
		public virtual MeasurementFormat Format
		{
			get
			{
				return format;
			}

			set
			{
				format = value;
				// Every setter that changes format, tolerance, value or parameter clears the
				// cached strings, so the next call formats them again.
				lineString = null;
				displayableEquation = null;
			}
		}
        /// <summary>   Gets a value indicating whether this object is dimension format overridden. </summary>
        ///
        /// <remarks>   C10 6/21/2023. </remarks>
        ///
        /// <value> True if this object is dimension format overridden, false if not. </value>
        public virtual bool DimensionFormatOverridden
        {
            get
            {
                return isDimensionFormatOverriddenInternal;
            }
        }
        /// <summary>   Sets a value indicating whether this object is dimension format overridden. </summary>
        ///
        /// <value> True if this object is dimension format overridden, false if not. </value>
        public virtual bool DimensionFormatOverriden
        {
            set
            {
                isDimensionFormatOverriddenInternal = value;
            }
        }
        /// <summary>   Gets a value indicating whether this object is dimension value overridden. </summary>
        ///
        /// <remarks>   C10 6/21/2023. </remarks>
        ///
        /// <value> True if this object is dimension value overridden, false if not. </value>
        public virtual bool IsDimValueOverridden
		{
			get
			{
				return isDimensionValueOverriden;
			}

			set
			{
				isDimensionValueOverriden = value;
			}
		}
        /// <summary>   Gets or sets the identifier for the measurement. </summary>
        ///
        /// <remarks>   C10 6/21/2023. </remarks>
        ///
        /// <value> The identifier of the measurement. </value>
        public int MeasurementID
        {
            get
            {
                return measurementID;
            }

            set
            {
                measurementID = value;
            }
        }
        /// <summary>   Gets or sets the override string. </summary>
        ///
        /// <remarks>   C10 6/21/2023. </remarks>
        ///
        /// <value> The override string. </value>
        public virtual String OverrideString
		{
			get
			{
				return overrideString;
			}

			set
			{
				overrideString = value;
			}
		}
        /// <summary>   Gets or sets the parameter. </summary>
        ///
        /// <remarks>   C10 6/21/2023. </remarks>
        ///
        /// <value> The parameter. </value>
        public virtual IParameter Parameter
		{
			get
			{
				return parameter;
			}

			set
			{
				parameter = value;
				// Cleared because a parameter now supplies the value, and buildLineString reads it
				// again.
				doubleValue = 0f;
				lineString = null;
				displayableEquation = null;
			}
		}
        /// <summary>   Gets or sets the tolerance. </summary>
        ///
        /// <remarks>   C10 6/21/2023. </remarks>
        ///
        /// <value> The tolerance. </value>
        public virtual Tolerance Tolerance
		{
			get
			{
				return tolerance;
			}

			set
			{
				tolerance = value;
				lineString = null;
				displayableEquation = null;
			}
		}
        /// <summary>   Gets or sets the value. </summary>
        ///
        /// <remarks>   C10 6/21/2023. </remarks>
        ///
        /// <value> The value. </value>
        public virtual double Value
		{
			get
			{
				return doubleValue;
			}

			set
			{
				doubleValue = value;
				// Setting a plain value cuts the link to the parameter, so later formatting cannot
				// replace this value.
				parameter = null;
				lineString = null;
				displayableEquation = null;
			}
		}
        /// <summary>
        /// Makes a deep copy of this object (in the sense of a "clone"
        /// that does not need to be immutable).
        /// </summary>
        ///
        /// <remarks>   C10 6/21/2023. </remarks>
        ///
        /// <returns>   A copy of this object. </returns>
        public virtual Measurement copy()
        {
            // The copy takes the format, tolerance and measurement ID, but not the parameter or
            // any override string or flags.
            return new Measurement(doubleValue, format.copy(), -1) { Tolerance = tolerance, MeasurementID = measurementID };
        }
        /// <summary>   Gets the display string. </summary>
        ///
        /// <remarks>   C10 6/21/2023. </remarks>
        ///
        /// <param name="showUnits">                    True to show the units. </param>
        /// <param name="overrideDecimalSeparator">     True to override decimal separator. </param>
        /// <param name="overridenDecimalCharacter">    The overriden decimal character. </param>
        ///
        /// <returns>   The display string. </returns>
        public String getDisplayString(bool showUnits, bool overrideDecimalSeparator = false, String overridenDecimalCharacter = null)
        {
            // The override string is shown only when it is set and the value-overridden flag is
            // on.
            if ( overrideString != null && IsDimValueOverridden )
			{
				// IGNORE ALL SETTINGS, FORMATTING, tolerance,...
				return overrideString;
			}

			return getLineString( showUnits, false, overrideDecimalSeparator, overridenDecimalCharacter );
        }
        /// <summary>   Gets the displayable equation. </summary>
        ///
        /// <remarks>   C10 6/21/2023. </remarks>
        ///
        /// <param name="inputParameter">   The input parameter. </param>
        ///
        /// <returns>   The displayable equation. </returns>
        public virtual String getDisplayableEquation(IParameter inputParameter)
		{
			if ( displayableEquation != null )
			{
				return displayableEquation;
			}

			buildDisplayableEquation( false, inputParameter );
			return displayableEquation;

		}
        /// <summary>   Gets the edit string (as entered by user). </summary>
        ///
        /// <remarks>   C10 6/21/2023. </remarks>
        ///
        /// <returns>   The edit string. </returns>
        public virtual String getEditString()
        {
            return getEditString( true );
        }
        /// <summary>   Gets the edit string (as entered by user). </summary>
        ///
        /// <remarks>   C10 6/21/2023. </remarks>
        ///
        /// <param name="showUnits">    True to show the units. </param>
        ///
        /// <returns>   The edit string. </returns>
        public virtual String getEditString( bool showUnits )
		{
			buildLineString( showUnits );

			String editString = lineString;
			String prefixString = format.PrefixString;
			int prefixLength = prefixString.Length;
			if ( editString.StartsWith( prefixString ) )
			{
				return editString.Substring( prefixLength );
			}
			return editString;
        }
        /// <summary>   Gets the line string. </summary>
        ///
        /// <remarks>   C10 6/21/2023. </remarks>
        ///
        /// <returns>   The line string. </returns>
        public virtual String getLineString()
        {
            return getLineString( false, false, false, (String) null );
        }
        /// <summary>   Gets the line string. </summary>
        ///
        /// <remarks>   C10 6/21/2023. </remarks>
        ///
        /// <param name="showUnits">    True to show the units. </param>
        ///
        /// <returns>   The line string. </returns>
        public virtual String getLineString( bool showUnits )
        {
            return getLineString( showUnits, false, false, (String) null );
        }
        /// <summary>   Gets the line string. </summary>
        ///
        /// <remarks>   C10 6/21/2023. </remarks>
        ///
        /// <param name="showUnits">    True to show the units. </param>
        /// <param name="hasTolerance"> True to have tolerance. </param>
        ///
        /// <returns>   The line string. </returns>
        public virtual String getLineString( bool showUnits, bool hasTolerance )
        {
            return getLineString( showUnits, hasTolerance, false, (String) null );
        }
        /// <summary>   Gets the line string. </summary>
        ///
        /// <remarks>   C10 6/21/2023. </remarks>
        ///
        /// <param name="showUnits">                    True to show the units. </param>
        /// <param name="hasTolerance">                 True to has tolerance. </param>
        /// <param name="overrideDecimalSeparator">     True to override decimal separator. </param>
        /// <param name="overridenDecimalString">       The overriden decimal string. </param>
        ///
        /// <returns>   The line string. </returns>
        public virtual String getLineString( bool showUnits, bool hasTolerance, bool overrideDecimalSeparator, String overridenDecimalString )
		{
			// The cached string is returned only when it was built with these same options.
			buildLineString( showUnits, hasTolerance, overrideDecimalSeparator, overridenDecimalString );
			return lineString;
		}

        /// <summary>   Gets the measurement string. </summary>
        ///
        /// <remarks>   C10 6/21/2023. </remarks>
        ///
        /// <param name="showUnits">    True to show the units. </param>
        ///
        /// <returns>   The measurement string. </returns>
        public virtual String getMeasurementString( bool showUnits )
		{
			buildLineString( showUnits, false );
			return lineString;
		}
        /// <summary>   Resets the line string. </summary>
        ///
        /// <remarks>   C10 6/21/2023. </remarks>
        public virtual void resetLineString()
		{
			lineString = null;
		}

        /// <summary>   Builds a displayable equation. </summary>
        ///
        /// <remarks>   C10 6/21/2023. </remarks>
        ///
        /// <param name="supressUnits">     True to supress units. </param>
        /// <param name="inputParameter">   The input parameter. </param>
        private void buildDisplayableEquation( bool supressUnits, IParameter inputParameter )
		{
			// Nothing changes without an equation. If reading the user expression throws, no
			// equation is shown.
			if ( inputParameter != null && inputParameter.Equation != null )
			{
				if ( format != null )
				{
					try
					{
						displayableEquation = inputParameter.UserExpression;
                    }
					catch ( Exception )
					{
						// no saved equation
						displayableEquation = null;
						return;
					}
				}
			}
		}
        /// <summary>   Builds a line string. </summary>
        ///
        /// <remarks>   C10 6/21/2023. </remarks>
        ///
        /// <param name="showUnits">    True to show the units. </param>
        private void buildLineString( bool showUnits )
        {
            buildLineString( showUnits, false, false, (String) null );
        }
        /// <summary>   Builds a line string. </summary>
        ///
        /// <remarks>   C10 6/21/2023. </remarks>
        ///
        /// <param name="showUnits">    True to show the units. </param>
        /// <param name="hasTolerance"> True to has tolerance. </param>
        private void buildLineString( bool showUnits, bool hasTolerance )
        {
            buildLineString( showUnits, hasTolerance, false, (String) null );
        }
        /// <summary>   Builds a line string. </summary>
        ///
        /// <remarks>   C10 6/21/2023. </remarks>
        ///
        /// <param name="showUnits">                    True to show the units. </param>
        /// <param name="hasTolerance">                 True to has tolerance. </param>
        /// <param name="overrideDecimalSeparator">     True to override decimal separator. </param>
        /// <param name="overridenDecimalSeparator">    The overriden decimal separator. </param>
        private void buildLineString( bool showUnits, bool hasTolerance, bool overrideDecimalSeparator, String overridenDecimalSeparator )
		{
			// A string cached with the same options is kept.
			String options = showUnits + "," + hasTolerance + "," + overrideDecimalSeparator + "," + overridenDecimalSeparator;
			if ( lineString != null && options.Equals( lineStringOptions ) )
			{
				return;
			}

			// A parameter's value replaces the stored value every time the string is rebuilt.
			if ( parameter != null )
			{
				doubleValue = parameter.DoubleValue;
			}

			String primaryUnits = format.PrimaryUnitString;
			String secondaryUnits = format.SecondaryUnitString;

			// Units are always shown for feet with inches (' and "), and for angles, even when
			// showUnits is false.
			bool primaryEqualsFTandSecondaryINCH = primaryUnits == null || secondaryUnits == null ? false : format.PrimaryUnitString.Equals( "'" ) && format.SecondaryUnitString.Equals( "\"" );
			int units = isEnglishMode( format.Units ) ? 1 : 0;
			lineString = FormattedStringBuilder.getFormattedString( format, units, !primaryEqualsFTandSecondaryINCH && !format.AngularUnits && !showUnits, hasTolerance, doubleValue, overrideDecimalSeparator, overridenDecimalSeparator );
			lineStringOptions = options;
        }
        /// <summary>   Builds a line string without units. </summary>
        ///
        /// <remarks>   C10 6/21/2023. </remarks>
        private void buildLineStringWithoutUnits()
		{
			if ( lineString != null && WITHOUT_UNITS_OPTIONS.Equals( lineStringOptions ) )
			{
				return;
			}

			if ( parameter != null )
			{
				doubleValue = parameter.DoubleValue;
			}

			// Creates a default format when none is set, so the unit-free string can still be
			// built.
			if ( format == null )
			{
				format = new MeasurementFormat();
			}

			int units = isEnglishMode( format.Units ) ? 1 : 0;
			lineString = FormattedStringBuilder.getFormattedString( format, units, true, true, doubleValue, false, (String)null );
			lineStringOptions = WITHOUT_UNITS_OPTIONS;
        }

        /// <summary>   Query if 'distanceUnit' is english mode. </summary>
        ///
        /// <remarks>   C10 6/21/2023. </remarks>
        ///
        /// <param name="distanceUnit">  DistanceUnit. </param>
        ///
        /// <returns>   True if english mode, false if not. </returns>
        private bool isEnglishMode( int distanceUnit )
        {
            // Codes listed as 1 return true. Any code not listed returns false.
            switch ( distanceUnit )
            {
                case 0:
                case 1:
                case 2:
                    {
                        return false;
                    }
                case 3:
                case 4:
                case 5:
                case 203:
                case 204:
                case 205:
                case 206:
                case 207:
                case 208:
                case 215:
                case 216:
                case 217:
                    {
                        return true;
                    }
                case 200:
                case 201:
                case 202:
                case 209:
                case 210:
                case 211:
                case 212:
                case 213:
                case 214:
                    {
                        return false;
                    }
                default:
                    return false;
            }
        }

        /// <summary>   Debug dump. </summary>
        ///
        /// <remarks>   C10 6/21/2023. </remarks>
        ///
        /// <param name="prefixString"> The prefix string. </param>
        public virtual void debugDump( String prefixString )
		{
			if ( prefixString == null )
			{
				prefixString = "";
			}

			Console.WriteLine( prefixString + ApplicationContext.getShortClassNameAndHash( this ) );
			prefixString = prefixString + "   ";

			Console.WriteLine( prefixString + "isDimensionFormatOverridden = " + isDimensionFormatOverriddenInternal );
			Console.WriteLine( prefixString + "isDimensionValueOverriden   = " + isDimensionValueOverriden );
			Console.WriteLine( prefixString + "lineString                  -->" + lineString + "<--" );
			Console.WriteLine( prefixString + "overrideString              -->" + overrideString + "<--" );
			Console.WriteLine( prefixString + "value                       = " + ApplicationContext.formatNumber( doubleValue, 6, 12 ) );
			Console.WriteLine( prefixString + "tolerance:" );
			Console.WriteLine( prefixString + "----------" );
			if ( tolerance != null )
			{
				tolerance.debugDump( prefixString + "   " );
            }
			else
			{
				Console.WriteLine( prefixString + "tolerance = NULL" );
			}
			Console.WriteLine( prefixString + "format:" );
			Console.WriteLine( prefixString + "-------" );
			if ( format != null )
			{
				format.debugDump( prefixString + "   " );
            }
			else
			{
                Console.WriteLine( prefixString + "format = NULL" );
			}
        }

        private MeasurementFormat format;
		private bool isDimensionFormatOverriddenInternal = false;
		private bool isDimensionValueOverriden = false;
		private String lineString = null;
		private String overrideString = null;
		private IParameter parameter;
		private Tolerance tolerance;

		private double doubleValue;
		/// <summary>
		/// Not serialized; it is rebuilt on demand after loading.
		/// </summary>
		[NonSerialized]
		private String displayableEquation = null;
		/// <summary>
		/// The options lineString was built with; a request with other options builds it again.
		/// </summary>
		[NonSerialized]
		private String lineStringOptions = null;
		private const String WITHOUT_UNITS_OPTIONS = "without units";

        /// <summary>
        /// Separate bit flags, so they can be combined with a bitwise OR.
        /// </summary>
        public const long PARAMETER_BIT = 1L;
        public const long TOLERANCE_BIT = 1L << 1;
        public const long VALUE_BIT     = 1L << 2;
    }
}
