/*
 * Dimension annotation with no tolerance. Text building comes from the simple annotation base. The
 * measurement-based constructors end by giving the measurement a fresh tolerance built only from
 * the dimension options. The copy constructor does no such reset.
 */
using com.renvonix.utils;
using com.renvonix.geometry;

namespace com.renvonix.engineering
{
    public class LegacyNoToleranceAnnotation : LegacySimpleDimensionAnnotation
    {
        /// <summary>
        /// Delegates with null unit options, so this path also resets the measurement's tolerance.
        /// </summary>
        public LegacyNoToleranceAnnotation(DimensionOptions dimensionOptions, EntityHeaderProperties headerProperties, Measurement measurement, TextBundle toleranceBundle)
            : this(dimensionOptions, null, headerProperties, measurement, toleranceBundle)
        {
        }

        public LegacyNoToleranceAnnotation(DimensionOptions dimensionOptions, UnitOptions unitOptions, EntityHeaderProperties headerProperties, Measurement measurement, TextBundle toleranceBundle)
            : base(dimensionOptions, unitOptions, headerProperties, measurement, toleranceBundle)
        {
            // Runs after the base constructor has taken the measurement, and replaces whatever
            // tolerance it carried.
            measurement.Tolerance = new Tolerance(dimensionOptions);
        }

        /// <summary>
        /// Copy path: the source annotation's measurement tolerance is not reset here.
        /// </summary>
        public LegacyNoToleranceAnnotation(DimensionOptions dimensionOptions, EntityHeaderProperties headerProperties, LegacyDimensionAnnotation sourceDimensionAnnotation)
            : base(dimensionOptions, headerProperties, sourceDimensionAnnotation)
        {
        }
    }
}
