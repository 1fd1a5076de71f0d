/*
 * Winding codes: 0 for clockwise, 1 for counter-clockwise.
 */
namespace com.renvonix.geometry
{

	public struct IFigure_Fields
	{
		public static readonly int CLOCKWISE = 0;
		public static readonly int COUNTER_CLOCKWISE = 1;
	}
}
