/*
 * Integer codes for multi-edge flange miter types, running from 0 for none to 3 for closing both
 * bend and flat.
 */
namespace com.renvonix.design.SM
{
	public class MultiEdgeFlangeConstants
	{
		public MultiEdgeFlangeConstants() 
		{
		}

		public static int MITER_TYPE_NONE = 0;
		public static int MITER_TYPE_CLOSE_FLAT_PARTIAL = 1;
		public static int MITER_TYPE_CLOSE_FLAT_FULL = 2;
		public static int MITER_TYPE_CLOSE_BEND_AND_FLAT = 3;
	}
}
