/*
 * Produces tolerance marker text where the upper marker uses the "+" format and the lower one uses
 * the "-" format. Each override first calls getToleranceString for its sign so that the format is
 * set, and ignores the returned string. It then formats the caller's value through a new
 * Measurement and returns its line string.
 */
using com.renvonix.utils;
using com.renvonix.geometry;

using com.objectspace.jgl;

namespace com.renvonix.engineering
{
    public class LegacyPlusMinusToleranceAnnotation : LegacyDeviationToleranceAnnotation
    {

        public LegacyPlusMinusToleranceAnnotation(UnitOptions unitOptions, DimensionOptions dimensionOptions, EntityHeaderProperties headerProperties, Measurement measurement, TextBundle toleranceBundle)
            : base(unitOptions, dimensionOptions, headerProperties, measurement, toleranceBundle)
        {
        }

        public LegacyPlusMinusToleranceAnnotation(UnitOptions unitOptions, DimensionOptions dimensionOptions, EntityHeaderProperties headerProperties, LegacyDimensionAnnotation sourceDimensionAnnotation)
            : base(unitOptions, dimensionOptions, headerProperties, sourceDimensionAnnotation)
        {
        }

        /// <summary>
        /// Upper marker: the value passed in is shown with the plus-sign format.
        /// </summary>
        public override string getUpperToleranceMarkerString(double toleranceValue)
        {
            // we call because it sets the tolerance format
            getToleranceString("+", PrimaryMeasurement.Tolerance.ToleranceUpper);
            // Must follow the setup call above, which sets the "+" format read here.
            Measurement value = new Measurement(toleranceValue, getToleranceFormat("+"));
            return value.getLineString();
        }

        /// <summary>
        /// Lower marker: this uses the "-" format, unlike the upper marker, so the two markers
        /// differ in sign for a given value.
        /// </summary>
        public override string getLowerToleranceMarkerString(double toleranceValue)
        {
            // we call because it sets the tolerance format
            getToleranceString("-", PrimaryMeasurement.Tolerance.ToleranceUpper);
            // Reads the "-" format set by the call just before.
            Measurement value = new Measurement(toleranceValue, getToleranceFormat("-"));
            return value.getLineString();
        }
    }
}
