/*
 * Produces tolerance marker text for an annotation whose upper and lower markers both use the "-"
 * tolerance format. Each override first calls getToleranceString to set the format and discards
 * its result. It then wraps the caller's value in a new Measurement with that format and returns
 * its line string.
 */
using com.renvonix.utils;
using com.renvonix.geometry;

using com.objectspace.jgl;

namespace com.renvonix.engineering
{
    public class LegacyMinusMinusToleranceAnnotation : LegacyDeviationToleranceAnnotation
    {

        public LegacyMinusMinusToleranceAnnotation(UnitOptions unitOptions, DimensionOptions dimensionOptions, EntityHeaderProperties headerProperties, Measurement measurement, TextBundle toleranceBundle)
            : base(unitOptions, dimensionOptions, headerProperties, measurement, toleranceBundle)
        {
        }

        public LegacyMinusMinusToleranceAnnotation(UnitOptions unitOptions, DimensionOptions dimensionOptions, EntityHeaderProperties headerProperties, LegacyDimensionAnnotation sourceDimensionAnnotation)
            : base(unitOptions, dimensionOptions, headerProperties, sourceDimensionAnnotation)
        {
        }

        /// <summary>
        /// Formats the value passed in, not the stored upper tolerance, so the caller decides which
        /// number appears.
        /// </summary>
        public override string getUpperToleranceMarkerString(double toleranceValue)
        {
            // we call because it sets the tolerance format
            getToleranceString("-", PrimaryMeasurement.Tolerance.ToleranceUpper);
            // This read depends on the call above having set the format for "-", so the two lines
            // must keep this order.
            Measurement value = new Measurement(toleranceValue, getToleranceFormat("-"));
            return value.getLineString();
        }

        /// <summary>
        /// Uses the same "-" format as the upper marker, so equal values give identical upper and
        /// lower text.
        /// </summary>
        public override string getLowerToleranceMarkerString(double toleranceValue)
        {
            // we call because it sets the tolerance format
            getToleranceString("-", PrimaryMeasurement.Tolerance.ToleranceUpper);
            Measurement value = new Measurement(toleranceValue, getToleranceFormat("-"));
            return value.getLineString();
        }

    }
}
