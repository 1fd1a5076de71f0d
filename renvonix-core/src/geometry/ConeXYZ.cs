/*
 * Describes a cone by an axis, a major axis vector whose length is the radius, a radius ratio and
 * the cosine and sine of its angle, and intersects rays with it by solving a quadratic along the
 * ray. A ratio of magnitude 1 marks the cone as a cylinder. Start, end and centroid are all the
 * axis origin, and no mesh data is produced.
 */
using System;

namespace com.renvonix.geometry
{
	/// <summary>
	/// Summary description for ConeXYZ.
	/// </summary>
	public class ConeXYZ : FigureXYZ
	{
		private AxisXYZ axis;
		private VectorXYZ majorAxisVector;
		private double radiusRatio;
		private double cosine;
		private double sine;
		public virtual AxisXYZ Axis
		{
			get
			{
				return axis;
			}
		}

		public override PointXYZ Centroid
		{
			get
			{
				return axis.origin;
			}
		}
		public virtual double Cosine
		{
			get
			{
				return cosine;
			}
		}

		public virtual VectorXYZ MajorAxisVector
		{
			get
			{
				return majorAxisVector;
			}
		}

		public virtual double RadiusRatio
		{
			get
			{
				return radiusRatio;
			}
		}

		public virtual double Radius
		{
			get
			{
				return majorAxisVector.Length;
			}
		}
		public virtual double Sine
		{
			get
			{
				return sine;
			}
		}
		/// <summary>
		/// Example: a radius ratio of -1.0000001 differs from 1 in magnitude by under 1e-06, so it
		/// counts as a cylinder.
		/// </summary>
		public virtual bool Cylinder
		{
			get
			{
				// Returns true only for ratios with absolute value near 1.
				return Math.Abs(Math.Abs(radiusRatio) - 1) < 1e-06;
			}
		}

		public ConeXYZ(PointXYZ origin, VectorXYZ directionVector, VectorXYZ majorAxisVector, double radiusRatio, double cosine, double sine)
			: this(new AxisXYZ(origin, directionVector), majorAxisVector, radiusRatio, cosine, sine)
		{ }


		public ConeXYZ(AxisXYZ axis, VectorXYZ majorAxisVector, double radiusRatio, double cosine, double sine)
		{
			this.axis = axis;
			this.majorAxisVector = majorAxisVector;
			this.radiusRatio = radiusRatio;
			this.cosine = cosine;
			this.sine = sine;
		}


		/// <summary>
		/// Only the axis and major axis vector move; radius ratio, cosine and sine are kept as they
		/// are.
		/// </summary>
		public override void applyTransform(TransformXYZ transform)
		{
			if (transform.Identity)
				return;

			axis = transform.transform(axis);
			majorAxisVector = transform.transform(majorAxisVector);
		}

		public override FigureXYZ copy()
		{
			return new ConeXYZ(Axis, MajorAxisVector, RadiusRatio, Cosine, Sine);
		}


		public override object Clone()
		{
			return copy();
		}


		public virtual void dump()
		{
			Console.WriteLine("Origin " + axis.origin);
			Console.WriteLine("Direction " + axis.direction);
			Console.WriteLine("Radius Ratio " + radiusRatio);
			Console.WriteLine("Cosine " + cosine);
			Console.WriteLine("Sine " + sine);
		}


		/// <summary>
		/// The doubles are compared exactly, so values that differ only by rounding are unequal.
		/// </summary>
		public override bool Equals(object other)
		{
			if (!(other is ConeXYZ))
				return false;

			ConeXYZ otherCone = (ConeXYZ)other;
			return axis.Equals(otherCone.Axis) &&
			   majorAxisVector.Equals(otherCone.MajorAxisVector) &&
			   radiusRatio == otherCone.RadiusRatio &&
			   cosine == otherCone.Cosine &&
			   sine == otherCone.Sine;
		}


		public override void generateMeshData()
		{
		}

		public override PointXYZ getEnd()
		{
			return axis.origin;
		}

		/*
		 * Intersects a ray with this cone.
		 * @return number of intersections (0 - 2) and setting passed in points with the values
		 * of the intersection points. 
		 */
		public virtual int getRayIntersectXYZ(RayXYZ ray, PointHolderXYZ point1, out bool isPositive1,
			PointHolderXYZ point2, out bool isPositive2) {

			isPositive1 = true;
			isPositive2 = true;

			PointXYZ p = ray.start;
			VectorXYZ v = ray.Vector.normalize();

			// The cone's angle is recovered from the stored sine.
			double angle = Math.Asin(sine);
			double length = majorAxisVector.Length;
			VectorXYZ va = axis.direction.normalize();
			// q is the apex: the axis origin moved back along the unit axis by radius /
			// tan(angle). Example: sine 0.6 gives tan 0.75, so a radius of 3 puts the apex 4 units
			// behind the origin.
			PointXYZ q = axis.origin.asVector().subtract(va.scale(length / Math.Tan(angle))).asPoint();
			VectorXYZ w = p.asVector().subtract(q.asVector());

			// a, b and c are the diagonal entries of the matrix va·vaᵀ − cos²·I; the products i·j,
			// i·k and j·k below are its off-diagonal entries.
			double a = Math.Pow(va.x, 2) - Math.Pow(Math.Cos(angle), 2);
			double b = Math.Pow(va.y, 2) - Math.Pow(Math.Cos(angle), 2);
			double c = Math.Pow(va.z, 2) - Math.Pow(Math.Cos(angle), 2);
			double d = v.x;
			double e = v.y;
			double f = v.z;
			double g = w.x;
			double h = w.y;
			double z = w.z;
			double i = va.x;
			double j = va.y;
			double k = va.z;

			// With that matrix M, tk = wᵀMw, tj = vᵀMw and ti = vᵀMv. Points on the ray then
			// satisfy ti·t² + 2·tj·t + tk = 0, where t is distance along the unit direction v.
			double tk = Math.Pow(g, 2) * a + Math.Pow(h, 2) * b + Math.Pow(z, 2) * c + 2 * (g * h) * (i * j) + 2 * (g * z) * (i * k) + 2 * (h * z) * (j * k);
			double tj = d * g * a + e * h * b + f * z * c + e * g * (j * i) + f * g * (k * i) + d * h * (i * j) + f * h * (k * j) + d * z * (i * k) + e * z * (j * k);
			double ti = Math.Pow(d, 2) * a + Math.Pow(e, 2) * b + Math.Pow(f, 2) * c + 2 * (d * e) * (i * j) + 2 * (d * f) * (i * k) + 2 * (e * f) * (j * k);

			if (Math.Abs(ti) > 1e-06) {
				/// Maximum number of intersection points according to analytical geometry
				/// is two.
				double tk1;
				PointXYZ p0, p1;

				// General quadratic, standard form, solve with quadratic formula

				// If the linear term is zero, the solutions are symmetric
				if (Math.Abs(tj) < 1e-06) {
					// When tk is also near zero, no points are reported.
					if (Math.Abs(tk) < 1e-06)
						return 0;

					// With tj at 0 the roots are ±sqrt(-tk / ti).
					tk1 = -tk / ti;
					if (tk1 > 0) {
						double tkcos = Math.Sqrt(tk1);
						p0 = p.asVector().add(v.normalize().scale(tkcos)).asPoint();
						point1.setPoint(p0);
						isPositive1 = true;

						p1 = p.asVector().add(v.normalize().scale(-tkcos)).asPoint();
						point2.setPoint(p1);
						isPositive2 = false;
						return 2;
					} else {
						return 0; // imaginary solution (numbers)
					}
				}

				// Otherwise is the general case, the equations yield imaginary numbers when the discriminant is negative
				double disc = Math.Pow(tj, 2) - tk * ti;

				if (disc < 0)
					return 0;

				if (Math.Abs(disc) < 1e-06) {
					// There is single solution if the discriminant is zero
					double tu = -(tj / ti);
					PointXYZ pi = p.asVector().add(v.normalize().scale(tu)).asPoint(); // using direction vector
					point1.setPoint(pi);
					isPositive1 = true;

					return 1;
				} else if (disc > 0) {
					double tu1 = (-tj + Math.Sqrt(disc)) / ti;
					double tu2 = (-tj - Math.Sqrt(disc)) / ti;

					PointXYZ pu1 = p.asVector().add(v.normalize().scale(tu1)).asPoint();
					PointXYZ pu2 = p.asVector().add(v.normalize().scale(tu2)).asPoint();

					double d1 = Math.Abs(p.distance(pu1));
					double d2 = Math.Abs(p.distance(pu2));
					// The root nearer the ray start goes into point1. Each flag records whether
					// its parameter lies ahead of the start.
					if (d1 < d2) {
						point1.setPoint(pu1);
						isPositive1 = tu1 > 0;
						point2.setPoint(pu2);
						isPositive2 = tu2 > 0;
					} else {
						point1.setPoint(pu2);
						isPositive1 = tu2 > 0;
						point2.setPoint(pu1);
						isPositive2 = tu1 > 0;
					}

					return 2;
				}
			} else {
				/* the quadratic term is zero, so we solve
					the remaining linear equation.
				*/
				if (Math.Abs(tj) < 1e-06)
					return 0;

				// With ti near zero the equation is 2·tj·t + tk = 0, giving t = −tk / (2·tj).
				double tu = -tk / (2f * tj);
				PointXYZ pu = p.asVector().add(v.normalize().scale(tu)).asPoint();
				point1.setPoint(pu);
				isPositive1 = true;

				return 1;
			}
			return 0;
		}
        public override PointXYZ getStart()
        {
            return axis.origin;
        }
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
	}
}
