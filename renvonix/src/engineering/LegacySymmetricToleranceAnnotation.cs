/*
 * Symmetric tolerance annotation: a single text reads prefix, value, plus-minus sign, tolerance
 * and suffix, followed by upper and lower text objects. The unit options are set after base
 * construction. Text objects are cached in TextObjectsInternal, and a parameter override bypasses
 * both the cache and the build. copyTransform returns null.
 */
using System;
using com.renvonix.utils;
using com.renvonix.geometry;

using com.objectspace.jgl;

namespace com.renvonix.engineering
{
    public class LegacySymmetricToleranceAnnotation : LegacyDimensionAnnotation
    {
        public LegacySymmetricToleranceAnnotation(UnitOptions unitOptions, DimensionOptions dimensionOptions, EntityHeaderProperties headerProperties, Measurement measurement, TextBundle toleranceBundle)
            : base(dimensionOptions, headerProperties, measurement, toleranceBundle)
        {
            // The base constructor used here takes no unit options, so they are applied
            // afterwards.
            setUnitOptions(unitOptions);
        }

        public LegacySymmetricToleranceAnnotation(UnitOptions unitOptions, DimensionOptions dimensionOptions, EntityHeaderProperties headerProperties, LegacyDimensionAnnotation sourceDimensionAnnotation)
            : base(dimensionOptions, headerProperties, sourceDimensionAnnotation)
        {
            setUnitOptions(unitOptions);
        }

        /// <summary>
        /// Returns null instead of a transformed copy; callers must allow for that.
        /// </summary>
        public override Annotation copyTransform(Sequence roots, PointXYZ shoulder)
        {
            return null;
        }

        protected internal override Sequence createTextObjects()
        {
            // A parameter override wins over the cache and over a fresh build.
            if (HasParameterOveride)
                return ParameterTextObjects;

            Sequence textObjects = TextObjectsInternal;

            // The first build is reused, so later option changes do not show until
            // TextObjectsInternal is reset.
            if (textObjects != null)
            {
                return textObjects;
            }

            textObjects = new com.objectspace.jgl.Array();

            // Uses WholeString, which holds the value and the tolerance in one text, not just the
            // primary value.
            Text primaryText = new Text(PointUV.ORIGIN_UV, PrimaryMeasurementBundle, WholeString);
            textObjects.add(primaryText);

            // Both builders receive the extents of the combined value-and-tolerance text.
            textObjects.add(getUpperTextObject(primaryText.Extents));
            textObjects.add(getLowerTextObject(primaryText.Extents));

            TextObjectsInternal = textObjects;
            return textObjects;
        }

        /// <summary>
        /// Rich-text sign shared by all instances. It is made from one character in the
        /// RENVONIX_SYMBOLS font and built once when the type initializes.
        /// </summary>
        static readonly string PLUS_MINUS_SIGN = com.renvonix.utils.RichTextHelper.simpleMakeRichText("`", FontDescription.RENVONIX_SYMBOLS, false);

        private string WholeString
        {
            get
            {
                string s = PrimaryMeasurement.getDisplayString(ShowDimensionUnits);
                string sign = PLUS_MINUS_SIGN;
                string tolerance = SymmetricToleranceString;
                // Parentheses wrap only the measured value, not the sign or the tolerance.
                if (ShowParenthesis)
                    s = "(" + s + ")";

                // Example: value 10.00, tolerance 0.05 and empty prefix and suffix give 10.00, the
                // sign and 0.05 joined into one rich-text string.
                s = com.renvonix.utils.RichTextHelper.appendRichTextStrings(new string[] { PrefixString, s, sign, tolerance, SuffixString }, 2, getFont());
                return s;
            }
        }

        private string SymmetricToleranceString
        {
            get
            {
                // Only ToleranceUpper is read. The sign argument is empty because WholeString adds
                // the plus-minus sign itself.
                return getToleranceString("", PrimaryMeasurement.Tolerance.ToleranceUpper);
            }
        }

    }
}
