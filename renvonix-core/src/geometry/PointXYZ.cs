/*
 * Represents an immutable 3D point with vector arithmetic, distances to points and planes, and
 * tolerance-based equality. get2DPoint drops z, the reverse of PointUV.asXYZ. A point is
 * serialized as three doubles in x, y, z order.
 */
using System;
using com.renvonix.utils;

namespace com.renvonix.geometry
{
	/// <summary> A container for a three dimensional point with double precision coordinates.
	/// </summary>

    [Serializable]
	public sealed class PointXYZ : IGeometryXYZ {
		/// <summary>
		/// Equals treats points within this Euclidean distance as equal, unlike PointUV's
		/// per-coordinate test.
		/// </summary>
		public const double EPSILON = 0.000001;
		public readonly double x, y, z;

        public double Length 
        { get { return Math.Sqrt(Math.Pow(x,2) + Math.Pow(y,2) + Math.Pow(z, 2)); } }

        /// <summary>
        /// Only NaN makes a point invalid here; infinite coordinates still count as valid.
        /// </summary>
        public bool Valid
        {
            get {
                if (double.IsNaN(x) || double.IsNaN(y) || double.IsNaN(z))
                    return false;

                return true;
            }
        }

        public PointXYZ(double x, double y, double z) {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public PointXYZ(PointXYZ copy) : this(copy.x, copy.y, copy.z) {
        }

        public static PointXYZ midPoint(PointXYZ first, PointXYZ second) {
            return new PointXYZ((first.x + second.x) / 2, (first.y + second.y) / 2, (first.z + second.z) / 2);
        }

        public PointXYZ add(PointXYZ that) {
            return new PointXYZ(x + that.x, y + that.y, z + that.z);
        }


		public VectorXYZ asVector() {
			return new VectorXYZ(x, y, z);
		}

		/// <summary> Converts to a 2D point.
		///
		/// @return 2D point.
		/// </summary>
        public PointUV get2DPoint()
        {
			return new PointUV(x, y);
		}


		public PointXYZ copy() {
			return new PointXYZ(x, y, z);
		}

		/// <summary>
		/// Treats both points as vectors, so (1,0,0) × (0,1,0) gives (0,0,1).
		/// </summary>
		public PointXYZ crossProduct(PointXYZ that) {
			return new PointXYZ(y * that.z - z * that.y,
                 z * that.x - x * that.z,
                 x * that.y - y * that.x);
		}

		public double distance(PointXYZ that) {
			return Math.Sqrt((x - that.x) * (x - that.x) +
				(y - that.y) * (y - that.y) +
				(z - that.z) * (z - that.z));
		}

		/// <summary>
		/// Projects the offset from the plane origin onto the normal, giving a signed distance that
		/// matches the true distance only when the normal has unit length.
		/// </summary>
		public double distance(PlaneXYZ plane) {
			VectorXYZ v = subtract(plane.origin).asVector();
			return plane.normal.dotProduct(v);
		}

		public PointXYZ divide(double divisor) {
			return new PointXYZ(x / divisor, y / divisor, z / divisor);
		}

		public double dotProduct(PointXYZ that) {
			return x * that.x + y * that.y + z * that.z;
		}

		/// <summary>
		/// Uses inclusive Euclidean distance, so (0,0,0) and (0.0000006, 0.0000006, 0), about
		/// 8.5e-7 apart, are equal.
		/// </summary>
		public override bool Equals(Object obj) {
			if (!(obj is PointXYZ)) {
				return false;
			}
			PointXYZ p = (PointXYZ) obj;
            return distance(p) <= EPSILON;
		}

		/// <summary>
		/// Tests each axis separately with a strict &lt;, which forms a box rather than a sphere.
		/// </summary>
		public bool equals(Object obj, double epsilon) {
			if (!(obj is PointXYZ)) {
				return false;
			}
			PointXYZ p = (PointXYZ) obj;
			return (Math.Abs(x - p.x) < epsilon) &&
				(Math.Abs(y - p.y) < epsilon) &&
				(Math.Abs(z - p.z) < epsilon);
		}

        /// <summary>
        /// Truncates 1000 times the coordinate sum, so points with equal sums, such as (1,2,0) and
        /// (2,1,0), share a hash.
        /// </summary>
        public override int GetHashCode() {
            return (int) ((x + y + z) * 1000);
        }

        public PointXYZ scale(double multiplier) {
			return new PointXYZ(x * multiplier,
				y * multiplier,
				z * multiplier);
		}

		/// <summary>
		/// An exact zero also covers the point lying at the plane origin, which would otherwise
		/// divide by a zero length. Dividing by the offset length turns the test into an angle
		/// check that does not depend on how far the point is from the origin.
		/// </summary>
		public bool isOnPlane(PlaneXYZ plane) {
			VectorXYZ v = subtract(plane.origin).asVector();
			double pdotv = plane.normal.dotProduct(v);
			if (pdotv == 0)
				return true;
			double LaDotP = pdotv / v.Length;
			return Math.Abs(LaDotP) <= EPSILON;
		}

		public bool isOnAxis(AxisXYZ axis) {
			return axis.origin.subtract(this).asVector().isParallel(axis.direction);
		}

		public PointXYZ subtract(PointXYZ that) {
			return new PointXYZ(x - that.x, y - that.y, z - that.z);
		}

		public override String ToString() {
			return "PointXYZ(" + x.ToString() + "," + y.ToString() + "," + z.ToString() + ")";
		}

		public String toString(int valueWidth, int behindDecimal) {
			return "PointXYZ(" +
				ApplicationContext.formatNumber(x, behindDecimal, valueWidth) + ", " +
				ApplicationContext.formatNumber(y, behindDecimal, valueWidth) + ", " +
				ApplicationContext.formatNumber(z, behindDecimal, valueWidth) + ")";
		}

		/// <summary>
		/// A null prefix is treated as empty before printing the class name, hash and coordinates.
		/// </summary>
		public void debugDump(String prefix, int valueWidth, int behindDecimal) {
			if (prefix == null) {
				prefix = "";
			}
            Console.WriteLine(prefix + ApplicationContext.getShortClassNameAndHash(this));
			prefix += "   ";
            Console.WriteLine(toString(valueWidth, behindDecimal));
		}



        /// <summary>
        /// Writes x, y, z in the order ReadFromStream reads them.
        /// </summary>
        public void writeToStream(RenvonixMemoryStream dataStream)
        {
            dataStream.WriteDouble(x);
            dataStream.WriteDouble(y);
            dataStream.WriteDouble(z);
        }


        public static PointXYZ ReadFromStream(RenvonixMemoryStream dataStream)
        {
            double x = dataStream.ReadDouble();
            double y = dataStream.ReadDouble();
            double z = dataStream.ReadDouble();
           return new PointXYZ(x, y , z);
        }

        public static readonly PointXYZ ORIGIN_XYZ = new PointXYZ(0.0, 0.0, 0.0);
    }

}
