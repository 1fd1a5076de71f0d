/*
 * Builds the primary dimension text for an annotation that ends with the MIN symbol. The
 * measurement's display string gets the unit options' MIN symbol appended and is wrapped in
 * parentheses when that option is on. The result is then made into rich text, and is joined with
 * the prefix and suffix only if one of them exists.
 */
namespace com.renvonix.engineering
{
    /// <summary>
    /// Tolerance Annotation for "MIN".
    /// </summary>
    public class LegacyMINToleranceAnnotation : LegacySimpleDimensionAnnotation
    {
        public LegacyMINToleranceAnnotation(DimensionOptions dimensionOptions, EntityHeaderProperties headerProperties, Measurement measurement, com.renvonix.utils.TextBundle toleranceBundle)
            : base(dimensionOptions, headerProperties, measurement, toleranceBundle)
        {
        }

        public LegacyMINToleranceAnnotation(DimensionOptions dimensionOptions, EntityHeaderProperties headerProperties, LegacyDimensionAnnotation sourceDimensionAnnotation)
            : base(dimensionOptions, headerProperties, sourceDimensionAnnotation)
        {
        }

        protected internal override string PrimaryString
        {
            get
            {
                string minSymbol = getUnitOptions().MINSymbol;
                // Example: a display string 5.00 and a symbol S give 5.00S, or (5.00S) when
                // parentheses are shown.
                string s = PrimaryMeasurement.getDisplayString(ShowDimensionUnits) + minSymbol;
                if (ShowParenthesis)
                    s = "(" + s + ")";

                bool hasfixes = hasPrefixString() || hasSuffixString();

                // The fourth flag depends on whether a join with the prefix and suffix follows.
                s = com.renvonix.utils.RichTextHelper.simpleMakeRichText(s, 2, getFont(), 0u, !hasfixes, true);
                if (hasfixes)
                {
                    s = com.renvonix.utils.RichTextHelper.appendRichTextStrings(new string[] { PrefixString, s, SuffixString }, 2, getFont());
                }
                return s;
            }
        }
    }
}
