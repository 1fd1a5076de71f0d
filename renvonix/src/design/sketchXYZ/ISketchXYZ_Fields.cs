/*
 * Three distinct integer codes, numbered 1 to 3, for creation choices.
 */
namespace com.renvonix.design.sketchXYZ
{
	public struct ISketchXYZ_Fields
	{
		public static readonly int CREATE_ONLY_NODES = 1;
		public static readonly int CREATE_SPLINE = 2;
		public static readonly int CREATE_LINES = 3;
	}
}
