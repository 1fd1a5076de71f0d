/*
 * Declares the settings of a surface-positioning transform on top of IPositionSurfaceBase: type,
 * mode, offset, angle, axis locations, source and target coordinates, a comment and a mode-change
 * event. The companion struct holds int codes 0 to 2 and 0 to 3, with -1 as undefined, plus a
 * default offset, a default angle and a localized new-transform label.
 */
using com.renvonix.geometry;

namespace com.renvonix.design
{
	public partial interface IPositionSurfaceTransform : IPositionSurfaceBase
	{
		int TransformType {get; set;}
		bool UseProtoScaling {get; set;}
		double SurfaceOffset {get; set;}
		AngleUV SurfaceAngle {get; set;}
		AxisLocatedUV TransformAxisLocation {get; set;}
		AxisLocatedUV SourceAxisLocation {get; set;}
		PointUV SourceCoordinates { get; set; }
		PointUV TargetCoordinates { get; set; }
		int defaultWorkingMode {get; set;}
		int Mode {get; set;}
		event ValueChangedCallback modeChanged;

		string Comment {get; set;}
	}

	public struct IPositionSurfaceTransform_Fields{

		public const int FREE_DRAG = 0;
		public const int PRECISE_MOVE = 1;
		public const int PRECISE_ROTATE = 2;

		public const int AXIS_AND_OFFSET = 0;
		public const int PLANAR = 1;
		public const int COORDINATES = 2;
		public const int AXIS_AND_ANGLE = 3;
		public const int UNDEFINED = -1;

		public static double DEFAULT_OFFSET = 0;
		public static AngleUV DEFAULT_ANGLE = AngleUV.ZERO;
		public static string NEW_TRANSFORM = com.renvonix.executive.locale.LString.getLocalizedString ("NEW_TRANSFORM");
	}
}
