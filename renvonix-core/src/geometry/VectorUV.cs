/*
 * Immutable 2D vector in UV space whose constructor snaps components within a per-instance epsilon
 * to zero. Arithmetic returns new instances, mostly built with the default UV_EPSILON. Angle work
 * goes through AngleUV, and the 2D cross product comes back as a VectorXYZ along z, which
 * isParallel and isPerpendicular build on.
 */
using System;

namespace com.renvonix.geometry
{
	[Serializable]
	public sealed class VectorUV
	{
		public const double UV_EPSILON = 1.0e-06;

		public static readonly VectorUV UNIT_NORMAL_U = new VectorUV(1.0, 0.0);
		public static readonly VectorUV UNIT_NORMAL_V = new VectorUV(0.0, 1.0);

		/// <summary>
		/// Snap threshold used by the constructor, asAngle and normalize; results of add, subtract,
		/// divide, reverse, scale(double) and the copy constructor get UV_EPSILON instead.
		/// </summary>
		private readonly double localEpsilon;
		public readonly double u, v;

		public VectorUV(double u, double v) : this(u, v, UV_EPSILON)
		{
		}

		public VectorUV(double u, double v, double localEpsilon)
		{
			this.localEpsilon = localEpsilon;
			// Example: new VectorUV(5e-7, 2) stores u = 0 because 5e-7 <= 1e-6, so later code sees
			// u either as exactly 0 or as larger than the epsilon.
			if (Math.Abs(u) <= localEpsilon)
			{
				u = 0.0;
			}
			if (Math.Abs(v) <= localEpsilon)
			{
				v = 0.0;
			}

			this.u = u;
			this.v = v;
		}

		public VectorUV(VectorUV copy) : this(copy.u, copy.v, UV_EPSILON)
		{
		}

		public VectorUV(PointUV startPoint, PointUV endPoint) : this(endPoint.u - startPoint.u, endPoint.v - startPoint.v, UV_EPSILON)
		{
		}

		public VectorUV add(VectorUV that)
		{
			return new VectorUV((u + that.u), (v + that.v));
		}

		public PointUV asPoint()
		{
			return new PointUV(u, v);
		}

		public AngleUV asAngle()
		{
			AngleUV answer = null;

			if (Math.Abs(u) > localEpsilon)
			{
				answer = AngleUV.fromTangent(v / u);
			}
			else
			{
				// A vertical or zero vector skips the slope: pointing up or zero gives
				// QUADRANT_II, pointing down gives QUADRANT_IV.
				answer = (v > 0.0 || Math.Abs(v) < localEpsilon) ? AngleUV.QUADRANT_II : AngleUV.QUADRANT_IV;
			}

			// One slope fits two opposite directions, so a negative u adds PI, and a non-negative
			// u with a clearly negative v adds TWO_PI. Example: (0, -1) takes QUADRANT_IV above
			// and then also gets TWO_PI here, because u is not negative.
			if (u < 0.0)
			{
				answer = answer.add(AngleUV.PI);
			}
			else if (v < 0.0 && Math.Abs(v) > localEpsilon)
			{
				answer = answer.add(AngleUV.TWO_PI);
			}

			return answer;
		}

		public static AngleUV AngleBetween(VectorUV vectorA, VectorUV vectorB)
		{
			AngleUV returnAngle = null;
			try
			{
				// asin implementation (per dr.math)
					//angleBetween( A, B )  =  arcsin( (Ax * By - Ay * Bx)/(|A| * |B|) )

				double xProd = vectorA.crossProduct(vectorB).Length;
				
				// Uses the cross product length, so the ratio is the sine of the angle and Asin
				// gives 0 to HALF_PI; (1,0) and (-1,0) give 0. Any exception is logged and null
				// returned.
				double cosAng =  (xProd) / (vectorA.Length * vectorB.Length);
				returnAngle = AngleUV.fromRadians(System.Math.Asin(cosAng));
				
			}
			catch(Exception)
			{
				System.Console.WriteLine("!!! --> EXCEPTION in AngleUV.AngleBetween() <-- !!! ");
			}
			return returnAngle;
		}

		public bool isPerpendicular(VectorUV that)
		{
			// (v, -u) is that vector turned a quarter turn, so perpendicularity becomes a parallel
			// test.
			VectorUV thatPerp = new VectorUV(that.v, -that.u);
			return isParallel(thatPerp);
		}

		public bool isParallel(VectorUV that)
		{
			return isParallel(that, 1.0e-10);
		}

		public bool isParallel(VectorUV that, double tolerance)
		{
			double a = this.LengthSquared;
			double b = that.LengthSquared;
			VectorXYZ c = this.crossProduct(that);

			// Squared cross length against tolerance squared times both squared lengths means |sin
			// angle| <= tolerance. A zero-length vector makes both sides 0, so it counts as
			// parallel to any vector.
			return c.dotProduct(c) <= tolerance * tolerance * a * b;
		}

		public VectorXYZ crossProduct(VectorUV that)
		{
			// Only z can be non-zero; it equals |A||B| times the sine of the signed angle from
			// this to that.
			return new VectorXYZ(0.0, 0.0, u * that.v - v * that.u);
		}

		public VectorUV divide(double divisor)
		{
			return new VectorUV(u / divisor, v / divisor);
		}

		public double dotProduct(VectorUV that)
		{
			return (u * that.u) + (v * that.v);
		}

		/// <summary>
		/// Tolerant comparison within UV_EPSILON per component, whereas the Equals override is
		/// exact.
		/// </summary>
		public bool equals(object obj)
		{
			return equals(obj, VectorUV.UV_EPSILON);
		}

		public override bool Equals(object obj)
		{
			return equals(obj, 0.0);
		}

		public override int GetHashCode()
		{
			// Truncates (u + v) * 1000, so (0.0015, 0) hashes to 1, and (1, 2) and (2, 1) share a
			// hash.
			return (int)((u + v) * 1000);
		}

		public double Length
		{
			get
			{
				return Math.Sqrt(LengthSquared);
			}
		}

		public double LengthSquared
		{
			get
			{
				return u * u + v * v;
			}
		}

		public VectorUV normalize()
		{
			double length = this.Length;

			// Below localEpsilon the vector counts as zero and UNIT_NORMAL_U comes back; an exact
			// length of 1 returns this same instance.
			if (!(Math.Abs(length) < localEpsilon))
			{
				if (length != 1.0)
				{
					return new VectorUV(u / length, v / length);
				}
				return this;
			}
			return UNIT_NORMAL_U;
		}

		public VectorUV reverse()
		{
			return new VectorUV(-u, -v);
		}

		public VectorUV perpendicular()
		{
			// Adds HALF_PI to the direction angle from asAngle and converts back through AngleUV.
			return this.asAngle().add(AngleUV.HALF_PI).asVector();
		}

		public VectorUV scale(double scaleFactor)
		{
			return new VectorUV(u * scaleFactor, v * scaleFactor);
		}

		public VectorUV scale(double scaleFactor, double localEpsilon)
		{
			return new VectorUV(u * scaleFactor, v * scaleFactor, localEpsilon);
		}

		public VectorUV subtract(VectorUV that)
		{
			return new VectorUV(u - that.u, v - that.v);
		}

		public override string ToString()
		{
			return "VectorUV(" + u + "," + v + ")";
		}

		public string toString(int valueWidth, int behindDecimal)
		{
			// formatNumber receives behindDecimal before valueWidth, the reverse of this method's
			// parameter order.
			return "VectorUV (" + com.renvonix.utils.ApplicationContext.formatNumber(u, behindDecimal, valueWidth) + ", " + com.renvonix.utils.ApplicationContext.formatNumber(v, behindDecimal, valueWidth) + ")";
		}
		
		private bool equals(object obj, double tolerance)
		{
			if (!(obj is VectorUV))
			{
				return false;
			}
			VectorUV that = (VectorUV)obj;
			// Absolute difference per component; a tolerance of 0 demands an exact match.
			return Math.Abs(this.u - that.u) <= tolerance && Math.Abs(this.v - that.v) <= tolerance;
		}
	}
}
