namespace com.renvonix.engineering
{
	/// <summary>
	/// Characteristics of a dimension style. Each style parameter has an index below
	/// STYLE_PARAM_COUNT; DimStyleBitArray groups those indexes (0 to 73) into bit sets.
	/// </summary>
	public static class DimensionCharacteristics
	{
		public const int STYLE_PARAM_COUNT = DimensionUV.NUM_DIM_STYLE_BITS;
	}
}
