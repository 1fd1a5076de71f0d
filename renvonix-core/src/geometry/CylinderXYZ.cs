/*
 * Holds an infinite cylinder as an axis and radius. Rays are intersected by moving them into the
 * frame of the plane through the axis origin, solving a circle equation in local x and y, and
 * mapping the hits back to world space.
 */
using System;

namespace com.renvonix.geometry
{

	[Serializable]
	public sealed class CylinderXYZ
	{
		public AxisXYZ axis;
		public double radius;
		public CylinderXYZ(PlaneXYZ plane, double radius) : this(new AxisXYZ(plane.origin, plane.normal), radius)
		{
		}
		public CylinderXYZ(AxisXYZ axis, double radius)
		{
			this.axis = axis;
			this.radius = radius;

		}
		public override bool Equals(object obj)
		{
			if (!(obj is CylinderXYZ))
				return false;
			CylinderXYZ cyl = (CylinderXYZ)obj;
			return axis.Equals(cyl.axis) && radius == cyl.radius;
		}
		public override int GetHashCode()
		{
			return (int)(axis.GetHashCode() + radius * 1.5);
		}
		public PlaneXYZ Plane
		{
			get
			{
				return new PlaneXYZ(axis.origin, axis.direction);
			}
		}

		/*
		 * Intersects a ray with this cylinder.
		 * @return number of intersections (0 - 2) and setting passed in points with the values
		 * of the intersection points. 
		 */
		public int getRayIntersectXYZ(RayXYZ ray, PointHolderXYZ point1, out bool isPositive1,
			PointHolderXYZ point2, out bool isPositive2) {
			PlaneXYZ plane = Plane;
			// The inverse of the plane transform takes the ray into local coordinates. The
			// quadratic below ignores z, so the local z direction serves as the axis.
			RayXYZ r = plane.asTransform().invert().transform(ray);
			VectorXYZ v = r.Vector;
			PointXYZ p = r.start;
			isPositive1 = true;
			isPositive2 = true;

			// A ray with no local x or y component runs along the axis and gets no hits.
			if (Math.Abs(v.x) + Math.Abs(v.y) < 1e-06)
				return 0;

			double a = v.x * v.x + v.y * v.y;
			double b = 2 * (p.x * v.x + p.y * v.y);
			double c = p.x * p.x + p.y * p.y - radius * radius;

			double d = b * b - 4 * a * c;
			if (d < -1e-06) {
				return 0;
			}
			double t1, t2;
			// A discriminant within 1e-06 of zero is treated as one tangent hit, with t1 equal to
			// t2.
			if (d < 1e-06) {
				t1 = t2 = -b / 2 / a;
			} else {
				t1 = (-b + Math.Sqrt(d)) / 2 / a;
				t2 = (-b - Math.Sqrt(d)) / 2 / a;
			}

			// Points are ordered by parameter, smaller first. Example: radius 1 and a local ray
			// from (-2,0,0) along (1,0,0) give t1=3 and t2=1, so point1 is at x=-1.
			if (t1 < t2) {
				point1.setPoint(plane.asTransform().transform(p.add(v.scale(t1).asPoint())));
				point2.setPoint(plane.asTransform().transform(p.add(v.scale(t2).asPoint())));
				isPositive1 = t1 >= 0;
				isPositive2 = t2 >= 0;
			} else {
				point1.setPoint(plane.asTransform().transform(p.add(v.scale(t2).asPoint())));
				point2.setPoint(plane.asTransform().transform(p.add(v.scale(t1).asPoint())));
				isPositive1 = t2 >=0;
				isPositive2 = t1 >= 0;
			}

			// if 1, then one point (return 1) else 2 (return 2)
			return t1 == t2 ? 1 : 2;
		}
	}
}
