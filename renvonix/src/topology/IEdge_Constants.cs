/*
 * Integer codes for edge convexity, from 0 to 5, where 0 means undefined.
 */
namespace com.renvonix.topology
{
	public static class IEdge_Constants
	{
		public static readonly int EDGE_CONVEXITY_UNDEFINED = 0;
		public static readonly int EDGE_CONVEXITY_CONVEX = 1;
		public static readonly int EDGE_CONVEXITY_CONCAVE = 2;
		public static readonly int EDGE_CONVEXITY_CONVEX_SMOOTH = 3;
		public static readonly int EDGE_CONVEXITY_CONCAVE_SMOOTH = 4;
		public static readonly int EDGE_CONVEXITY_TANGENT = 5;
	}
}
