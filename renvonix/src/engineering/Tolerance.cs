/*
 * Serializable value holder for a dimension tolerance: upper and lower limits, a type code, a text
 * bundle, and fit-tolerance deviation and grade strings for hole and shaft, plus a display code.
 * Instances come from dimension options, from a dimension style, or from newTolerance, which uses
 * the private constructor and then the property setters. The two public constructors leave
 * textBundle null, and only newTolerance or the TextBundle setter assigns it. newToleranceScaled
 * builds a fresh instance in which only the two numeric limits change.
 */
namespace com.renvonix.engineering
{
	using System;
	using com.renvonix.utils;

	[Serializable]
	public class Tolerance
	{
		public virtual TextBundle TextBundle
		{
			get
			{
				return textBundle;
			}
			
			set
			{
				textBundle = value;
			}
			
		}

		public virtual double ToleranceLower
		{
			get
			{
				return toleranceLower;
			}
			
			set
			{
				toleranceLower = value;
			}
			
		}

		public virtual int ToleranceType
		{
			get
			{
				return toleranceType;
			}
			
			set
			{
				toleranceType = value;
			}
			
		}

        public virtual double ToleranceUpper
        {
            get
            {
                return toleranceUpper;
            }

            set
            {
                toleranceUpper = value;
            }

        }

		public virtual String FitTolHoleDeviation
		{
			get
			{
				return fitTolHoleDeviation;
			}
			
			set
			{
				fitTolHoleDeviation = value;
			}
			
		}

        public virtual String FitTolHoleGrade
        {
            get
            {
                return fitTolHoleGrade;
            }

            set
            {
                fitTolHoleGrade = value;
            }

        }

        public virtual String FitTolShaftDeviation
        {
            get
            {
                return fitTolShaftDeviation;
            }

            set
            {
                fitTolShaftDeviation = value;
            }
        }

        public virtual String FitTolShaftGrade
        {
            get
            {
                return fitTolShaftGrade;
            }

            set
            {
                fitTolShaftGrade = value;
            }

        }

        public virtual int FitTolDisplay
        {
            get
            {
                return fitTolDisplay;
            }
            set
            {
                fitTolDisplay = value;
            }
	}

		private double toleranceUpper;
		private double toleranceLower;
		private int toleranceType;
		private TextBundle textBundle;

		private String fitTolHoleDeviation;
		private String fitTolHoleGrade;
		private String fitTolShaftDeviation;
		private String fitTolShaftGrade;
		private int fitTolDisplay;


        /// <summary>
        /// Used by newTolerance, which then fills every field through the setters.
        /// </summary>
        private Tolerance() { }

        /// <summary>
        /// Copies every field from the options except the text bundle, which stays null until it is
        /// set.
        /// </summary>
        public Tolerance(DimensionOptions dimensionOptions)
        {
            toleranceLower = dimensionOptions.toleranceLowerValue;
            toleranceType = dimensionOptions.toleranceType;
            toleranceUpper = dimensionOptions.toleranceUpperValue;

            fitTolHoleDeviation = dimensionOptions.fitTolHoleDeviation;
            fitTolHoleGrade = dimensionOptions.fitTolHoleGrade;
            fitTolShaftDeviation = dimensionOptions.fitTolShaftDeviation;
            fitTolShaftGrade = dimensionOptions.fitTolShaftGrade;

            fitTolDisplay = dimensionOptions.fitTolDisplay;
        }

        public Tolerance(DimensionStyle dimStyle, bool isAngleValue)
        {
            // isAngleValue selects which limits the style returns; the type code, fit strings and
            // display code are taken as stored.
            toleranceLower = dimStyle.getToleranceLowerValue(isAngleValue);
            toleranceType = dimStyle.toleranceType;
            toleranceUpper = dimStyle.getToleranceUpperValue(isAngleValue);

            fitTolHoleDeviation = dimStyle.fitTolHoleDeviation;
            fitTolHoleGrade = dimStyle.fitTolHoleGrade;
            fitTolShaftDeviation = dimStyle.fitTolShaftDeviation;
            fitTolShaftGrade = dimStyle.fitTolShaftGrade;

            fitTolDisplay = dimStyle.fitTolDisplay;
        }
        public static Tolerance newTolerance(double toleranceUpper, double toleranceLower, int toleranceType,
            String fitTolHoleDeviation, String fitTolHoleGrade, String fitTolShaftDeviation, String fitTolShaftGrade,
            int fitTolDisplay, TextBundle textBundle)
        {
            return new Tolerance
            {
                ToleranceUpper = toleranceUpper, ToleranceLower = toleranceLower,
                ToleranceType = toleranceType, TextBundle = textBundle,
                FitTolHoleDeviation = fitTolHoleDeviation, FitTolHoleGrade = fitTolHoleGrade,
                FitTolShaftDeviation = fitTolShaftDeviation, FitTolShaftGrade = fitTolShaftGrade,
                FitTolDisplay = fitTolDisplay
			};
        }

        public bool hasValidHoleFit()
        {
            // A hole fit needs both deviation and grade to differ from the empty string; if either
            // is empty, the fit counts as absent.
            return fitTolHoleDeviation != "" && fitTolHoleGrade != "";
        }

        public bool hasValidShaftFit()
        {
            // Same test for the shaft strings, independent of the hole fit.
            return fitTolShaftDeviation != "" && fitTolShaftGrade != "";
        }
        public virtual Tolerance newToleranceScaled(double scaleFactor)
        {
            // Example: an upper limit of 0.1 and a lower limit of −0.05 with factor 2 give 0.2 and
            // −0.1. The type, fit strings, display code and bundle pass through unchanged, and
            // this instance is not modified.
            return newTolerance(toleranceUpper * scaleFactor, toleranceLower * scaleFactor, toleranceType,
                                 fitTolHoleDeviation, fitTolHoleGrade, fitTolShaftDeviation, fitTolShaftGrade,
                                 fitTolDisplay, textBundle);
        }

        public virtual void debugDump(String prefix)
        {
            // A null prefix is treated as empty. Each field line is indented three spaces past the
            // header; textBundle is not printed.
            if (prefix == null)
                prefix = "";
            Console.WriteLine(prefix + ApplicationContext.getShortClassNameAndHash(this));
            prefix += "   ";
            Console.WriteLine(prefix + "toleranceUpper = " + ApplicationContext.formatNumber(toleranceUpper, 6, 12));
            Console.WriteLine(prefix + "toleranceLower = " + ApplicationContext.formatNumber(toleranceLower, 6, 12));
            Console.WriteLine(prefix + "toleranceType  = " + toleranceType.ToString());
            Console.WriteLine(prefix + "fitTolHoleDeviation  = " + fitTolHoleDeviation);
            Console.WriteLine(prefix + "fitTolHoleGrade  = " + fitTolHoleGrade);
            Console.WriteLine(prefix + "fitTolShaftDeviation  = " + fitTolShaftDeviation);
            Console.WriteLine(prefix + "fitTolShaftGrade  = " + fitTolShaftGrade);
            Console.WriteLine(prefix + "fitTolDisplay  = " + fitTolDisplay.ToString());
        }
    }
}
