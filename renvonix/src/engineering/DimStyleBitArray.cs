/*
 * Builds fixed sets of dimension-style parameter indices, once, in the static constructor. Each
 * set is a BitArray of length DimensionCharacteristics.STYLE_PARAM_COUNT with true at the indices
 * belonging to one style category. Most sets are filled index by index. The text-and-symbols set,
 * the two mediator sets and the full style set are then derived from earlier sets with
 * BitArray.Or, so the simple sets must be filled first. Read-only static properties hand out the
 * resulting arrays.
 */
using System.Collections;

namespace com.renvonix.engineering
{
    // Part of these bit arrays originated from DimensionStylePersistentData.

   public static class DimStyleBitArray  {

       // Part of these bit arrays originated from DimensionStylePersistentData.
       private static BitArray all_primary_units_bits; // primary units 
       private static BitArray all_tolerance_format_bits;  // tolerance format
       private static BitArray all_dual_units_bits;   // dual units 
       private static BitArray all_arrows_bits;  // arrows and leader
       private static BitArray all_spacing_control_bits;  // spacing
       private static BitArray all_symbol_bits;  // symbol bits

       private static BitArray all_primary_annotation_text_bits;  // primary text
       private static BitArray all_dual_annotation_text_bits;   // dual text
       private static BitArray all_text_and_symbols_bits;  // text and symbols

       /// <summary>
       /// The three mediator sets are built from the category sets, as subsets or unions of them,
       /// rather than listed as categories of their own.
       /// </summary>
       private static BitArray all_dimension_options_mediator_bits;
       private static BitArray all_unit_options_mediator_bits;
       private static BitArray all_foreshortened_mediator_bits;

       private static BitArray all_dimension_style_bits; // all dimension style bits

       /// <summary>
       /// Every index written here must be below STYLE_PARAM_COUNT, the length given to each array.
       /// The highest index used is 73; an index at or past the length makes the BitArray indexer
       /// throw, which fails initialization of the whole type.
       /// </summary>
       static DimStyleBitArray()
       {
      
            // MODIFIER: The coder needs to make sure the bit arrays are synchronized with the ones in DimensionStylePersistentData,
            // if any additional style class is added later.


            // primary units
            all_primary_units_bits = new BitArray(DimensionCharacteristics.STYLE_PARAM_COUNT, false);
            // Indices 19–27, nine consecutive parameters.
            all_primary_units_bits[19] = true;
            all_primary_units_bits[20] = true;
            all_primary_units_bits[21] = true;
            all_primary_units_bits[22] = true;
            all_primary_units_bits[23] = true;
            all_primary_units_bits[24] = true;
            all_primary_units_bits[25] = true;
            all_primary_units_bits[26] = true;
            all_primary_units_bits[27] = true;

            //tolerance format
            all_tolerance_format_bits = new BitArray(DimensionCharacteristics.STYLE_PARAM_COUNT, false);
            // Two separate runs: 28–33 and 66–71.
            all_tolerance_format_bits[28] = true;
            all_tolerance_format_bits[29] = true;
            all_tolerance_format_bits[30] = true;
            all_tolerance_format_bits[31] = true;
            all_tolerance_format_bits[32] = true;
            all_tolerance_format_bits[33] = true;
            all_tolerance_format_bits[66] = true;
            all_tolerance_format_bits[67] = true;
            all_tolerance_format_bits[68] = true;
            all_tolerance_format_bits[69] = true;
            all_tolerance_format_bits[70] = true;
            all_tolerance_format_bits[71] = true;

            // dual units 
            all_dual_units_bits = new BitArray(DimensionCharacteristics.STYLE_PARAM_COUNT, false);
            // Indices 34–42; the unit options mediator below takes only part of this run.
            all_dual_units_bits[34] = true;
            all_dual_units_bits[35] = true;
            all_dual_units_bits[36] = true;
            all_dual_units_bits[37] = true;
            all_dual_units_bits[38] = true;
            all_dual_units_bits[39] = true;
            all_dual_units_bits[40] = true;
            all_dual_units_bits[41] = true;
            all_dual_units_bits[42] = true;

            // arrows and leader
            all_arrows_bits = new BitArray(DimensionCharacteristics.STYLE_PARAM_COUNT, false);
            // Indices 1–6 plus 58 and 59; index 5 is removed again, but only from the copy used
            // for the dimension options mediator.
            all_arrows_bits[1] = true;
            all_arrows_bits[2] = true;
            all_arrows_bits[3] = true;
            all_arrows_bits[4] = true;
            all_arrows_bits[5] = true;
            all_arrows_bits[6] = true;
            all_arrows_bits[58] = true;
            all_arrows_bits[59] = true;

            // spacing
            all_spacing_control_bits = new BitArray(DimensionCharacteristics.STYLE_PARAM_COUNT, false);
            // Indices 7–11 plus 65 and 73, the highest index set anywhere in this class.
            all_spacing_control_bits[7] = true;
            all_spacing_control_bits[8] = true;
            all_spacing_control_bits[9] = true;
            all_spacing_control_bits[10] = true;
            all_spacing_control_bits[11] = true;
            all_spacing_control_bits[65] = true;    // outside spacing option
            all_spacing_control_bits[73] = true;

            // symbol bits
            all_symbol_bits = new BitArray(DimensionCharacteristics.STYLE_PARAM_COUNT, false);
            // Indices 14–18; these are folded into both the text-and-symbols set and the unit
            // options mediator set.
            all_symbol_bits[14] = true;
            all_symbol_bits[15] = true;
            all_symbol_bits[16] = true;
            all_symbol_bits[17] = true;
            all_symbol_bits[18] = true;


            // primary text
            all_primary_annotation_text_bits = new BitArray(DimensionCharacteristics.STYLE_PARAM_COUNT, false);
            // Indices 46–51.
            all_primary_annotation_text_bits[46] = true;
            all_primary_annotation_text_bits[47] = true;
            all_primary_annotation_text_bits[48] = true;
            all_primary_annotation_text_bits[49] = true;
            all_primary_annotation_text_bits[50] = true;
            all_primary_annotation_text_bits[51] = true;


            // dual text
            all_dual_annotation_text_bits = new BitArray(DimensionCharacteristics.STYLE_PARAM_COUNT, false);
            // Indices 52–57, directly after the primary text run.
            all_dual_annotation_text_bits[52] = true;
            all_dual_annotation_text_bits[53] = true;
            all_dual_annotation_text_bits[54] = true;
            all_dual_annotation_text_bits[55] = true;
            all_dual_annotation_text_bits[56] = true;
            all_dual_annotation_text_bits[57] = true;


            // text and symbols
            all_text_and_symbols_bits = new BitArray(DimensionCharacteristics.STYLE_PARAM_COUNT, false);
            // Own indices 12, 13, 43–45 and 72, before the symbol indices are merged in.
            all_text_and_symbols_bits[12] = true;
            all_text_and_symbols_bits[13] = true;
            all_text_and_symbols_bits[43] = true;
            all_text_and_symbols_bits[44] = true;
            all_text_and_symbols_bits[45] = true;
            all_text_and_symbols_bits[72] = true;
            // BitArray.Or changes the receiver in place and returns it, so this assignment keeps
            // the same instance, now also holding 14–18; all_symbol_bits itself is unchanged.
            all_text_and_symbols_bits = all_text_and_symbols_bits.Or(all_symbol_bits);

            // all_dimension_options_mediator
            all_dimension_options_mediator_bits = new BitArray(DimensionCharacteristics.STYLE_PARAM_COUNT, false);
            all_dimension_options_mediator_bits[12] = true;
            all_dimension_options_mediator_bits[13] = true;
            // Reads the spacing set through its property, which already holds the array filled
            // above. Placing this before the spacing block would pass null, and Or would throw.
            // The result so far is 7–13, 65 and 73.
            all_dimension_options_mediator_bits = all_dimension_options_mediator_bits.Or(ALL_SPACING_CONTROL_BITS);
            // Parameter 5 should be unaccessable from the dimension options, since it's also 
            // accessable from the arrow options
            BitArray param_5_array = new BitArray(all_arrows_bits);
            // The BitArray copy constructor gives an independent array, so clearing bit 5 leaves
            // all_arrows_bits intact. The mediator gains 1–4, 6, 58 and 59, ending as 1–4, 6–13,
            // 58, 59, 65 and 73.
            param_5_array[5] = false;
            all_dimension_options_mediator_bits = all_dimension_options_mediator_bits.Or(param_5_array);

            // all unit_mediator
            all_unit_options_mediator_bits = new BitArray(DimensionCharacteristics.STYLE_PARAM_COUNT, false);
            // Takes 34–38, 41 and 42 from the dual units run, leaving out 39 and 40.
            all_unit_options_mediator_bits[34] = true;
            all_unit_options_mediator_bits[35] = true;
            all_unit_options_mediator_bits[36] = true;
            all_unit_options_mediator_bits[37] = true;
            all_unit_options_mediator_bits[38] = true;
            all_unit_options_mediator_bits[41] = true;
            all_unit_options_mediator_bits[42] = true;
            // Adds the symbol indices 14–18 in place.
            all_unit_options_mediator_bits = all_unit_options_mediator_bits.Or(all_symbol_bits);

            // Copy of the primary units set, so that the clear below does not touch
            // all_primary_units_bits.
            BitArray param_19_not_20_array = new BitArray(all_primary_units_bits);
            // Removes index 26 from the copy only. After the Or, the unit mediator holds 14–25,
            // 27, 34–38, 41 and 42.
            param_19_not_20_array[26] = false;  // no access to parameter 20 for mediator; but can access it through
            // the main dimension style unit option section.
            all_unit_options_mediator_bits = all_unit_options_mediator_bits.Or(param_19_not_20_array);


            // foreshortened
            all_foreshortened_mediator_bits = new BitArray(DimensionCharacteristics.STYLE_PARAM_COUNT, false);
            // Indices 61–64; they are set out of ascending order, which does not change the
            // result.
            all_foreshortened_mediator_bits[61] = true;
            all_foreshortened_mediator_bits[62] = true;
            all_foreshortened_mediator_bits[64] = true;
            all_foreshortened_mediator_bits[63] = true;

            // dimension style bits
            all_dimension_style_bits = new BitArray(DimensionCharacteristics.STYLE_PARAM_COUNT, false);
            // Starts all false and ORs each category in turn; text and symbols already carries
            // 14–18. The two annotation-text sets are not added, so the union is 1–45, 58, 59 and
            // 61–73, leaving 0, 46–57 and 60 clear.
            all_dimension_style_bits = all_dimension_style_bits.Or(all_primary_units_bits);
            all_dimension_style_bits = all_dimension_style_bits.Or(all_tolerance_format_bits);
            all_dimension_style_bits = all_dimension_style_bits.Or(all_dual_units_bits);
            all_dimension_style_bits = all_dimension_style_bits.Or(all_arrows_bits);
            all_dimension_style_bits = all_dimension_style_bits.Or(all_spacing_control_bits);
            all_dimension_style_bits = all_dimension_style_bits.Or(all_text_and_symbols_bits);
            all_dimension_style_bits = all_dimension_style_bits.Or(all_foreshortened_mediator_bits);

        }

       /// <summary>
       /// Each property returns the same array instance on every call. BitArray's And, Or, Xor and
       /// Not modify their receiver, so combining sets without first copying with new BitArray(...)
       /// changes the shared set for every later reader.
       /// </summary>
       public static BitArray ALL_PRIMARY_UNITS_BITS
        {
            get { return all_primary_units_bits; }
        }

        public static BitArray ALL_TOLERANCE_FORMAT_BITS
        {
            get { return all_tolerance_format_bits; }
        }

        public static BitArray ALL_DUAL_UNITS_BITS
        {
            get { return all_dual_units_bits; }
        }

        public static BitArray ALL_ARROWS_BITS
        {
            get { return all_arrows_bits; }
        }

        public static BitArray ALL_SPACING_CONTROL_BITS
        {
            get { return all_spacing_control_bits; }
        }

        public static BitArray ALL_SYMBOL_BITS
        {
            get { return all_symbol_bits; }
        }

        public static BitArray ALL_PRIMARY_ANNOTATION_TEXT_BITS
        {
            get { return all_primary_annotation_text_bits; }
        }

        public static BitArray ALL_DUAL_ANNOTATION_TEXT_BITS
        {
            get { return all_dual_annotation_text_bits; }
        }

        public static BitArray ALL_TEXT_AND_SYMBOLS_BITS
        {
            get { return all_text_and_symbols_bits; }
        }

        public static BitArray ALL_DIMENSION_OPTIONS_MEDIATOR_BITS
        {
            get { return all_dimension_options_mediator_bits; }
        }

        public static BitArray ALL_UNIT_OPTIONS_MEDIATOR_BITS
        {
            get { return all_unit_options_mediator_bits; }
        }

        public static BitArray ALL_FORESHORTENED_MEDIATOR_BITS
        {
            get { return all_foreshortened_mediator_bits; }
        }

        public static BitArray ALL_DIMENSION_STYLE_BITS
        {
            get { return all_dimension_style_bits; }
        }

    }  // end public static class

}
