/*
 * Declares geometry queries shared by faces and edges, along with bit flags that classify surface
 * and curve types.
 */
namespace com.renvonix.topology
{
	using com.renvonix.geometry;
	using com.renvonix.net;
	using com.renvonix.utils;

	public struct IGeometrySource_Fields
	{
		/// <summary>
		/// Each flag is a distinct power of two, with surfaces from 0x1 to 0x10 and curves from
		/// 0x100 to 0x400, so flags can be OR'd into one mask: plane plus sphere gives 0x5, and
		/// masking with 0xff keeps only the surface bits.
		/// </summary>
		public const int PLANE_SURFACE_GEOMETRY_TYPE = 0x1;
		public const int CONE_SURFACE_GEOMETRY_TYPE = 0x2;
		public const int SPHERE_SURFACE_GEOMETRY_TYPE = 0x4;
		public const int TORUS_SURFACE_GEOMETRY_TYPE = 0x8;
		public const int SPLINE_SURFACE_GEOMETRY_TYPE = 0x10;
		public const int STRAIGHT_CURVE_GEOMETRY_TYPE = 0x100;
		public const int ELLIPSE_CURVE_GEOMETRY_TYPE = 0x200;
		public const int SPLINE_CURVE_GEOMETRY_TYPE = 0x400;
	}

	public interface IGeometrySource
	{
		PlaneXYZ NormalPlane {get;}
		ConeXYZ Cone {get;}
		ToroidXYZ Toroid {get;}
		double RadiusRatio {get;}
		double MajorRadius {get;}
		bool Circular {get;}
		bool Conical {get;}
		bool Cylindrical {get;}
		PointXYZ Center {get;}
		bool Spherical {get;}
		bool Toroidal {get;}
		/// <summary>
		/// The overload takes a normalize flag and an orienting face, while the parameterless form
		/// below takes neither.
		/// </summary>
		AxisXYZ getSymmetryAxis(bool normalizeOrigin, IFace orientingFace);
		AxisXYZ getSymmetryAxis();
		bool hasNormalPlane();
		bool hasSymmetryAxis();
		bool hasRay();
		RayXYZ getRay();
	}
}
