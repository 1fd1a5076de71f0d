/*
 * String keys and integer modes for measurement results. The strings label subject types, geometry
 * kinds and measured quantities, and the integers pick a measurement mode and type. The strings
 * are compared as exact text, so spaces, underscores and case matter, and a value does not always
 * match its constant's name.
 */
using System;



using com.renvonix.geometry;



namespace com.renvonix.measure {
/**
 * IConstants.
 *
 * @version   V1.0 October 01, 1999
 */
public struct IMeasurementToolConstants {
	public const String SURFACE = "SURFACE";
	public const String POINT = "POINT";
	public const String EDGE = "EDGE";
	public const String FACE = "FACE";
	public const String VERTEX = "VERTEX";
	public const String PLANE = "PLANE";
	public const String AXIS = "AXIS";
	public const String PART = "PART";
	public const String ASSEMBLY = "ASSEMBLY";
	/// <summary>
	/// The key text is TYPE, and START_POINT below is just START, so matching must use the values,
	/// not the constant names.
	/// </summary>
	public const String SUBJECT_TYPE = "TYPE";
	public const String START_POINT = "START";
	public const String END_POINT = "END";
	public const String CENTER_POINT = "CENTER";
	public const String LENGTH = "LENGTH";
	/// <summary>
	/// Totals are not spelled alike: TOTAL LENGTH and TOTAL AREA use spaces, while TOTAL_DISTANCE
	/// and TOTAL_ANGLE use underscores.
	/// </summary>
	public const String TOTAL_LENGTH = "TOTAL LENGTH";
	public const String SURFACE_AREA = "SURFACE AREA";
	public const String TOTAL_AREA = "TOTAL AREA";
	public const String PERIMETER = "PERIMETER";
	public const String OUTER_PERIMETER = "OUTER_PERIMETER";
	public const String INNER_PERIMETER = "INNER_PERIMETER";
	/// <summary>
	/// The X, Y and Z deltas are short keys, while DELTA_U and DELTA_V carry a DOM_ prefix, so the
	/// two sets follow no common pattern.
	/// </summary>
	public const String DELTA_X = "DX";
	public const String DELTA_Y = "DY";
	public const String DELTA_Z = "DZ";
	public const String DELTA_U = "DOM_DELTA_U";
	public const String DELTA_V = "DOM_DELTA_V";
	public const String CIRCUMFERENCE = "CIRCUMFERENCE";
	public const String EDGE_TYPE_STRAIGHT = "STRAIGHT";
	public const String EDGE_TYPE_CIRCLE = "CIRCULAR EDGE";
	public const String EDGE_TYPE_CIRCULAR_ARC = "CIRCULAR ARC";
	public const String EDGE_TYPE_ELLIPSE = "ELLIPTICAL EDGE";
	public const String EDGE_TYPE_ELLIPTICAL_ARC = "ELLIPTICAL ARC";
	/// <summary>
	/// Shares the text SPLINE with SPLINE below, and the two SUBSTITUTE constants share a value
	/// too, so a key alone cannot show which constant produced it.
	/// </summary>
	public const String EDGE_TYPE_BSPLINE = "SPLINE";
	public const String EDGE_TYPE_SUBSTITUTE = "SUBSTITUTE";
	public const String FACE_TYPE_PLANAR = "PLANAR";
	public const String FACE_TYPE_SPHERICAL = "SPHERICAL";
	public const String FACE_TYPE_CYLINDRICAL = "CYLINDRICAL";
	public const String FACE_TYPE_CONICAL = "CONICAL";
	public const String FACE_TYPE_TOROIDAL = "TOROIDAL";
	public const String FACE_TYPE_NONPLANAR = "NON-PLANAR";
	public const String FACE_TYPE_SUBSTITUTE = "SUBSTITUTE";
	public const String RADIUS = "RADIUS";
	public const String DIAMETER = "DIAMETER";
	public const String MAJOR_RADIUS = "MAJOR RADIUS";
	public const String MINOR_RADIUS = "MINOR RADIUS";
	public const String HEIGHT = "HEIGHT";
	public const String ORIGIN = "ORIGIN";
	public const String DIRECTION = "DIRECTION";
	public const String NORMAL_DIRECTION = "NORMAL DIRECTION";
	public const String U_DIRECTION = "U DIRECTION";
	public const String V_DIRECTION = "V DIRECTION";
	public const String DISTANCE = "DISTANCE";
	public const String TOTAL_DISTANCE = "TOTAL_DISTANCE";
	public const String ANGLE = "ANGLE";
	public const String TOTAL_ANGLE = "TOTAL_ANGLE";
	public const String CIRCULARARC = "CIRCULARARC";
	public const String CIRCLE = "CIRCLE";
	public const String ELLIPSE = "ELLIPSE";
	public const String ELLIPTICALARC = "ELLIPTICALARC";
	public const String SPLINE = "SPLINE";
	public const String LINE = "LINE";
	public const String NODE = "NODE";
	public const String VOLUME = "VOLUME";
	public const String MASS = "MASS";
	public const String CENTER_OF_MASS = "CENTER OF MASS";
	public const String PRINCIPAL_AXIS_X = "PRINCIPAL AXIS X";
	public const String PRINCIPAL_AXIS_Y = "PRINCIPAL AXIS Y";
	public const String PRINCIPAL_AXIS_Z = "PRINCIPAL AXIS Z";
	public const String FACES = "FACES";
	public const String EDGES = "EDGES";
	public const String VERTICIES = "VERTICIES";
	public const String PARTS = "PARTS";
	public const String UNIQUE_PARTS = "UNIQUE PARTS";
	public const String MOMENTS_OF_INERTIA = "MOMENTS OF INERTIA";
	public const String PRINCIPAL_MOMENTS_OF_INERTIA = "PRINCIPAL MOMENTS OF INERTIA";
	public const String OPEN_EDGE = "OPEN EDGE";
	public const String CLOSED_EDGE = "CLOSED EDGE";
	public const String COMPOSITE_FIGURE = "COMPOSITE FIGURE";
	/// <summary>
	/// Modes run 1 to 3 and types 1 to 2; values differ only within a group, so CHAIN and LINEAR
	/// are both 1.
	/// </summary>
	public const int	MEASUREMENT_MODE_CHAIN = 1;
	public const int MEASUREMENT_MODE_PAIRS = 2;
	public const int	MEASUREMENT_MODE_FROMFIRST = 3;
	public const int	MEASUREMENT_TYPE_LINEAR	= 1;
	public const int	MEASUREMENT_TYPE_ANGULAR	= 2;
}
}
