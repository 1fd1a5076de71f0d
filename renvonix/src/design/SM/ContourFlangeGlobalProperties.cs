namespace com.renvonix.design.SM
{
	/// <summary>
	/// Compile-time default values for relief and side-bend settings of contour flanges.
	/// </summary>
	public class ContourFlangeGlobalProperties
	{
        //Global gages

        // relif type
        public const int reliefType = 0;
        // relief width
        public const double reliefWidth = 0.0;
        // relief depth
        public const double reliefDepth = 0.0;

        // match taper
        public const bool matchTaper = false;
        // trim side bends
        public const bool trimSideBends = false;
	}
}
