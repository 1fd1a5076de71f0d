/*
 * Shows a dimension as its two limit values, nominal plus the upper tolerance stacked above
 * nominal minus the lower tolerance. The prefix and opening parenthesis sit to the left, the
 * closing parenthesis and suffix to the right, and optional upper and lower text go outside.
 * createTextObjects builds these Texts once and caches them through TextObjectsInternal until a
 * base setter clears that cache.
 */
using com.renvonix.geometry;
using com.renvonix.utils;
using com.objectspace.jgl;

namespace com.renvonix.engineering
{
    public class LegacyLimitToleranceAnnotation : LegacyDimensionAnnotation
    {
        /// <summary>
        /// The limit lines sit at plus and minus getScale() times this value in v; a scale of 3
        /// puts them at about ±2.01.
        /// </summary>
        private const double TOLERANCE_LINE_PAD = .67;

        private string FinalString
        {
            get
            {
                // The closing parenthesis, when enabled, comes before the suffix, and both are
                // joined as rich text in the dimension font.
                return RichTextHelper.appendRichTextStrings(new string[]
                {
                    ShowParenthesis ? ")" : "",
                    SuffixString
                }, 0, getFont());
            }
        }
        /**
  * Display the tolerance with the nominal subtracted off.
  */
        private Text LowerToleranceText
        {
            get
            {
                Measurement primaryMeasurement = PrimaryMeasurement;
                var format = primaryMeasurement.Format; // The MeasurementFormat we'll use, along with the tolerance value being adjusted to the visible units displayed.
                // Tolerances are divided by the conversion factor so they are in the same units as
                // the value. When the value is overridden by a string that does not parse as a
                // number, the measured value is used.
                double numericalTolerance = primaryMeasurement.Tolerance.ToleranceLower / (format.ConversionFactor);
                // An override string that parses as a number replaces the measured value after
                // division by PhysicalToDisplayUnitConversionFactor. A value of 10 with a lower
                // tolerance of 0.2 and a conversion factor of 1 shows 9.8.
                var displayedValue = primaryMeasurement.IsDimValueOverridden && double.TryParse(primaryMeasurement.OverrideString, out double overrideValue) ? overrideValue / format.PhysicalToDisplayUnitConversionFactor : primaryMeasurement.Value;
                Measurement value = new Measurement(displayedValue - numericalTolerance, format, -1);
                var showUnits = ShowDimensionUnits;
                string str = RichTextHelper.simpleMakeRichText(value.getLineString(showUnits), 2, getFont());
                // This line sits below the baseline and uses the tolerance bundle.
                return new Text(new PointUV(0, -getScale() * LegacyLimitToleranceAnnotation.TOLERANCE_LINE_PAD), PrimaryToleranceBundle, str);
            }
        }
        private Text UpperToleranceText
        {
            get
            {
                Measurement primaryMeasurement = PrimaryMeasurement;
                var format = primaryMeasurement.Format; // The MeasurementFormat we'll use, along with the tolerance value being adjusted to the visible units displayed.
                // The upper tolerance is added rather than subtracted. A value of 10 with an upper
                // tolerance of 0.1 and a factor of 1 shows 10.1, placed above the baseline.
                double numericalTolerance = primaryMeasurement.Tolerance.ToleranceUpper / (format.ConversionFactor);
                var displayedValue = primaryMeasurement.IsDimValueOverridden && double.TryParse(primaryMeasurement.OverrideString, out double overrideValue) ? overrideValue / format.PhysicalToDisplayUnitConversionFactor : primaryMeasurement.Value;
                Measurement value = new Measurement(displayedValue + numericalTolerance, format, -1);
                var showUnits = ShowDimensionUnits;
                string str = RichTextHelper.simpleMakeRichText(value.getLineString(showUnits), 2, getFont());
                return new Text(new PointUV(0, getScale() * LegacyLimitToleranceAnnotation.TOLERANCE_LINE_PAD), PrimaryToleranceBundle, str);
            }
        }
        private string PrefixedString
        {
            get
            {
                // The prefix comes before the opening parenthesis, mirroring FinalString.
                return RichTextHelper.appendRichTextStrings(new string[]
                {
                PrefixString,
                ((ShowParenthesis) ? "(" : "")
                }, 1, getFont());
            }
        }
        public LegacyLimitToleranceAnnotation(DimensionOptions dimensionOptions, EntityHeaderProperties headerProperties, Measurement measurement, TextBundle toleranceBundle)
            : base(dimensionOptions, headerProperties, measurement, toleranceBundle)
        {
        }
        public LegacyLimitToleranceAnnotation(DimensionOptions dimensionOptions, EntityHeaderProperties headerProperties, LegacyDimensionAnnotation sourceDimensionAnnotation)
            : base(dimensionOptions, headerProperties, sourceDimensionAnnotation)
        {
        }
        public override Annotation copyTransform(Sequence roots, PointXYZ shoulder)
        {
            return null;
        }
        protected internal override Sequence createTextObjects()
        {
            // A parameter override replaces all limit text with the single parameter Text.
            if (HasParameterOveride)
            {
                return ParameterTextObjects;
            }
            Sequence textObjectsInternal = TextObjectsInternal;
            if (textObjectsInternal != null)
            {
                return textObjectsInternal;
            }
            // The order matters: the upper limit comes first because getTextSpecificExtents
            // measures the front entry. The lower limit, prefix, final string, upper text and
            // lower text follow.
            textObjectsInternal = new Array();
            Text upperToleranceText = UpperToleranceText;
            Text lowerToleranceText = LowerToleranceText;
            textObjectsInternal.add(upperToleranceText);
            textObjectsInternal.add(lowerToleranceText);
            ExtentUV unionExtents = upperToleranceText.Extents.union(lowerToleranceText.Extents);
            // The prefix is anchored at the left edge of the two limit lines and the final string
            // at their right edge, both on the baseline.
            PointUV point = new PointUV(unionExtents.lower.u, 0);
            Text text = new Text(point, PrimaryMeasurementBundle, PrefixedString);
            textObjectsInternal.add(text);
            PointUV point2 = new PointUV(unionExtents.upper.u, 0);
            Text finalText = new Text(point2, PrimaryMeasurementBundle, FinalString);
            textObjectsInternal.add(finalText);
            // The upper and lower texts are placed against the limits' extents together with the
            // prefix's extents.
            ExtentUV unionExtents2 = unionExtents.union(text.Extents);
            Text upperTextObject = getUpperTextObject(unionExtents2);
            textObjectsInternal.add(upperTextObject);
            Text lowerTextObject = getLowerTextObject(unionExtents2);
            textObjectsInternal.add(lowerTextObject);
            TextObjectsInternal = textObjectsInternal;
            return textObjectsInternal;
        }
    }
}
