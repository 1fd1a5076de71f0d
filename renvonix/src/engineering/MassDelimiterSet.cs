using System;
using LString = com.renvonix.executive.locale.LString;

namespace com.renvonix.engineering
{
    /// <summary>   Collection of mass delimiters. </summary>
    ///
    /// <remarks>   C10 6/21/2023. </remarks>
    public class MassDelimiterSet : DelimiterSet
	{
		/// <summary>   Gets the default set. </summary>
		///
		/// <remarks>   C10 6/21/2023. </remarks>
		///
		/// <value> The default set. </value>
		protected internal override DelimiterSet DefaultSet
		{
			get
			{
				return DEFAULT_SET;
			}
		}

		/// <summary>
		/// Built on first use and then cached, so the localized names are those of the language
		/// active at that first use.
		/// </summary>
		private static DelimiterEntry[] unitTable = null;
		protected internal override DelimiterEntry[] DelimiterEntries
		{
			get
			{
				if ( unitTable == null )
				{
					// Each entry is a name, a factor to kilograms and a unit index. Several
					// spellings map to the same unit, and for duplicate names the first entry is
					// matched first.
					unitTable = new DelimiterEntry[] {
                        new DelimiterEntry(KILOGRAMS_STRING, 1.0, 400),
                        new DelimiterEntry(com.renvonix.executive.locale.LString.getLocalizedString( "DOM_KILOGRAMS" ) , 1.0, 400),
                        new DelimiterEntry(com.renvonix.executive.locale.LString.getLocalizedString( "DOM_KILOGRAM" ), 1.0, 400),
                        new DelimiterEntry(com.renvonix.executive.locale.LString.getLocalizedString( "DOM_KG_1" ), 1.0, 400),
                        new DelimiterEntry(com.renvonix.executive.locale.LString.getLocalizedString( "DOM_KG" ), 1.0, 400),

                        new DelimiterEntry(GRAMS_STRING, 0.001, DelimiterSet.GRAMS),
                        new DelimiterEntry(com.renvonix.executive.locale.LString.getLocalizedString( "DOM_GRAMS" ), 0.001, DelimiterSet.GRAMS),
                        new DelimiterEntry(com.renvonix.executive.locale.LString.getLocalizedString( "DOM_GRAM" ), 0.001, DelimiterSet.GRAMS),
                        new DelimiterEntry(com.renvonix.executive.locale.LString.getLocalizedString( "DOM_GRAMS_3" ), 0.001, DelimiterSet.GRAMS),
                        new DelimiterEntry(com.renvonix.executive.locale.LString.getLocalizedString( "DOM_GRAMS_1" ), 0.001, DelimiterSet.GRAMS),
                        new DelimiterEntry(com.renvonix.executive.locale.LString.getLocalizedString( "DOM_GRAMS_2" ), 0.001, DelimiterSet.GRAMS),

                        new DelimiterEntry(com.renvonix.executive.locale.LString.getLocalizedString( "DOM_GRAMS_2" ), 0.001, DelimiterSet.GRAMS),
                        new DelimiterEntry(LBM_STRING, 0.45359237, 402),
                        new DelimiterEntry(com.renvonix.executive.locale.LString.getLocalizedString( "DOM_LBS" ), 0.45359237, 402),
                        new DelimiterEntry(com.renvonix.executive.locale.LString.getLocalizedString( "DOM_LBS_1" ), 0.45359237, 402),
                        new DelimiterEntry(com.renvonix.executive.locale.LString.getLocalizedString( "DOM_LB" ), 0.45359237, 402),
                        new DelimiterEntry(com.renvonix.executive.locale.LString.getLocalizedString( "DOM_LB_1" ), 0.45359237, 402)
                    };
				}
				return unitTable;
			}
		}

        /// <summary>   Instantiates a mass delimiter set. </summary>
        ///
        /// <remarks>   C10 6/21/2023. </remarks>
        ///
        /// <param name="defaultUnitString">    The default unit string. </param>
        ///
        /// <seealso cref="DelimiterSet.DefaultUnitString"/>
        public MassDelimiterSet(String defaultUnitString)
            :base( KILOGRAMS_STRING )
		{
            // The base always starts from kilograms. resetDelimiters then applies the requested
            // default, which may be null, as it is for DEFAULT_SET.
            resetDelimiters( defaultUnitString );
        }

        /// <summary>   Makes a deep copy of this object. </summary>
        ///
        /// <remarks>   C10 6/21/2023. </remarks>
        ///
        /// <returns>   A copy of this object. </returns>
        public override DelimiterSet copy()
        {
            return new MassDelimiterSet(DefaultUnitString);
        }

        /// <summary>   Gets the internal unit index for unit options term. </summary>
        ///
        /// <remarks>   C10 6/21/2023. </remarks>
        ///
        /// <param name="index">    Zero-based index of the. </param>
        ///
        /// <returns>   The internal unit index for unit options term. </returns>
        public static int getInternalUnitIndexForUnitOptionsTerm(int index)
		{
			// Indexes below 10 are unit option offsets, so 2 maps to 402. Indexes of 10 or more
			// pass through only if they are valid mass units, and otherwise give -1.
			if ( index >= 10 )
			{
				return DelimiterSet.isValidMassUnits( index ) ? index : -1;
			}
			return index + 400;
		}

        public static readonly MassDelimiterSet DEFAULT_SET = new MassDelimiterSet(null);
    }
}
