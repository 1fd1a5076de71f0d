/*
 * An immutable 2D axis in UV space, made of an origin point and a direction vector; the
 * direction's length sets a unit segment from origin to End. Intersection uses slope-intercept
 * form, and the parallel, colinear and nearest-point queries are built on it returning a point or
 * null. Parameters from 0 to 1 are fractions of the segment, and values outside that range are
 * distances along the unit direction, so getPointAtParameter maps each getParameterAtPoint result
 * back to the same point on the line.
 */
using System;

namespace com.renvonix.geometry
{
	[Serializable]
	public sealed class AxisUV
	{
		public static readonly AxisUV AXIS_U;

		public static readonly AxisUV AXIS_V;

		public readonly PointUV origin;

		public readonly VectorUV direction;

		/// <summary>
		/// Tolerance for near-equal slopes in findIntersection and for a near-zero direction length
		/// in getParameterAtPoint.
		/// </summary>
		public const double MIN_DETERMINANT = 1E-10;

		static AxisUV()
		{
			AXIS_U = new AxisUV(PointUV.ORIGIN_UV, new PointUV(1.0, 0.0));
			AXIS_V = new AxisUV(PointUV.ORIGIN_UV, new PointUV(0.0, 1.0));
		}

		/// <summary>
		/// Direction is end minus start, so End reproduces the given end point.
		/// </summary>
		public AxisUV(PointUV start, PointUV end)
			: this(start, end.subtract(start).asVector())
		{
		}

		public AxisUV(PointUV origin, AngleUV angle)
			: this(origin, new VectorUV(angle.Cosine, angle.Sine))
		{
		}

		public AxisUV(PointUV origin, VectorUV direction)
		{
			this.origin = origin;
			this.direction = direction;
		}

		public AxisUV reverse()
		{
			// The new origin is End and its direction runs back to the old origin, so the same
			// segment is traversed the other way.
			return new AxisUV(End, origin);
		}

		public LineUV asLine()
		{
			return new LineUV(origin, direction);
		}

		public PointUV End => origin.add(direction.asPoint());

		public static PointUV findIntersection(AxisUV first, AxisUV second)
		{
			// A vertical first axis has no slope, so the arguments are swapped; if both are
			// vertical they count as parallel and null is returned, even when they coincide.
			if (first.direction.u == 0.0)
			{
				if (second.direction.u != 0.0)
				{
					return findIntersection(second, first);
				}
				return null;
			}
			// Slope-intercept form v = firstSlope*u + firstIntercept for the first axis; valid only
			// because its direction.u is nonzero here.
			double firstSlope = first.direction.v / first.direction.u;
			double firstIntercept = first.origin.v - firstSlope * first.origin.u;
			if (second.direction.u == 0.0)
			{
				// The vertical second axis fixes u. For example, a first axis through (0,0) with
				// direction (1,2) and a second through (3,5) with direction (0,1) meet at (3,6).
				return new PointUV(second.origin.u, firstSlope * second.origin.u + firstIntercept);
			}
			double secondSlope = second.direction.v / second.direction.u;
			double secondIntercept = second.origin.v - secondSlope * second.origin.u;
			double slopeDifference = secondSlope - firstSlope;
			// Slopes within tolerance are treated as parallel, giving null.
			if (Math.Abs(slopeDifference) <= MIN_DETERMINANT)
			{
				return null;
			}
			// u = (b1-b2)/(m2-m1), and v is m1*u+b1 expanded over the same denominator.
			return new PointUV((firstIntercept - secondIntercept) / slopeDifference, (secondSlope * firstIntercept - firstSlope * secondIntercept) / slopeDifference);
		}

		public AxisUV copy()
		{
			return new AxisUV(origin, direction);
		}

		public AxisUV scaleAbout(PointUV center, double scaleFactor)
		{
			// Only the origin moves; the direction is not scaled, so the segment length stays the
			// same.
			return new AxisUV(origin.scaleAbout(center, scaleFactor), direction);
		}

		public override bool Equals(object obj)
		{
			if (!(obj is AxisUV))
			{
				return false;
			}
			AxisUV axisUV = (AxisUV)obj;
			return origin.Equals(axisUV.origin) && direction.Equals(axisUV.direction);
		}

		public AngleUV findAngle()
		{
			return direction.asAngle();
		}

		public PointUV findIntersection(AxisUV that)
		{
			return findIntersection(this, that);
		}

		public PointUV getPointProjection(PointUV point)
		{
			PointUV pointUV = point.subtract(origin);
			PointUV pointUV2 = direction.normalize().asPoint();
			// The offset's dot product with the unit direction is the signed distance of the foot
			// point from origin.
			return new PointUV(origin.add(pointUV2.scale(pointUV2.dotProduct(pointUV))));
		}

		public double getParameterAtPoint(PointUV targetPoint)
		{
			VectorUV vectorUV = new VectorUV(origin, targetPoint);
			double distanceAlong = vectorUV.dotProduct(direction.normalize());
			double length = direction.Length;
			if (length > MIN_DETERMINANT)
			{
				double fraction = distanceAlong / length;
				if (fraction >= 0.0 && fraction <= 1.0)
				{
					return fraction;
				}
				if (fraction < 0.0)
				{
					// Before the origin the raw signed distance is returned, so a point 3 units
					// behind gives -3.
					return distanceAlong;
				}
				// With direction length 2, a point 5 units along gives 5-2+1=4, and
				// getPointAtParameter(4) returns End plus 3 units, which is the same point.
				return distanceAlong - length + 1.0;
			}
			// A degenerate direction maps every point to parameter 0.
			return 0.0;
		}

		public PointUV getPointAtParameter(double parameter)
		{
			if (parameter >= 0.0 && parameter <= 1.0)
			{
				return origin.add(direction.scale(parameter).asPoint());
			}
			if (parameter < 0.0)
			{
				return origin.add(direction.normalize().scale(parameter)
					.asPoint());
			}
			return End.add(direction.normalize().scale(parameter - 1.0).asPoint());
		}

		public double distanceTo(PointUV point)
		{
			VectorUV vectorUV = direction.perpendicular().normalize();
			// Signed perpendicular distance: the sign shows which side of the axis the point lies
			// on.
			return point.subtract(origin).asVector().dotProduct(vectorUV);
		}

		public VectorUV vectorTo(PointUV point)
		{
			VectorUV vectorUV = direction.perpendicular().normalize();
			VectorUV vectorUV2 = point.subtract(origin).asVector();
			return vectorUV.scale(vectorUV2.dotProduct(vectorUV));
		}

		public override int GetHashCode()
		{
			return origin.GetHashCode() + direction.GetHashCode();
		}

		public bool isParallel(AxisUV that)
		{
			return findIntersection(that) == null;
		}

		public bool isColinear(AxisUV that)
		{
			// Parallel alone is not enough: that.origin must also lie within 1E-06 of this axis.
			if (isParallel(that) && vectorTo(that.origin).Length < 1E-06)
			{
				return true;
			}
			return false;
		}

		public PointUV nearest(PointUV point)
		{
			// Intersecting with the perpendicular through the point gives its foot on this axis.
			AxisUV that = new AxisUV(point, direction.perpendicular());
			return findIntersection(that);
		}

		public AxisUV perpendicular()
		{
			return new AxisUV(origin, direction.perpendicular());
		}

		public override string ToString()
		{
			string text = base.ToString();
			// Keeps only the type name after the last namespace dot.
			string text2 = text.Substring(text.LastIndexOf(".") + 1);
			string text3 = "      origin = " + origin?.ToString() + "      direction = " + direction?.ToString();
			return text2 + text3;
		}

		public void debugDump(string prefix)
		{
			if (prefix == null)
			{
				prefix = "";
			}
			Console.WriteLine(prefix + "AxisUV.debugDump(" + com.renvonix.utils.ApplicationContext.getShortClassNameAndHash(this) + ")");
			prefix += "   ";
			Console.WriteLine(prefix + "origin    = " + origin.toString(8, 3));
			Console.WriteLine(prefix + "End       = " + End.toString(8, 3));
			Console.WriteLine(prefix + "direction = " + direction.toString(8, 3));
		}
	}
}
