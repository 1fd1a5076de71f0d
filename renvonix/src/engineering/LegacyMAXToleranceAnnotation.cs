/*
 * Shows the measurement's display string followed by the unit options' MAX symbol, optionally in
 * parentheses, with any prefix and suffix joined around it as rich text. It supplies only
 * PrimaryString; everything else is inherited.
 */
using com.renvonix.utils;

namespace com.renvonix.engineering
{
    public class LegacyMAXToleranceAnnotation : LegacySimpleDimensionAnnotation
    {

        public LegacyMAXToleranceAnnotation(DimensionOptions dimensionOptions, EntityHeaderProperties headerProperties, Measurement measurement, TextBundle toleranceBundle)
            : base(dimensionOptions, headerProperties, measurement, toleranceBundle)
        {
        }

        public LegacyMAXToleranceAnnotation(DimensionOptions dimensionOptions, EntityHeaderProperties headerProperties, LegacyDimensionAnnotation sourceDimensionAnnotation)
            : base(dimensionOptions, headerProperties, sourceDimensionAnnotation)
        {
        }

        protected internal override string PrimaryString
        {
            get
            {
                // getUnitOptions() must not be null here, but these constructors pass no unit
                // options, so setUnitOptions has to be called first.
                var maxString = getUnitOptions().MAXSymbol;
                // The symbol is appended before the parentheses are added, so it ends up inside
                // them.
                string str = PrimaryMeasurement.getDisplayString(ShowDimensionUnits, false, null) + maxString;
                if (ShowParenthesis)
                {
                    str = "(" + str + ")";
                }
                bool hasPrefix = hasPrefixString() || hasSuffixString();
                // The string is made rich text on its own first, and the flags differ depending on
                // whether a prefix or suffix will be joined to it afterwards.
                str = RichTextHelper.simpleMakeRichText(str, 2, getFont(), 0u, !hasPrefix, true);
                if (hasPrefix)
                {
                    str = RichTextHelper.appendRichTextStrings(new string[]
                    {
                PrefixString,
                str,
                SuffixString
                    }, 2, getFont());
                }
                return str;
            }
        }
    }


}
