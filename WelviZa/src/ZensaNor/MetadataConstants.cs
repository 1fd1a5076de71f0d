/*
 * Holds fixed numeric item definition ids and one property name string in static members, so other
 * code can refer to them by name.
 */
namespace ZensaNor
{
    public class MetadataConstants
    {
        /// <summary>
        /// These ids are public static fields, not const, so any code can reassign them at run
        /// time.
        /// </summary>
        public static long ITEM_DEFINITION_FILE = 2;
        public static long ITEM_DEFINITION_FOLDER = 3;
        public static long ITEM_DEFINITION_AD_PRT = 31;
        public static long ITEM_DEFINITION_AD_SMP = 32;
        public static long ITEM_DEFINITION_AD_ASM = 33;
        public static long ITEM_DEFINITION_AD_DRW = 34;
        public static long ITEM_DEFINITION_AD_BOM = 35;
        public static long ITEM_DEFINITION_AD_GLP = 36;
        public static long ITEM_DEFINITION_AD_SYM = 37;
        public static long ITEM_DEFINITION_AD_PCF = 38;
        public static long ITEM_DEFINITION_AD_SCF = 39;
        public static long ITEM_DEFINITION_FOLDER_CATEGORY_ID = 52;

        /// <summary>
        /// Property name strings are grouped in a nested class; unlike the ids, this value is
        /// const.
        /// </summary>
        public class PropertyNames
        {
            //Property names
            public const string PROPERTY_DISPLAY_NAME = "PDM_DisplayName~1~DisplayName";
        }
    }
}
