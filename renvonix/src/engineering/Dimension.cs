namespace com.renvonix.engineering
{
	/// <summary>
	/// Measurement ids of values shown by a dimension that are not one of its own measured
	/// values (tolerances and limits): they are plain positive values with no measurement id.
	/// </summary>
	public static class Dimension
	{
		public const int POSITIVE_DIMENSION_TYPE = DimensionUV.UNDEFINED_MEASUREMENT_ID;
	}
}
