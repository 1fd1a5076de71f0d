/*
 * Represents an axis-aligned box in 3D by a lower and an upper corner. The constructors sort each
 * axis so that lower never exceeds upper, and an extent whose coordinates are infinite serves as
 * the starting point for growing a bound. add grows a bound and returns a new extent. It relies on
 * getMinimum and getMaximum to pass over infinite coordinates in this extent, so
 * EMPTY_XYZ.add(...) yields the first real bound. Corners, side and getLines work from
 * combinations of the two corners, Centroid and diagonal feed getPassThroughLine and scale, and
 * getIntersections clips a line against the six faces. lower and upper are readonly, so every
 * operation builds new objects.
 */
using System;
using System.Collections.Generic;

namespace com.renvonix.geometry
{
	[Serializable]
	public class ExtentXYZ
	{
		/// <summary>
		/// Shared empty instance: its infinite coordinates make Empty true, and add treats them as
		/// absent.
		/// </summary>
		public static readonly ExtentXYZ EMPTY_XYZ = new ExtentXYZ();

		public readonly PointXYZ lower;
		public readonly PointXYZ upper;

		/// <summary>
		/// The +infinity and -infinity corners go through the two-point constructor, which sorts
		/// each axis, so lower is stored at negative infinity and upper at positive infinity.
		/// getMinimum and getMaximum skip these values when the first real extent or point is
		/// added.
		/// </summary>
		public ExtentXYZ() : this(new PointXYZ(double.PositiveInfinity, double.PositiveInfinity, double.PositiveInfinity), new PointXYZ(double.NegativeInfinity, double.NegativeInfinity, double.NegativeInfinity))
		{
		}

		/// <summary>
		/// Accepts opposite corners in either order because each axis is sorted: (3,0,5) and
		/// (1,4,2) give lower (1,0,2) and upper (3,4,5).
		/// </summary>
		public ExtentXYZ(PointXYZ first, PointXYZ second)
		{
			lower = new PointXYZ(Math.Min(first.x, second.x), Math.Min(first.y, second.y), Math.Min(first.z, second.z));
			upper = new PointXYZ(Math.Max(first.x, second.x), Math.Max(first.y, second.y), Math.Max(first.z, second.z));
		}

		/// <summary>
		/// Bounds all points in one pass seeded from the first point. An empty array gives a
		/// zero-size extent at PointXYZ.ORIGIN_XYZ, which Empty reports as empty. A null array
		/// throws on points.Length.
		/// </summary>
		public ExtentXYZ(PointXYZ[] points)
		{
			PointXYZ pt = points.Length >= 1 ? points[0] : PointXYZ.ORIGIN_XYZ;
			double minX = pt.x;
			double minY = pt.y;
			double minZ = pt.z;
			double maxX = pt.x;
			double maxY = pt.y;
			double maxZ = pt.z;

			for (int i = 1; i < points.Length; i++)
			{
				pt = points[i];

				minX = Math.Min(minX, pt.x);
				minY = Math.Min(minY, pt.y);
				minZ = Math.Min(minZ, pt.z);

				maxX = Math.Max(maxX, pt.x);
				maxY = Math.Max(maxY, pt.y);
				maxZ = Math.Max(maxZ, pt.z);
			}

			lower = new PointXYZ(minX, minY, minZ);
			upper = new PointXYZ(maxX, maxY, maxZ);
		}

		public virtual PointXYZ[] Corners
		{
			get
			{
				// The index bits choose upper over lower with x=4, y=2, z=1. Index 0 is lower, 7
				// is upper, and 5 is (upper.x, lower.y, upper.z).
				return new PointXYZ[] {
					new PointXYZ(lower.x, lower.y, lower.z),
					new PointXYZ(lower.x, lower.y, upper.z),
					new PointXYZ(lower.x, upper.y, lower.z),
					new PointXYZ(lower.x, upper.y, upper.z),
					new PointXYZ(upper.x, lower.y, lower.z),
					new PointXYZ(upper.x, lower.y, upper.z),
					new PointXYZ(upper.x, upper.y, lower.z),
					new PointXYZ(upper.x, upper.y, upper.z)
				};
			}
		}

		public virtual PointXYZ Centroid
		{
			get
			{
				// For EMPTY_XYZ each sum is negative plus positive infinity, which gives NaN.
				return new PointXYZ((lower.x + upper.x) / 2.0, (lower.y + upper.y) / 2.0, (lower.z + upper.z) / 2.0);
			}
		}

		public virtual bool Empty
		{
			get
			{
				// && binds tighter than ||, so the result is true when all three spans are under
				// 1e-6 or any coordinate is infinite. A box that is flat on one or two axes, such
				// as (0,0,0)-(2,3,0), is not Empty, and getLines depends on that to draw flat
				// boxes.
				return (Math.Abs(lower.x - upper.x) < 0.000001) && (Math.Abs(lower.y - upper.y) < 0.000001) && (Math.Abs(lower.z - upper.z) < 0.000001) || double.IsInfinity(lower.x) || double.IsInfinity(lower.y) || double.IsInfinity(lower.z) || double.IsInfinity(upper.x) || double.IsInfinity(upper.y) || double.IsInfinity(upper.z);
			}
		}

		/// <summary>
		/// Returns the union as a new extent. getMinimum and getMaximum take the second value
		/// whenever the first is infinite, so adding (1,2,3)-(4,5,6) to EMPTY_XYZ gives lower
		/// (1,2,3), because getMinimum(-inf, 1) returns 1.
		/// </summary>
		public virtual ExtentXYZ add(ExtentXYZ thatExtent)
		{
			PointXYZ other = thatExtent.lower;
			PointXYZ other2 = thatExtent.upper;

			double xMin = getMinimum(lower.x, other.x);
			double yMin = getMinimum(lower.y, other.y);
			double zMin = getMinimum(lower.z, other.z);

			double xMax = getMaximum(upper.x, other2.x);
			double yMax = getMaximum(upper.y, other2.y);
			double zMax = getMaximum(upper.z, other2.z);
			return new ExtentXYZ(new PointXYZ(xMin, yMin, zMin), new PointXYZ(xMax, yMax, zMax));
		}

		/// <summary>
		/// Grows the box to take in a point. Starting from EMPTY_XYZ, the first point gives a
		/// zero-size extent at that point. That extent stays Empty until a second point differs
		/// from it by at least 1e-6 on some axis.
		/// </summary>
		public virtual ExtentXYZ add(PointXYZ targetPoint)
		{
			double xMin = getMinimum(lower.x, targetPoint.x);
			double yMin = getMinimum(lower.y, targetPoint.y);
			double zMin = getMinimum(lower.z, targetPoint.z);

			double xMax = getMaximum(upper.x, targetPoint.x);
			double yMax = getMaximum(upper.y, targetPoint.y);
			double zMax = getMaximum(upper.z, targetPoint.z);
			return new ExtentXYZ(new PointXYZ(xMin, yMin, zMin), new PointXYZ(xMax, yMax, zMax));
		}

		/// <summary>
		/// Builds a segment along directionVec that spans the box. It starts from
		/// line.getProjection of the centroid onto the line through targetPoint, steps back one
		/// diagonal along the unit direction, then goes forward twice that distance. With a
		/// diagonal of 10, the segment runs from projection-10u to projection+10u, which is longer
		/// than the box measures in any direction.
		/// </summary>
		public virtual LineXYZ getPassThroughLine(PointXYZ targetPoint, VectorXYZ directionVec)
		{
			PointXYZ cent = Centroid;

			LineXYZ line = new LineXYZ(targetPoint, directionVec);
			PointXYZ projected = line.getProjection(cent);
			double diag = diagonal();
			VectorXYZ vec = directionVec.normalize().negate().scale(diag);
			PointXYZ firstPoint = projected.add(vec.asPoint());
			// Negating restores the forward direction, and the factor 2 carries the end one
			// diagonal past the projection.
			vec = vec.negate().scale(2.0);
			PointXYZ secondPoint = firstPoint.add(vec.asPoint());
			return new LineXYZ(firstPoint, secondPoint);
		}

		public override bool Equals(object obj)
		{
			if (!(obj is ExtentXYZ))
			{
				return false;
			}
			ExtentXYZ that = (ExtentXYZ)obj;

			// Compares both corners with PointXYZ.Equals. GetHashCode combines the same two
			// points, so equal extents hash alike.
			return (that != null) && lower.Equals(that.lower) && upper.Equals(that.upper);
		}

		/// <summary>
		/// Calls plane.side on all eight corners. The first value is kept, and it is replaced while
		/// it is still 0; a later corner that differs from it by more than 1 ends the loop with 0.
		/// If plane.side returns -1, 0 and 1, a box with corners at both -1 and 1 gives 0, corners
		/// lying on the plane are tolerated, and a box wholly on one side gives that side.
		/// </summary>
		public virtual int side(PlaneXYZ plane)
		{
			int sideValue = 0;

			for (int i = 0; i < 2; i++)
			{
				double x = i == 0 ? lower.x : upper.x;

				for (int j = 0; j < 2; j++)
				{
					double y = j == 0 ? lower.y : upper.y;

					for (int k = 0; k < 2; k++)
					{
						double z = k == 0 ? lower.z : upper.z;

						int curSideValue = plane.side(new PointXYZ(x, y, z));

						if (sideValue == 0)
						{
							sideValue = curSideValue;
						}
						else
						{
							if (Math.Abs(curSideValue - sideValue) > 1)
							{
								return 0;
							}
						}
					}
				}
			}
			return sideValue;
		}

		/// <summary>
		/// Meets the infinite line origin + t*direction with the box faces one axis pair at a time.
		/// For each face the line crosses, it solves t and keeps the point if the other two
		/// coordinates fall within the box, bounds included. It returns as soon as two points are
		/// found, ordered by the face check (x faces, then y, then z) rather than by t, and returns
		/// null for fewer than two. With box (0,0,0)-(2,2,2), origin (-1,1,1) and direction
		/// (1,0,0), t=1 gives (0,1,1) and t=3 gives (2,1,1).
		/// </summary>
		public virtual PointXYZ[] getIntersections(AxisXYZ axis)
		{
			int intersectionCount = 0;
			PointXYZ[] points = new PointXYZ[2];

			// Components at or below 1e-6 are skipped: the line runs nearly parallel to those
			// faces, and dividing by the component would give huge or infinite t.
			if (Math.Abs(axis.direction.x) > 0.000001)
			{
				for (int side = 0; side < 2; side++)
				{
					double x = side == 0 ? lower.x : upper.x;
					double multiple = (x - axis.origin.x) / axis.direction.x;
					double y = axis.origin.y + multiple * axis.direction.y;

					if ((y < lower.y) || (y > upper.y))
					{
						continue;
					}
					double z = axis.origin.z + multiple * axis.direction.z;

					if ((z < lower.z) || (z > upper.z))
					{
						continue;
					}
					// A line through an edge or a corner meets two faces at the same spot, so the
					// two returned points can coincide.
					points[intersectionCount] = new PointXYZ(x, y, z);
					intersectionCount += 1;

					if (intersectionCount >= 2)
					{
						return points;
					}
				}
			}

			if (Math.Abs(axis.direction.y) > 0.000001)
			{
				for (int side = 0; side < 2; side++)
				{
					double y = side == 0 ? lower.y : upper.y;
					double multiple = (y - axis.origin.y) / axis.direction.y;
					double x = axis.origin.x + multiple * axis.direction.x;

					if ((x < lower.x) || (x > upper.x))
					{
						continue;
					}
					double z = axis.origin.z + multiple * axis.direction.z;

					if ((z < lower.z) || (z > upper.z))
					{
						continue;
					}
					points[intersectionCount] = new PointXYZ(x, y, z);
					intersectionCount += 1;

					if (intersectionCount >= 2)
					{
						return points;
					}
				}
			}

			if (Math.Abs(axis.direction.z) > 0.000001)
			{
				for (int side = 0; side < 2; side++)
				{
					double z = side == 0 ? lower.z : upper.z;
					double multiple = (z - axis.origin.z) / axis.direction.z;
					double x = axis.origin.x + multiple * axis.direction.x;

					if ((x < lower.x) || (x > upper.x))
					{
						continue;
					}
					double y = axis.origin.y + multiple * axis.direction.y;

					if ((y < lower.y) || (y > upper.y))
					{
						continue;
					}
					points[intersectionCount] = new PointXYZ(x, y, z);
					intersectionCount += 1;

					if (intersectionCount >= 2)
					{
						return points;
					}
				}
			}

			return intersectionCount >= 2 ? points : null;
		}

		public override string ToString()
		{
			return "ExtentXYZ :\n\tlower: " + lower + "\n\tupper: " + upper + "\n" + "\tdiagonal: " + lower.distance(upper);
		}

		/// <summary>
		/// Uses absolute spans, so corner order does not matter. EMPTY_XYZ gives positive infinity.
		/// </summary>
		public virtual double volume()
		{
			if ((upper == null) || (lower == null))
			{
				return 0;
			}
			double dx = Math.Abs(upper.x - lower.x);
			double dy = Math.Abs(upper.y - lower.y);
			double dz = Math.Abs(upper.z - lower.z);

			return dx * dy * dz;
		}

		/// <summary>
		/// Gives the length of the corner-to-corner vector: (0,0,0)-(1,2,2) gives sqrt(1+4+4) = 3.
		/// getPassThroughLine uses it as the half-length of its segment.
		/// </summary>
		public virtual double diagonal()
		{
			if ((upper == null) || (lower == null))
			{
				return 0;
			}
			double dx = upper.x - lower.x;
			double dy = upper.y - lower.y;
			double dz = upper.z - lower.z;
			return Math.Sqrt(dx * dx + dy * dy + dz * dz);
		}

		/// <summary>
		/// Shifts by the inverse of a translation built from Centroid, applies
		/// TransformXYZ.newScale, then shifts back with the same translation, so the box is scaled
		/// about its centroid rather than the origin.
		/// </summary>
		public virtual ExtentXYZ scale(double scale)
		{
			TransformXYZ xf = TransformXYZ.newTranslation(Centroid);

			ExtentXYZ ext = xf.invert().transform(this);

			ext = TransformXYZ.newScale(scale).transform(ext);
			return xf.transform(ext);
		}

		/// <summary>
		/// Returns the edges as segments, or an empty list for an Empty box. Flatness is tested in
		/// the order z, x, y. A box with a span under 1e-6 on the tested axis gives the 4 edges of
		/// its rectangle, plus 2 face diagonals when bIncludeDiagonals is set. A solid box gives 12
		/// edges (bottom ring, top ring, four uprights) plus 4 space diagonals. A box flat on two
		/// axes takes the first branch that matches, so some of its four edges have zero length.
		/// </summary>
		public List<LineXYZ> getLines(bool bIncludeDiagonals = false)
		{
			List<LineXYZ> lines = new List<LineXYZ>();

			if (Empty)
			{
				return lines;
			}

			if (upper.z - lower.z < 0.000001)
			{
				lines.Add(new LineXYZ(new PointXYZ(lower.x, lower.y, lower.z), new PointXYZ(upper.x, lower.y, lower.z)));
				lines.Add(new LineXYZ(new PointXYZ(upper.x, lower.y, lower.z), new PointXYZ(upper.x, upper.y, lower.z)));
				lines.Add(new LineXYZ(new PointXYZ(upper.x, upper.y, lower.z), new PointXYZ(lower.x, upper.y, lower.z)));
				lines.Add(new LineXYZ(new PointXYZ(lower.x, upper.y, lower.z), new PointXYZ(lower.x, lower.y, lower.z)));

				if (bIncludeDiagonals)
				{
					lines.Add(new LineXYZ(new PointXYZ(lower.x, lower.y, lower.z), new PointXYZ(upper.x, upper.y, upper.z)));
					lines.Add(new LineXYZ(new PointXYZ(upper.x, lower.y, lower.z), new PointXYZ(lower.x, upper.y, lower.z)));
				}
			}
			else if (upper.x - lower.x < 0.000001)
			{
				lines.Add(new LineXYZ(new PointXYZ(lower.x, lower.y, lower.z), new PointXYZ(lower.x, upper.y, lower.z)));
				lines.Add(new LineXYZ(new PointXYZ(lower.x, upper.y, lower.z), new PointXYZ(lower.x, upper.y, upper.z)));
				lines.Add(new LineXYZ(new PointXYZ(lower.x, upper.y, upper.z), new PointXYZ(lower.x, lower.y, upper.z)));
				lines.Add(new LineXYZ(new PointXYZ(lower.x, lower.y, upper.z), new PointXYZ(lower.x, lower.y, lower.z)));
				if (bIncludeDiagonals)
				{
					lines.Add(new LineXYZ(new PointXYZ(lower.x, lower.y, lower.z), new PointXYZ(lower.x, upper.y, upper.z)));
					lines.Add(new LineXYZ(new PointXYZ(lower.x, upper.y, lower.z), new PointXYZ(lower.x, lower.y, upper.z)));
				}
			}
			else if (upper.y - lower.y < 0.000001)
			{
				lines.Add(new LineXYZ(new PointXYZ(lower.x, lower.y, lower.z), new PointXYZ(upper.x, lower.y, lower.z)));
				lines.Add(new LineXYZ(new PointXYZ(upper.x, lower.y, lower.z), new PointXYZ(upper.x, lower.y, upper.z)));
				lines.Add(new LineXYZ(new PointXYZ(upper.x, lower.y, upper.z), new PointXYZ(lower.x, lower.y, upper.z)));
				lines.Add(new LineXYZ(new PointXYZ(lower.x, lower.y, upper.z), new PointXYZ(lower.x, lower.y, lower.z)));
				if (bIncludeDiagonals)
				{
					lines.Add(new LineXYZ(new PointXYZ(lower.x, lower.y, lower.z), new PointXYZ(upper.x, lower.y, upper.z)));
					lines.Add(new LineXYZ(new PointXYZ(upper.x, lower.y, lower.z), new PointXYZ(lower.x, lower.y, upper.z)));
				}
			}
			else
			{
				lines.Add(new LineXYZ(new PointXYZ(lower.x, lower.y, lower.z), new PointXYZ(upper.x, lower.y, lower.z)));
				lines.Add(new LineXYZ(new PointXYZ(upper.x, lower.y, lower.z), new PointXYZ(upper.x, upper.y, lower.z)));
				lines.Add(new LineXYZ(new PointXYZ(upper.x, upper.y, lower.z), new PointXYZ(lower.x, upper.y, lower.z)));
				lines.Add(new LineXYZ(new PointXYZ(lower.x, upper.y, lower.z), new PointXYZ(lower.x, lower.y, lower.z)));

				lines.Add(new LineXYZ(new PointXYZ(lower.x, lower.y, upper.z), new PointXYZ(upper.x, lower.y, upper.z)));
				lines.Add(new LineXYZ(new PointXYZ(upper.x, lower.y, upper.z), new PointXYZ(upper.x, upper.y, upper.z)));
				lines.Add(new LineXYZ(new PointXYZ(upper.x, upper.y, upper.z), new PointXYZ(lower.x, upper.y, upper.z)));
				lines.Add(new LineXYZ(new PointXYZ(lower.x, upper.y, upper.z), new PointXYZ(lower.x, lower.y, upper.z)));

				lines.Add(new LineXYZ(new PointXYZ(lower.x, lower.y, lower.z), new PointXYZ(lower.x, lower.y, upper.z)));
				lines.Add(new LineXYZ(new PointXYZ(upper.x, lower.y, lower.z), new PointXYZ(upper.x, lower.y, upper.z)));
				lines.Add(new LineXYZ(new PointXYZ(upper.x, upper.y, lower.z), new PointXYZ(upper.x, upper.y, upper.z)));
				lines.Add(new LineXYZ(new PointXYZ(lower.x, upper.y, lower.z), new PointXYZ(lower.x, upper.y, upper.z)));
				if (bIncludeDiagonals)
				{
					lines.Add(new LineXYZ(new PointXYZ(lower.x, lower.y, lower.z), new PointXYZ(upper.x, upper.y, upper.z)));
					lines.Add(new LineXYZ(new PointXYZ(lower.x, upper.y, lower.z), new PointXYZ(upper.x, lower.y, upper.z)));
					lines.Add(new LineXYZ(new PointXYZ(upper.x, lower.y, lower.z), new PointXYZ(lower.x, upper.y, upper.z)));
					lines.Add(new LineXYZ(new PointXYZ(lower.x, lower.y, upper.z), new PointXYZ(upper.x, upper.y, lower.z)));
				}
			}

			return lines;
		}

		/// <summary>
		/// Prints a header with the class and hash text from ApplicationContext, then both corners
		/// indented three more spaces. A null prefix counts as empty.
		/// </summary>
		public virtual void debugDump(string prefix)
		{
			if (prefix == null)
			{
				prefix = "";
			}
			Console.WriteLine(prefix + com.renvonix.utils.ApplicationContext.getShortClassNameAndHash(this));
			prefix += "   ";
			Console.WriteLine(prefix + "lower = " + lower.toString(12, 4));
			Console.WriteLine(prefix + "upper = " + upper.toString(12, 4));
		}

		/// <summary>
		/// Serves as the lower-bound merge for add. An infinite first value is replaced by the
		/// second, and a finite first value goes to min with the second as it is. Two infinite
		/// values give positive infinity, which the two-point constructor sorts back into the
		/// EMPTY_XYZ layout.
		/// </summary>
		private static double getMinimum(double first, double second)
		{
			bool firstInf = (first == double.PositiveInfinity) || (first == double.NegativeInfinity);

			bool secondInf = (second == double.PositiveInfinity) || (second == double.NegativeInfinity);

			if (firstInf && secondInf)
			{
				return double.PositiveInfinity;
			}

			return !firstInf ? min(first, second) : second;
		}

		/// <summary>
		/// Mirrors getMinimum for upper bounds, and two infinite values give negative infinity.
		/// </summary>
		private static double getMaximum(double first, double second)
		{
			bool firstInf = (first == double.PositiveInfinity) || (first == double.NegativeInfinity);

			bool secondInf = (second == double.PositiveInfinity) || (second == double.NegativeInfinity);

			if (firstInf && secondInf)
			{
				return double.NegativeInfinity;
			}

			return !firstInf ? max(first, second) : second;
		}

		/// <summary>
		/// Returns first only when it is strictly greater, so ties and NaN comparisons return
		/// second.
		/// </summary>
		private static double max(double first, double second)
		{
			return !(first > second) ? second : first;
		}

		/// <summary>
		/// Returns first only when it is strictly smaller, so ties and NaN comparisons return
		/// second.
		/// </summary>
		private static double min(double first, double second)
		{
			return !(first < second) ? second : first;
		}

		/// <summary>
		/// Combines the two corner hashes with a multiplier of 31. unchecked lets overflow wrap
		/// instead of throwing.
		/// </summary>
		public override int GetHashCode()
		{
			return unchecked(lower.GetHashCode() * 31 + upper.GetHashCode());
		}
	}
}
