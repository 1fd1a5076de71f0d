using com.renvonix.geometry;
using com.renvonix.utils;
using System.Runtime.CompilerServices;
using com.objectspace.jgl;


namespace com.renvonix.engineering
{
    /// <summary>
    /// Deviation tolerances have an upper and lower tolerance which a measurement is allowed to vary within.  
    /// Tolerance values may be 0.
    /// Tolerance values are displayed stacked at the left and right of the composite dimension text block according to the current UnitOptions
    /// 
    /// Subclasses must implement getUpperToleranceMarkerString(double) and getLowerToleranceMarkerString(double)
    /// to return markup to prefix the tolerance values signifying whether the value is part of an upper or lower tolerance.
    /// </summary>
    public abstract class LegacyDeviationToleranceAnnotation : LegacyDimensionAnnotation
    {
        private const double TOLERANCE_PAD = 1.2;
        private const double TOLERANCE_LINE_PAD = .67;

        /// <summary>
        /// Returns the markup string to that will be prepended to an upper tolerance 
        /// </summary>
        public abstract string getUpperToleranceMarkerString(double toleranceValue);

        /// <summary>
        /// Returns the markup string to that will be prepended to an lower tolerance 
        /// </summary>
        public abstract string getLowerToleranceMarkerString(double toleranceValue);

        /// <summary>
        /// Creates a new deviation tolerance annotation
        /// </summary>
        public LegacyDeviationToleranceAnnotation(UnitOptions unitOptions, DimensionOptions dimensionOptions, EntityHeaderProperties headerProperties, Measurement measurement, TextBundle toleranceBundle) : base(dimensionOptions, headerProperties, measurement, toleranceBundle)
        {
            setUnitOptions(unitOptions);
        }

        /// <summary>
        /// Creates a new deviation tolerance annotation using the provided measurement value
        /// </summary>
        public LegacyDeviationToleranceAnnotation(UnitOptions unitOptions, DimensionOptions dimensionOptions, EntityHeaderProperties headerProperties, LegacyDimensionAnnotation sourceDimensionAnnotation) : base(dimensionOptions, headerProperties, sourceDimensionAnnotation)
        {
            setUnitOptions(unitOptions);
        }


        /// <summary>
        /// Copying is not supported; callers receive null.
        /// </summary>
        public override Annotation copyTransform(Sequence roots, PointXYZ shoulder)
        {
            return null;
        }

        /// <summary>
        /// Builds the text as primary | stacked tolerances | suffix, then shifts everything so the
        /// whole block is centered on u = 0.
        /// </summary>
        protected internal override Sequence createTextObjects()
        {

            if (HasParameterOveride)
            {
                return ParameterTextObjects;
            }
            Sequence retval = TextObjectsInternal;
            if (retval != null)
            {
                return retval;
            }
            retval = new Array();

            Text upperToleranceText = UpperToleranceText;
            Text lowerToleranceText = LowerToleranceText;
            ExtentUV toleranceExtent = upperToleranceText.Extents.union(lowerToleranceText.Extents);
            // Scaling the tolerance block's left edge by 1.2 is not a fixed gap. For example, a
            // left edge of -5 gives -6, while a left edge of 0 or more adds no gap at all.
            Text primaryText = new Text(new PointUV(toleranceExtent.lower.u * TOLERANCE_PAD, 0), PrimaryMeasurementBundle, PrimaryString);
            Text final = new Text(new PointUV(toleranceExtent.upper.u, 0), PrimaryMeasurementBundle, FinalString);

            toleranceExtent = toleranceExtent.union(primaryText.Extents.union(final.Extents));
            // With nothing to lay out, an empty list is cached so it is not rebuilt on every call.
            if (toleranceExtent.Empty)
            {
                TextObjectsInternal = retval;
                return retval;
            }
            // The block's own center is negated. For example, a block spanning u 2 to 10 shifts by
            // -6 to span -4 to 4.
            double center = -toleranceExtent.Center.u;
            upperToleranceText.AnchorPoint = upperToleranceText.AnchorPoint.offset(center, 0);
            lowerToleranceText.AnchorPoint = lowerToleranceText.AnchorPoint.offset(center, 0);
            primaryText.AnchorPoint = primaryText.AnchorPoint.offset(center, 0);
            final.AnchorPoint = final.AnchorPoint.offset(center, 0);
            // The extent is shifted too, so the upper and lower objects line up with the moved
            // text.
            toleranceExtent = toleranceExtent.offset(center, 0);
            retval.add(primaryText);
            retval.add(upperToleranceText);
            retval.add(lowerToleranceText);
            retval.add(final);

            retval.add(getUpperTextObject(toleranceExtent));
            retval.add(getLowerTextObject(toleranceExtent));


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



        private string PrimaryString
        {
            get
            {
                return RichTextHelper.appendRichTextStrings(new string[] { PrefixString, ShowParenthesis ? "(" : "", PrimaryMeasurement.getDisplayString(ShowDimensionUnits, false) }, 1, getFont());
            }
        }
        private Text UpperToleranceText
        {
            get
            {
                string textString = RichTextHelper.makeRichText(getUpperToleranceMarkerString(PrimaryMeasurement.Tolerance.ToleranceUpper), 2, getToleranceFont());
                // The upper value sits above the baseline at 0.67 of the tolerance font size.
                return new Text(new PointUV(0, getToleranceFont().SizeInPoints * TOLERANCE_LINE_PAD), PrimaryToleranceBundle, textString);
            }
        }

        private Text LowerToleranceText
        {
            get
            {
                string textString = RichTextHelper.makeRichText(getLowerToleranceMarkerString(PrimaryMeasurement.Tolerance.ToleranceLower), 2, getToleranceFont());
                // The lower value sits below the baseline at 0.67 of the tolerance font size,
                // mirroring the upper value.
                return new Text(new PointUV(0, -getToleranceFont().SizeInPoints * TOLERANCE_LINE_PAD), PrimaryToleranceBundle, textString);
            }
        }

    }
}
