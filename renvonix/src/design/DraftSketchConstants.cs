using com.renvonix.geometry;

namespace com.renvonix.design
{
	/// <summary>
	/// Draft angles are limited to the range from −60 to 60 degrees.
	/// </summary>
	public class DraftSketchConstants
	{
		/// <summary>Max Draft angle constant
		/// </summary>
		public static readonly AngleUV MAX_DRAFT_ANGLE = AngleUV.fromDegrees(60.0);
		
		/// <summary>Min Draft angle constant
		/// </summary>
		public static readonly AngleUV MIN_DRAFT_ANGLE = AngleUV.fromDegrees(- 60.0);
	}
}
