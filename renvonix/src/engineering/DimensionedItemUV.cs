namespace com.renvonix.engineering
{
	/// <summary>
	/// Placement values of a linear (2D) dimension: where its text sits (annotationPlacement) and
	/// where its dimension lines run relative to the extension lines (dimLinePlacement).
	/// </summary>
	public static class DimensionedItemUV
	{
		public const int TEXT_CENTER = DimensionStyle.ANNOTATION_PLACEMENT.PARALLEL;
		public const int TEXT_BELOW = DimensionStyle.ANNOTATION_PLACEMENT.HORIZONTAL;

		public const int DIM_LINE_PLACE_INSIDE = 0;
		public const int DIM_LINE_PLACE_OUTSIDE = 1;
		public const int DIM_LINE_PLACE_MIXED = 2;
	}
}
