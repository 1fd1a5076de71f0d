/*
 * Immutable 3D vector that keeps small components as given. EPSILON decides NullVector, while
 * EPSILON_NOR decides Equals and the default parallel test. Operations return new instances except
 * normalize on an exact unit vector. computeAxesFromZAxis derives two more axes from a Z
 * direction, and writeToStream and ReadFromStream move the three components in x, y, z order.
 */
using System;

namespace com.renvonix.geometry
{
	[Serializable]
	public sealed class VectorXYZ
	{
		/// <summary>
		/// EPSILON bounds the whole length for NullVector; EPSILON_NOR bounds each component
		/// difference in Equals and the sine in isParallel.
		/// </summary>
		public const double EPSILON = 1.0E-6;
		public const double EPSILON_NOR = 1.0E-10;

		public static readonly VectorXYZ UNIT_NORMAL_X = new VectorXYZ(1.0, 0.0, 0.0);
		public static readonly VectorXYZ UNIT_NORMAL_Y = new VectorXYZ(0.0,	1.0, 0.0);
		public static readonly VectorXYZ UNIT_NORMAL_Z = new VectorXYZ(0.0,	0.0, 1.0);

		public readonly double x, y, z;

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
				return x*x + y*y + z*z;
			}
		}

		public bool NullVector
		{
			get
			{
				// Tests the length, not single components: (1e-7, 1e-7, 0) has a length of about
				// 1.4e-7 and counts as null.
				return Length < EPSILON;
			}
		}

		/// <summary>
		/// Unlike VectorUV, nothing is snapped to zero here.
		/// </summary>
		public VectorXYZ(double x, double y, double z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public VectorXYZ(VectorXYZ copy) : this(copy.x, copy.y, copy.z)
		{
		}

		public VectorXYZ(PointXYZ startPoint, PointXYZ endPoint)
		{
			this.x = endPoint.x - startPoint.x;
			this.y = endPoint.y - startPoint.y;
			this.z = endPoint.z - startPoint.z;
		}

		public VectorXYZ add(VectorXYZ that)
		{
			return new VectorXYZ(this.x + that.x, this.y + that.y, this.z + that.z);
		}

		public PointXYZ asPoint()
		{
			return new PointXYZ(x, y, z);
		}

		public VectorXYZ divide(double divisor)
		{
			return new VectorXYZ(x/divisor, y/divisor, z/divisor);
		}

		public VectorXYZ crossProduct(VectorXYZ that)
		{
			return new VectorXYZ(y*that.z - that.y*z, z*that.x - that.z*x, x*that.y - that.x*y);
		}

		public double dotProduct(VectorXYZ that)
		{
			return x*that.x + y*that.y + z*that.z;
		}

		/// <summary>
		/// This assumes that the targetZaxis is normalized already
		/// </summary>
		/// <param name="targetZaxis"></param>
		/// <param name="xAxis"></param>
		/// <param name="yAxis"></param>
		public static void computeAxesFromZAxis(VectorXYZ targetZaxis, out VectorXYZ xAxis, out VectorXYZ yAxis)
		{
			xAxis = null;
			yAxis = null;

			// The input is normalized here regardless. The world axis with the smallest absolute
			// dot product is the least aligned with Z, so crossing with it keeps the result from
			// collapsing toward zero; ties go to X, then Y.
			VectorXYZ thisZNor = targetZaxis.normalize();
			double diffX = Math.Abs(thisZNor.dotProduct(UNIT_NORMAL_X));
			double diffY = Math.Abs(thisZNor.dotProduct(UNIT_NORMAL_Y));
			double diffZ = Math.Abs(thisZNor.dotProduct(UNIT_NORMAL_Z));

			if(diffX <= diffY && diffX <= diffZ)
			{
				xAxis = thisZNor.crossProduct(UNIT_NORMAL_X);
			}
			else if(diffY <= diffX && diffY <= diffZ)
			{
				xAxis = thisZNor.crossProduct(UNIT_NORMAL_Y);
			}
			else
			{
				xAxis = thisZNor.crossProduct(UNIT_NORMAL_Z);
			}
			// Neither result is normalized: xAxis has the length of the sine between Z and the
			// chosen world axis, and yAxis the same length. Example: Z = (0,0,1) picks X and gives
			// xAxis (0,1,0), yAxis (-1,0,0).
			yAxis = thisZNor.crossProduct(xAxis);
		}

		public override bool Equals(object obj)
		{
			if (!(obj is VectorXYZ))
			{
				return false;
			}
			VectorXYZ that = (VectorXYZ) obj;
			// Each component must lie within EPSILON_NOR (1e-10), far tighter than the EPSILON
			// used by NullVector.
			return Math.Abs(this.x - that.x) <= EPSILON_NOR && Math.Abs(this.y - that.y) <= EPSILON_NOR && Math.Abs(this.z - that.z) <= EPSILON_NOR;
		}

		public AngleUV findAngle(VectorXYZ that)
		{
			double crossX = y*that.z - z*that.y;
			double crossY = z*that.x - x*that.z;
			double crossZ = x*that.y - y*that.x;

			// atan2 of cross length and dot product spans 0 to PI, so obtuse angles survive;
			// (1,0,0) and (-1,0,0) give PI. A zero vector gives atan2(0,0) = 0.
			return AngleUV.fromRadians(Math.Abs(Math.Atan2(Math.Sqrt(crossX * crossX + crossY * crossY + crossZ * crossZ), dotProduct(that))));
		}

		public override int GetHashCode()
		{
			// Truncates (x + y + z) * 1000; for example (0.5, 0.25, 0) hashes to 750.
			return (int)((x + y + z) * 1000);
		}

		public bool isParallel(VectorXYZ that)
		{
			return isParallel(that, EPSILON_NOR);
		}

		public bool isParallel(VectorXYZ that, double tolerance)
		{
			double a = this.LengthSquared;
			double b = that.LengthSquared;
			VectorXYZ c = this.crossProduct(that);
			// Same test as VectorUV.isParallel: |sin angle| <= tolerance, and a zero vector counts
			// as parallel to any vector.
			return c.dotProduct(c) <= tolerance * tolerance * a * b;
		}

		public VectorXYZ negate()
		{
			return new VectorXYZ(-x, -y, -z);
		}

		public VectorXYZ normalize()
		{
			double length = this.Length;
			// Exact comparisons: a unit vector returns this, and a zero vector returns a zero copy
			// instead of dividing; anything else is divided by its length.
			if (length == 1.0)
			{
				return this;
			}
			else if (length == 0.0)
			{
				return new VectorXYZ(x, y, z);
			}
			return new VectorXYZ(x/length, y/length, z/length);
		}

		public VectorXYZ perpendicular()
		{
			// Builds a vector whose dot product with this one is zero, without normalizing:
			// (1,0,0) gives (0,0,1) and (0,2,3) gives (0,-1.5,1). A zero vector returns null.
			if (x != 0.0)
			{
				return new VectorXYZ(-z/x, 0.0, 1.0);
			}
			else if (y != 0.0)
			{
				return new VectorXYZ(0.0, -z/y, 1.0);
			}
			else if (z != 0.0)
			{
				return new VectorXYZ(1.0, 0.0, -x/z);
			}
			return null;
		}

		public VectorXYZ reverse()
		{
			// Gives the same result as negate.
			return new VectorXYZ(-x, -y, -z);
		}

		public VectorXYZ scale(double scaleFactor)
		{
			return new VectorXYZ(x*scaleFactor, y*scaleFactor, z*scaleFactor);
		}

		public VectorXYZ subtract(VectorXYZ that)
		{
			return new VectorXYZ(x - that.x, y - that.y, z - that.z);
		}

		public override string ToString()
		{
			return "VectorXYZ(" + x + "," + y + "," + z + ")";
		}

		public string toString(int valueWidth, int behindDecimal)
		{
			// formatNumber receives behindDecimal before valueWidth, the reverse of this method's
			// parameter order.
			return "VectorXYZ(" + com.renvonix.utils.ApplicationContext.formatNumber(x, behindDecimal, valueWidth) + ", " + com.renvonix.utils.ApplicationContext.formatNumber(y, behindDecimal, valueWidth) + ", " + com.renvonix.utils.ApplicationContext.formatNumber(z, behindDecimal, valueWidth) + ")";
		}

		public void writeToStream(com.renvonix.utils.RenvonixMemoryStream dataStream)
		{
			// Writes x, y, z in order, and ReadFromStream reads them back in that order, so the
			// two must change together.
			dataStream.WriteDouble(this.x);
			dataStream.WriteDouble(this.y);
			dataStream.WriteDouble(this.z);
		}

		public static VectorXYZ ReadFromStream(com.renvonix.utils.RenvonixMemoryStream dataStream)
		{
			double inX = dataStream.ReadDouble();
			double inY = dataStream.ReadDouble();
			double inZ = dataStream.ReadDouble();
			return new VectorXYZ(inX, inY, inZ);
		}
	}
}
