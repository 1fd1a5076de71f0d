/*
 * Default values for sketching: angle snap switches and step, extra snap angles, which constraints
 * are added automatically, real-time dimensioning, and the DOF callout and colour options. The
 * fields are static and writable, so any assignment changes the default for every later reader.
 */
using com.objectspace.jgl;

namespace com.renvonix.engineering
{
	public class SketchConstants
	{
		public static bool DEFAULT_SKETCH_POLAR_SNAP_ON = true;

		public static bool DEFAULT_INCRMNTL_SKETCH_ANGLE_SNAP_ON = true;

		public static double DEFAULT_INCRMNTL_SKETCH_ANGLE_SNAP = 15.0;

		public static bool DEFAULT_ADDTNL_SKETCH_ANGLE_SNAPS_ON = true;

		/// <summary>
		/// Starts empty and is one shared sequence, so anything added to it appears for every user
		/// of this default.
		/// </summary>
		public static Sequence DEFAULT_ADDTNL_SKETCH_ANGLE_SNAPS = new com.objectspace.jgl.Array();

		public static bool DEFAULT_SKETCH_ADD_HORIZONTAL_NODE_NODE_CONSTRAINT = false;

		public static bool DEFAULT_SKETCH_ADD_HORIZONTAL_LINES_CONSTRAINT = true;

		public static bool DEFAULT_SKETCH_ADD_VERTICAL_NODE_NODE_CONSTRAINT = false;

		public static bool DEFAULT_SKETCH_ADD_VERTICAL_LINES_CONSTRAINT = true;

		public static bool DEFAULT_SKETCH_ADD_CORADIAL_CONSTRAINT = true;

		public static bool DEFAULT_SKETCH_ADD_CONCENTRIC_CONSTRAINT = true;

		public static bool DEFAULT_SKETCH_ADD_COLLINEAR_CONSTRAINT = true;

		public static bool DEFAULT_SKETCH_ADD_EQUAL_CONSTRAINT = true;

		public static bool DEFAULT_SKETCH_ADD_TANGENT_CONSTRAINT = true;

		public static bool DEFAULT_SKETCH_ADD_PERPENDICULAR_CONSTRAINT = true;

		public static bool DEFAULT_SKETCH_ADD_PARALLEL_CONSTRAINT = true;

		public static bool DEFAULT_SKETCH_REAL_TIME_DIMENSIONING = true;

		public static bool DEFAULT_SKETCH_SHOW_DOF_CALLOUTS = false;

		public static bool DEFAULT_SKETCH_SHOW_DOF_COLOR = true;

		/// <summary>
		/// Only static members exist, so an instance carries no state.
		/// </summary>
		public SketchConstants()
		{
		}
	}
}
