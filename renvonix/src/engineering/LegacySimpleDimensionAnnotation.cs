/*
 * Abstract base for annotations that show one primary measurement string plus upper and lower text
 * objects. createTextObjects builds the primary text at the UV origin and passes its extents to
 * the upper and lower builders. It caches the three-entry list in TextObjectsInternal and returns
 * the parameter text instead when a parameter override is present. Subclasses change the displayed
 * value by overriding PrimaryString.
 */
using System;
using com.renvonix.utils;
using com.renvonix.geometry;

using com.objectspace.jgl;

namespace com.renvonix.engineering
{
    public abstract class LegacySimpleDimensionAnnotation : LegacyDimensionAnnotation
    {
        /// <summary>
        /// Passes null unit options to the base.
        /// </summary>
        public LegacySimpleDimensionAnnotation(DimensionOptions dimensionOptions, EntityHeaderProperties headerProperties, Measurement measurement, TextBundle toleranceBundle)
            : base(dimensionOptions, null, headerProperties, measurement, toleranceBundle)
        {
        }

        public LegacySimpleDimensionAnnotation(DimensionOptions dimensionOptions, UnitOptions unitOptions, EntityHeaderProperties headerProperties, Measurement measurement, TextBundle toleranceBundle)
            : base(dimensionOptions, unitOptions, headerProperties, measurement, toleranceBundle)
        {
        }

        public LegacySimpleDimensionAnnotation(DimensionOptions dimensionOptions, EntityHeaderProperties headerProperties, LegacyDimensionAnnotation sourceDimensionAnnotation)
            : base(dimensionOptions, headerProperties, sourceDimensionAnnotation)
        {
        }

        /// <summary>
        /// Returns null rather than a transformed copy, so callers must handle a null result.
        /// </summary>
        public override Annotation copyTransform(Sequence roots, PointXYZ shoulder)
        {
            return null;
        }

        protected internal override Sequence createTextObjects()
        {
            // A parameter override takes precedence over both the cache and a fresh build.
            if (HasParameterOveride)
                return ParameterTextObjects;

            Sequence textObjects = TextObjectsInternal;

            // The list is built once and then reused, so later changes to the prefix, suffix or
            // options do not appear until TextObjectsInternal is reset.
            if (textObjects != null)
            {
                return textObjects;
            }

            textObjects = new com.objectspace.jgl.Array();

            // The primary text must be built first, because its extents are what the upper and
            // lower builders receive.
            Text primaryText = new Text(PointUV.ORIGIN_UV, PrimaryMeasurementBundle, PrimaryString);
            textObjects.add(primaryText);

            ExtentUV primaryTextExtents = primaryText.Extents;

            // List order is primary, upper, then lower.
            textObjects.add(getUpperTextObject(primaryTextExtents));
            textObjects.add(getLowerTextObject(primaryTextExtents));

            ((com.objectspace.jgl.Array)textObjects).trimToSize();

            TextObjectsInternal = textObjects;
            return textObjects;
        }

        protected internal virtual string PrimaryString
        {
            get
            {
                // Example: 10.00 with parentheses on, prefix P and suffix X gives P(10.00)X. The
                // prefix and suffix are always passed to the join here.
                string s = PrimaryMeasurement.getDisplayString(ShowDimensionUnits);
                if (ShowParenthesis)
                    s = "(" + s + ")";

                s = com.renvonix.utils.RichTextHelper.appendRichTextStrings(new string[] { PrefixString, s, SuffixString }, 2, getFont());
                return s;
            }
        }
    }
}
