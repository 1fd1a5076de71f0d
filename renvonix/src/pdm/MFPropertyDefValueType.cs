namespace com.renvonix.pdm
{
    /// <summary>
    /// Value type names of PDM property definitions, as the server names them
    /// (PDMConstants.PropertyValueDataTypes).
    /// </summary>
    public static class MFPropertyDefValueType
    {
        /// <summary>
        /// These are const so the PDMHelper switches can use them as case labels. Each value must
        /// stay distinct, or those switches stop compiling.
        /// </summary>
        public const string Text = PDMConstants.PropertyValueDataTypes.TEXT;
        public const string MultilineText = PDMConstants.PropertyValueDataTypes.MULTILINE_TEXT;
        public const string Integer = PDMConstants.PropertyValueDataTypes.INTEGER;
        public const string Real = PDMConstants.PropertyValueDataTypes.REAL;
        public const string DateTime = PDMConstants.PropertyValueDataTypes.DATE_TIME;
        public const string ItemSingleSelect = PDMConstants.PropertyValueDataTypes.SINGLE_SELECT;
        public const string ItemMultiSelect = PDMConstants.PropertyValueDataTypes.MULTI_SELECT;
    }
}
