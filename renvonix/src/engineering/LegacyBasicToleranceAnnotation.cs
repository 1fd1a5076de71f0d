using com.renvonix.geometry;
using com.renvonix.utils;
using System.Runtime.CompilerServices;
using com.objectspace.jgl;


namespace com.renvonix.engineering
{

    /// <summary>
    /// The standard 'basic' tolerance annotation.  
    /// By default, this annotation will appear as a bounded rectangle.
    /// </summary>
    public class LegacyBasicToleranceAnnotation : LegacyDimensionAnnotation
    {
        /// <summary>
        /// Creates a new standard 'basic' tolerance annotation for the specified measurement and prefix/suffix 
        /// </summary>
        public LegacyBasicToleranceAnnotation(DimensionOptions dimensionOptions, EntityHeaderProperties headerProperties, Measurement measurement, TextBundle toleranceBundle) : base(dimensionOptions, headerProperties, measurement, toleranceBundle)
        {
        }

        /// <summary>
        /// Creates a new standard 'basic' tolerance annotation for the specified measurement and prefix/suffix 
        /// using the provided primary measurement value.
        /// </summary>
        public LegacyBasicToleranceAnnotation(DimensionOptions dimensionOptions, EntityHeaderProperties headerProperties, LegacyDimensionAnnotation sourceDimensionAnnotation) : base(dimensionOptions, headerProperties, sourceDimensionAnnotation)
        {
        }

        /// <summary>
        /// Copying is not supported; callers receive null.
        /// </summary>
        public override Annotation copyTransform(Sequence roots, PointXYZ shoulder)
        {
            return null;
        }

        protected internal override Sequence createTextObjects()
        {

            // Parameter overrides take precedence over generated text and the cache.
            if (HasParameterOveride)
            {
                return ParameterTextObjects;
            }
            // Cached text is reused. The cache is filled only at the end of this method, so it
            // must be cleared elsewhere for changes to show.
            Sequence retval = TextObjectsInternal;
            if (retval != null)
            {
                return retval;
            }
            retval = new Array();

            // Order doesn't matter but place it at the head for sanity for now.
            Text primaryText = new Text(PointUV.ORIGIN_UV, PrimaryMeasurementBundle, MeasurementString);
            retval.add(primaryText);

            ExtentUV middleTextExtent = primaryText.Extents;

            // Padding is the text height times the ratio on each side. For example, a height of 10
            // with a ratio of 0.1 gives 2.
            double padding = middleTextExtent.Height * RECTANGLE_PADDING_RATIO * 2;

            ExtentUV upperLowerExtent = middleTextExtent.expand(0, padding);
            // Prefix and suffix sit just outside a box 25% larger than the measurement, so they
            // clear the rectangle.
            ExtentUV prefixSuffixExtent = middleTextExtent.expandAsPercentage(0.25);
            Text prefixText = new Text(new PointUV(prefixSuffixExtent.lower.u, 0), PrimaryMeasurementBundle, PrefixedString);
            retval.add(prefixText);
            Text suffixText = new Text(new PointUV(prefixSuffixExtent.upper.u, 0), PrimaryMeasurementBundle, FinalString);
            retval.add(suffixText);

            // Upper and lower text span the padded box and the prefix text.
            retval.add(getUpperTextObject(upperLowerExtent.union(prefixText.Extents)));
            retval.add(getLowerTextObject(upperLowerExtent.union(prefixText.Extents)));


            TextObjectsInternal = retval;

            return retval;
        }

        private string FinalString
        {
            get
            {
                return RichTextHelper.appendRichTextStrings(new string[] { ShowParenthesis ? ")" : "", SuffixString }, 0, getFont());
            }
        }

        private string MeasurementString
        {
            get
            {
                return RichTextHelper.simpleMakeRichText(PrimaryMeasurement.getDisplayString(ShowDimensionUnits, false), 2, getFont());
            }
        }

        private string PrefixedString
        {
            get
            {
                return RichTextHelper.appendRichTextStrings(new string[] { PrefixString, ShowParenthesis ? "(" : "" }, 1, getFont());
            }
        }
    }
}
