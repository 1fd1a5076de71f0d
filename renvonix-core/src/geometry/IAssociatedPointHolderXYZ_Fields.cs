/*
 * Status codes built from two flags, whether an associated point was found and whether it was
 * clipped: 0 and 1 mean found, 2 and 3 not found, and the odd values mean clipped.
 */
namespace com.renvonix.geometry
{
	public struct IAssociatedPointHolderXYZ_Fields
	{
		public static readonly int ASSOCIATED_POINT_FOUND_NOT_CLIPPED = 0;
		public static readonly int ASSOCIATED_POINT_FOUND_CLIPPED = 1;
		public static readonly int ASSOCIATED_POINT_NOT_FOUND_NOT_CLIPPED = 2;
		public static readonly int ASSOCIATED_POINT_NOT_FOUND_CLIPPED = 3;
	}
}
