namespace com.renvonix.geometry
{
	/// <summary>
	/// Marker shapes drawn by IntersectionFigureUV where two figures cross.
	/// </summary>
	public sealed class IntersectionPoint
	{
		public const int SHAPE_X = 0;
		public const int SHAPE_DOT_X = 1;
		public const int SHAPE_L = 2;
		public const int SHAPE_PLUS = 3;
		public const int SHAPE_STAR = 4;
	}
}
