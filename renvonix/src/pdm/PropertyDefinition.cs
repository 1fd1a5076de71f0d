using com.renvonix.engineering;

namespace com.renvonix.pdm
{
    /// <summary>
    /// Design-side data types of PDM property definitions, as the engineering property data
    /// types (IEngineeringProperties.DATA_TYPE_*) that EngineeringProperty validates.
    /// </summary>
    public static class PropertyDefinition
    {
        public const int TEXT_TYPE = IEngineeringProperties.DATA_TYPE_TEXT;
        public const int INTEGER_TYPE = IEngineeringProperties.DATA_TYPE_INTEGER;
        public const int REAL_TYPE = IEngineeringProperties.DATA_TYPE_PRECISION;
        public const int DATE_TIME_TYPE = IEngineeringProperties.DATA_TYPE_DATE;
        public const int ITEM_MULTI_SELECT_LIST_TYPE = IEngineeringProperties.DATA_TYPE_SINGLE_SELECT;
        public const int ITEM_MULTILINE_SELECT_LIST_TYPE = IEngineeringProperties.DATA_TYPE_MULTI_SELECT;
        public const int ITEM_MULTLINE_TEXT_TYPE = IEngineeringProperties.DATA_TYPE_MULTILINETEXT;
    }
}
