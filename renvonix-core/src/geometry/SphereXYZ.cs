/*
 * Models a sphere by its center and radius, with value equality and ray intersection.
 * getRayIntersectXYZ solves the ray-sphere quadratic and writes the hit points into holders the
 * caller supplies, smaller parameter first.
 */
using System;

namespace com.renvonix.geometry
{
	[Serializable]
	public sealed class SphereXYZ
	{
		public readonly PointXYZ center;

		public readonly double radius;

		public SphereXYZ(PointXYZ center, double radius)
		{
			this.center = center;
			this.radius = radius;
		}

		public override bool Equals(object obj)
		{
			if (!(obj is SphereXYZ))
			{
				return false;
			}
			SphereXYZ sphereXYZ = (SphereXYZ)obj;
			return center.Equals(sphereXYZ.center) && radius == sphereXYZ.radius;
		}

		/// <summary>
		/// Substituting start + t·Vector into |P − center|² = radius² gives a·t² + b·t + c = 0. The
		/// result is 0 below a discriminant of −1E-06, 1 within 1E-06 of zero, else 2; a flag is
		/// true when its t ≥ 0. Example: start (0,0,−5), vector (0,0,1) and a unit sphere at the
		/// origin give t = 4 and 6, so the hits are (0,0,−1) and (0,0,1).
		/// </summary>
		public int getRayIntersectXYZ(RayXYZ ray, PointHolderXYZ point1, out bool isPositive1, PointHolderXYZ point2, out bool isPositive2)
		{
			isPositive1 = false;
			isPositive2 = false;
			VectorXYZ vector = ray.Vector;
			double dx = ray.start.x - center.x;
			double dy = ray.start.y - center.y;
			double dz = ray.start.z - center.z;
			double a = vector.x * vector.x + vector.y * vector.y + vector.z * vector.z;
			double b = 2.0 * (vector.x * dx + vector.y * dy + vector.z * dz);
			double c = dx * dx + dy * dy + dz * dz - radius * radius;
			double discriminant = b * b - 4.0 * a * c;
			if (discriminant < -1E-06)
			{
				return 0;
			}
			double t1;
			double t2;
			if (discriminant < 1E-06)
			{
				t1 = (t2 = -b / 2.0 / a);
			}
			else
			{
				t1 = (0.0 - b + Math.Sqrt(discriminant)) / 2.0 / a;
				t2 = (0.0 - b - Math.Sqrt(discriminant)) / 2.0 / a;
			}
			if (t1 < t2)
			{
				point1.setPoint(ray.start.add(vector.scale(t1).asPoint()));
				point2.setPoint(ray.start.add(vector.scale(t2).asPoint()));
				isPositive1 = t1 >= 0.0;
				isPositive2 = t2 >= 0.0;
			}
			else
			{
				point1.setPoint(ray.start.add(vector.scale(t2).asPoint()));
				point2.setPoint(ray.start.add(vector.scale(t1).asPoint()));
				isPositive1 = t2 >= 0.0;
				isPositive2 = t1 >= 0.0;
			}
			if (t1 == t2)
			{
				return 1;
			}
			return 2;
		}

		public override int GetHashCode()
		{
			return (int)((double)center.GetHashCode() + radius * 1.5);
		}
	}
}
