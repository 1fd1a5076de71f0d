/*
 * Shared constants: result codes, with zero meaning success, and two observation adjectives built
 * once.
 */
using ObservationAdjective = com.renvonix.utils.ObservationAdjective;

namespace com.renvonix.design.sketchXYZ
{
	public struct ISketchXYZSession_Fields
	{
		public const int SUCCESS = 0;
		public const int DCM_FAILURE = 1;
		public const int DESIGN_FAILURE = 2;
		public static readonly ObservationAdjective FIX_GEOMETRY;
		public static readonly ObservationAdjective UNFIX_GEOMETRY;
		/// <summary>
		/// Runs once per type, before either adjective field is first read.
		/// </summary>
		static ISketchXYZSession_Fields()
		{
			FIX_GEOMETRY = new ObservationAdjective();
			UNFIX_GEOMETRY = new ObservationAdjective();
		}
	}
}
