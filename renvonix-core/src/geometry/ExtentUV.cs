/*
 * Models an axis-aligned rectangle in UV space as a pair of corner points, lower and upper, that
 * every constructor sorts so lower holds the minima. An empty extent has lower at positive
 * infinity and upper at negative infinity, and the shared helpers getMinimum, getMaximum and
 * offsetExtent treat infinite bounds specially so that union, add, expand and offset leave an
 * empty extent empty or let it absorb a finite one. The rest of the class measures, tests and
 * combines extents and returns new instances rather than changing this one, and it also builds
 * bounding figures (circle, rectangle, polygons, flags) and their two attachment points from an
 * extent.
 */
using System;
using System.Collections.Generic;

using Sequence = com.objectspace.jgl.Sequence;
using Iterator = com.objectspace.jgl.Iterator;
using InputIterator = com.objectspace.jgl.InputIterator;
using ForwardIterator = com.objectspace.jgl.ForwardIterator;
using Enumeration = com.objectspace.jgl.Enumeration;

namespace com.renvonix.geometry
{
	[Serializable]
	public class ExtentUV: object
	{
		/// <summary>
		/// Built by the default constructor: getMinimum(+inf, -inf) gives +inf and getMaximum gives
		/// -inf, so lower is (+inf, +inf) and upper is (-inf, -inf), and Empty is true because
		/// lower.u &gt; upper.u.
		/// </summary>
		public readonly static ExtentUV EMPTY_UV = new ExtentUV();

		internal const long serialVersionUID = 6132559585806265091L;

		public PointUV lower;
		public PointUV upper;
		
		public ExtentUV() : this(double.PositiveInfinity, double.PositiveInfinity, double.NegativeInfinity, double.NegativeInfinity)
		{
		}

		public ExtentUV(PointUV first, PointUV second) : this(first.u, first.v, second.u, second.v)
		{
		}

		/// <summary>
		/// Corners are given as center plus and minus tolerance in the reverse of the usual order;
		/// the four-value constructor sorts them, so a negative tolerance gives the same box as a
		/// positive one.
		/// </summary>
		public ExtentUV(PointUV centerPnt, double tolerance) : this(centerPnt.u + tolerance, centerPnt.v + tolerance, centerPnt.u - tolerance, centerPnt.v - tolerance)
		{
		}

		/// <summary>
		/// Sorting each axis here is what keeps lower &lt;= upper for every finite input, whichever
		/// corners the caller passes first.
		/// </summary>
		public ExtentUV(double firstU, double firstV, double secondU, double secondV)
		{
			lower = new PointUV(getMinimum(firstU, secondU), getMinimum(firstV, secondV));
			upper = new PointUV(getMaximum(firstU, secondU), getMaximum(firstV, secondV));
		}

		/// <summary>
		/// An empty array leaves the starting infinities untouched, which gives the same empty
		/// extent as the default constructor.
		/// </summary>
		public ExtentUV(PointUV[] points)
		{
			double minU = double.PositiveInfinity;
			double minV = double.PositiveInfinity;
			double maxU = double.NegativeInfinity;
			double maxV = double.NegativeInfinity;
			
			for (int i = 0; i < points.Length; i++)
			{
				minU = min(minU, points[i].u);
				minV = min(minV, points[i].v);
				maxU = max(maxU, points[i].u);
				maxV = max(maxV, points[i].v);
			}
			
			lower = new PointUV(minU, minV);
			upper = new PointUV(maxU, maxV);
		}

		/// <summary>
		/// Widens an extent whose lower or upper u lies within 1E-06 of zero. For [0, 4] in u,
		/// expanding by 1 gives [-1, 5] and the 0.25 shift gives [-0.75, 5.25]; v is unchanged. The
		/// second test reads the already adjusted upper.u, so both branches run only when upper.u
		/// is still near zero after the first.
		/// </summary>
		public static ExtentUV adjustExtents(ExtentUV input) {
			ExtentUV output = input;
			
			if (System.Math.Abs(output.lower.u) < 1E-06) {
			    output = output.expand(1.0, 0.0);
			    output = output.offset(0.25, 0.0);
			}
			
			if (System.Math.Abs(output.upper.u) < 1E-06) {
			    output = output.expand(1.0, 0.0);
			    output = output.offset(-0.25, 0.0);
			}
			
			return output;
		}

		/// <summary>
		/// Walks the sequence with its iterator and casts each element to PointUV, so any other
		/// element type throws. An empty sequence passes (+inf, +inf, -inf, -inf) to the
		/// constructor, which yields an empty extent.
		/// </summary>
		public static ExtentUV fromPoints (Sequence points)
		{
			double minU = double.PositiveInfinity;
			double minV = double.PositiveInfinity;
			double maxU = double.NegativeInfinity;
			double maxV = double.NegativeInfinity;
			
			ForwardIterator iter = points.start();
			
			while (!iter.atEnd() )
			{
				PointUV point = (PointUV) iter.nextElement();
				minU = min(minU, point.u);
				minV = min(minV, point.v);
				maxU = max(maxU, point.u);
				maxV = max(maxV, point.v);
			}
			
			return new ExtentUV(minU, minV, maxU, maxV);
		}

		public static ExtentUV fromPointArray(PointUV[] points)
		{
			double minU = double.PositiveInfinity;
			double minV = double.PositiveInfinity;
			double maxU = double.NegativeInfinity;
			double maxV = double.NegativeInfinity;
			
			for (int i = 0; i < points.Length; i++)
			{
				minU = min(minU, points[i].u);
				minV = min(minV, points[i].v);
				maxU = max(maxU, points[i].u);
				maxV = max(maxV, points[i].v);
			}
			
			return new ExtentUV(minU, minV, maxU, maxV);
		}

		/// <summary>
		/// Returns null for a null or empty extent and for a frameType that matches none of the
		/// branches. When attachmentPoints is given it needs at least two slots: index 0 and index
		/// 1 receive the two attachment points.
		/// </summary>
		public static FigureUV getBoundingFigure(ExtentUV extents, int frameType, PointUV[] attachmentPoints)
		{
			if (extents == null || extents.Empty)
			{
				return null;
			}
			
			FigureUV boundingFigure = null;
			// Stays at -1 for the shapes that set their attachment points directly; the last block
			// overwrites a slot only when getParametricPoint returns a non-null point.
			double attachmentParamOne = -1;
			double attachmentParamTwo = -1;
			
			if (frameType == FigureUV.CIRCLE)
			{
				boundingFigure = getBoundingCircle(extents);
				attachmentParamOne = 0.5;
				attachmentParamTwo = 0.0;
			}
			else if (frameType == FigureUV.RECTANGLE)
			{
				boundingFigure = getBoundingRectangle(extents);
				
				if (attachmentPoints != null)
				{
					PointUV center = boundingFigure.Centroid;
					
					// Attachment points are the midpoints of the rectangle's left and right edges,
					// half the width either side of the centroid.
					attachmentPoints[0] = center.offset(-((RectangleUV) boundingFigure).Width / 2.0, 0.0);
					attachmentPoints[1] = center.offset(((RectangleUV) boundingFigure).Width / 2.0, 0.0);
				}
			}
			else if (frameType == FigureUV.TRIANGLE)
			{
				boundingFigure = getBoundingPolygon(extents, 3, 0.75);
				
				if (attachmentPoints != null)
				{
					Sequence pts = boundingFigure.ReferencePoints;
					attachmentPoints[0] = (new LineUV((PointUV) pts.at(2), (PointUV) pts.at(3))).getMidpoint();
					attachmentPoints[1] = (new LineUV((PointUV) pts.at(1), (PointUV) pts.at(2))).getMidpoint();
				}
			}
			else if (frameType == FigureUV.PENTAGON)
			{
				boundingFigure = getBoundingPolygon(extents, 5, 0.75);
				attachmentParamOne = 0.45;
				attachmentParamTwo = 0.05;
			}
			else if (frameType == FigureUV.HEXAGON)
			{
				boundingFigure = getBoundingPolygon(extents, 6, 0.75);
				attachmentParamOne = 0.5;
				attachmentParamTwo = 0.0;
			}
			else if (frameType == FigureUV.DIAMOND)
			{
				boundingFigure = getBoundingPolygon(extents, 4, 0.125);
				attachmentParamOne = 0.5;
				attachmentParamTwo = 0.0;
			}
			else if (frameType == FigureUV.FLAG_THREE_SIDED)
			{
				boundingFigure = getBoundingPolygon(extents, 3, 0.5);
				
				if (attachmentPoints != null)
				{
					Sequence pts = boundingFigure.ReferencePoints;
					attachmentPoints[0] = (new LineUV((PointUV) pts.at(3), (PointUV) pts.at(1))).getMidpoint();
					attachmentPoints[1] = (PointUV) pts.at(2);
				}
			}
			else if (frameType == FigureUV.FLAG_FIVE_SIDED)
			{
				boundingFigure = getBoundingFiveSidedFlag(extents);
				
				if (attachmentPoints != null)
				{
					attachmentPoints[0] = ((LineUV) ((CompositeFigureUV) boundingFigure).getAt(0)).getMidpoint();
					attachmentPoints[1] = ((LineUV) ((CompositeFigureUV) boundingFigure).getAt(2)).End;
				}
			}
			
			// For the circle, pentagon, hexagon and diamond, the attachment points are points on
			// the figure at the parameters chosen above.
			if (attachmentPoints != null && boundingFigure != null)
			{
				PointUV ap;
				
				ap = boundingFigure.getParametricPoint(attachmentParamOne);
				if (ap != null)
				{
					attachmentPoints[0] = ap;
				}
				
				ap = boundingFigure.getParametricPoint(attachmentParamTwo);
				if (ap != null)
				{
					attachmentPoints[1] = ap;
				}
			}
			
			return boundingFigure;
		}

		private static FigureUV getBoundingCircle(ExtentUV extents)
		{
			// A radius of half the diagonal places every corner of the extent on the circle. For a
			// 6 by 8 extent the diagonal is 10 and the radius 5.
			return new CircleUV(extents.Center, extents.Diagonal / 2.0);
		}

		/// <summary>
		/// Sides is ordered left, top, right, bottom. This keeps left, top and bottom and replaces
		/// the right side with two segments meeting at a tip half the height to the right of its
		/// midpoint. The five segments, in order, are left, top, top-right to tip, tip to
		/// bottom-right, bottom. getBoundingFigure uses index 0 and the End of index 2, which is
		/// the tip.
		/// </summary>
		private static FigureUV getBoundingFiveSidedFlag(ExtentUV extents)
		{
			CompositeFigureUV returnVal = new CompositeFigureUV();
			
			LineUV[] sides = extents.Sides;
			returnVal.addFigure(sides[0]);
			returnVal.addFigure(sides[1]);
			
			PointUV flagPt = sides[2].getMidpoint().offset(extents.Height / 2.0, 0.0);
			returnVal.addFigure(new LineUV(sides[1].End, flagPt));
			returnVal.addFigure(new LineUV(flagPt, sides[3].Start));
			
			returnVal.addFigure(sides[3]);
			
			return returnVal;
		}

		/// <summary>
		/// The polygon shares the bounding circle's center, and its start vertex is the point on
		/// that circle at startPtParameter.
		/// </summary>
		private static FigureUV getBoundingPolygon(ExtentUV extents, int noOfSides, double startPtParameter)
		{
			CircleUV boundingCircle = (CircleUV) getBoundingCircle(extents);
			return new EqualPolygonUV(boundingCircle.Center, boundingCircle.getParametricPoint(startPtParameter), noOfSides, true);
		}

		/// <summary>
		/// Returns an empty list for an empty extent. Otherwise it maps the four corners through
		/// the plane and returns the outline as four edges, lower-left to lower-right to
		/// upper-right to upper-left and back, plus the two diagonals when requested. Each line
		/// gets fresh point copies, so no two lines share a PointXYZ.
		/// </summary>
		public List<LineXYZ> getLines(PlaneXYZ plane, bool bIncludeDiagonals = false)
		{
			List<LineXYZ> lines = new List<LineXYZ>();
			if (Empty)
			{
				return lines;
			}

			PointXYZ ll = plane.mapUVtoXYZ(lower);
			PointXYZ lr = plane.mapUVtoXYZ(new PointUV(upper.u, lower.v));
			PointXYZ ur = plane.mapUVtoXYZ(upper);
			PointXYZ ul = plane.mapUVtoXYZ(new PointUV(lower.u, upper.v));

			lines.Add(new LineXYZ(new PointXYZ(ll.x, ll.y, ll.z), new PointXYZ(lr.x, lr.y, lr.z)));
			lines.Add(new LineXYZ(new PointXYZ(lr.x, lr.y, lr.z), new PointXYZ(ur.x, ur.y, ur.z)));
			lines.Add(new LineXYZ(new PointXYZ(ur.x, ur.y, ur.z), new PointXYZ(ul.x, ul.y, ul.z)));
			lines.Add(new LineXYZ(new PointXYZ(ul.x, ul.y, ul.z), new PointXYZ(ll.x, ll.y, ll.z)));
			if (bIncludeDiagonals)
			{
				lines.Add(new LineXYZ(new PointXYZ(ll.x, ll.y, ll.z), new PointXYZ(ur.x, ur.y, ur.z)));
				lines.Add(new LineXYZ(new PointXYZ(lr.x, lr.y, lr.z), new PointXYZ(ul.x, ul.y, ul.z)));
			}

			return lines;
		}

		private static FigureUV getBoundingRectangle(ExtentUV textExtents)
		{
			return new RectangleUV(textExtents);
		}

		/// <summary>
		/// An infinite first argument is skipped in favour of the second. If only the first is
		/// finite, the result is the plain minimum. If both are infinite, the result is +inf. As a
		/// result, merging with EMPTY_UV's +inf lower bound keeps the other extent's finite bound.
		/// </summary>
		private static double getMinimum(double first, double second)
		{
			bool firstIsNotFinite = (first == double.PositiveInfinity || first == double.NegativeInfinity);
			bool secondIsNotFinite = (second == double.PositiveInfinity || second == double.NegativeInfinity);
			
			if (!firstIsNotFinite || !secondIsNotFinite)
			{
				if (firstIsNotFinite)
					return second;
				else
					return min(first, second);
			}
			else
			{
				return double.PositiveInfinity;
			}
		}

		/// <summary>
		/// Mirrors getMinimum, and returns -inf when both arguments are infinite, so the
		/// empty-extent sentinel survives.
		/// </summary>
		private static double getMaximum(double first, double second)
		{
			bool firstIsNotFinite = (first == double.PositiveInfinity || first == double.NegativeInfinity);
			bool secondIsNotFinite = (second == double.PositiveInfinity || second == double.NegativeInfinity);
			
			if (!firstIsNotFinite || !secondIsNotFinite)
			{
				if (firstIsNotFinite)
					return second;
				else
					return max(first, second);
			}
			else
			{
				return double.NegativeInfinity;
			}
		}

		private static double max(double first, double second)
		{
			return first > second? first : second;
		}

		private static double min(double first, double second)
		{
			return first < second? first : second;
		}

		/// <summary>
		/// Infinite bounds are returned unchanged, so scaling an empty extent gives back an empty
		/// one.
		/// </summary>
		private static double scaleExtent (double value, double multiplier)
		{
			if (value != double.PositiveInfinity && value != double.NegativeInfinity)
				return value * multiplier;
			else
				return value;
		}

		public virtual double Area
		{
			get
			{
				return Width * Height;
			}
		}

		public virtual PointUV Center
		{
			get
			{
				return PointUV.midPoint(upper, lower);
			}
		}

		public virtual PointUV[] Corners
		{
			get
			{
				// Order is lower-left, upper-left, lower-right, upper-right.
				return new PointUV[] {new PointUV(lower.u, lower.v), new PointUV(lower.u, upper.v), new PointUV(upper.u, lower.v), new PointUV(upper.u, upper.v)};
			}
		}

		public LineUV[] Sides
		{
			get
			{
				// Sides run clockwise from lower-left: left, top, right, bottom. Each ends where
				// the next begins.
				return new LineUV[] {new LineUV(new PointUV(lower.u, lower.v), new PointUV(lower.u, upper.v)), new LineUV(new PointUV(lower.u, upper.v), new PointUV(upper.u, upper.v)), new LineUV(new PointUV(upper.u, upper.v), new PointUV(upper.u, lower.v)), new LineUV(new PointUV(upper.u, lower.v), new PointUV(lower.u, lower.v))};
			}
		}

		public virtual double Diagonal
		{
			get
			{
				return upper.distance(lower);
			}
		}

		public virtual double Height
		{
			get
			{
				return upper.v - lower.v;
			}
		}

		public virtual double Width
		{
			get
			{
				return upper.u - lower.u;
			}
		}

		public virtual bool Empty
		{
			get
			{
				// Also true when both corners coincide, and when any coordinate is NaN. A
				// zero-width but nonzero-height extent, such as u in [1, 1] and v in [0, 3], is
				// not empty.
				return lower.u > upper.u || lower.v > upper.v || (lower.u == upper.u && lower.v == upper.v) || (Double.IsNaN(lower.u) || Double.IsNaN(lower.v) || Double.IsNaN(upper.u) || Double.IsNaN(upper.v));
			}
		}

		public override bool Equals(object obj)
		{
			if (obj is ExtentUV)
			{
				ExtentUV otherExtent = (ExtentUV) obj;
				return otherExtent.upper.Equals(upper) && otherExtent.lower.Equals(lower);
			}
			else
			{
				return false;
			}
		}

		public virtual ExtentUV expand(double deltaU, double deltaV)
		{
			// Infinite bounds stay put, so an empty extent stays empty. Because the constructor
			// sorts its inputs, shrinking by more than half the width swaps the bounds: u in [0,
			// 2] with deltaU -3 becomes [-1, 3].
			return new ExtentUV(offsetExtent(lower.u, -deltaU), offsetExtent(lower.v, -deltaV), offsetExtent(upper.u, deltaU), offsetExtent(upper.v, deltaV));
		}

		/// <summary>
		/// Top moves upper.v and bottom moves lower.v; each delta is applied outward.
		/// </summary>
		public virtual ExtentUV expand(double deltaLeft, double deltaRight, double deltaTop, double deltaBottom)
		{
			return new ExtentUV(offsetExtent(lower.u, -deltaLeft), offsetExtent(lower.v, -deltaBottom), offsetExtent(upper.u, deltaRight), offsetExtent(upper.v, deltaTop));
		}

		private static double offsetExtent (double value, double offset)
		{
			if (value != double.PositiveInfinity && value != double.NegativeInfinity)
				return value + offset;
			else
				return value;
		}

		public virtual ExtentUV expand(double delta)
		{
			return expand(delta, delta);
		}

		public virtual ExtentUV expandAsPercentage(double ratio)
		{
			// The ratio applies to each side, so a width of 10 with ratio 0.1 grows by 1 on both
			// sides to 12.
			return expand(Width * ratio, Height * ratio);
		}

		public virtual ExtentUV expandAsRatioOfMaximumDimension(double ratio)
		{
			double maximum = System.Math.Max(Width, Height);
			return expand(maximum * ratio, maximum * ratio);
		}

		public virtual ExtentUV expandAsPercentage(double uRatio, double vRatio)
		{
			return expand(Width * uRatio, Height * vRatio);
		}

		/// <summary>
		/// Returns 0 inside or on the boundary. When the point lies within only one axis range, it
		/// returns the gap to the nearer edge on the other axis. Otherwise it returns the distance
		/// to the closest corner: for [0,2]x[0,2] and point (3,3) that corner is (2,2), giving
		/// sqrt(2).
		/// </summary>
		public virtual double getMinimumDistance(PointUV point)
		{
			bool includesHorizontally = horizontallyIncludes(point);
			bool includesVertically = verticallyIncludes(point);
			
			if (includesHorizontally && includesVertically)
			{
				return 0;
			}
			else if (includesHorizontally)
			{
				return min(System.Math.Abs(point.v - lower.v), System.Math.Abs(point.v - upper.v));
			}
			else if (includesVertically)
			{
				return min(System.Math.Abs(point.u - lower.u), System.Math.Abs(point.u - upper.u));
			}
			else
			{
				PointUV[] corners = Corners;
				double returnVal = System.Double.MaxValue;
				
				for (int i = 0; i < corners.Length; i++)
				{
					returnVal = min(returnVal, point.distance(corners[i]));
				}
				
				return returnVal;
			}
		}

		public override int GetHashCode()
		{	
			// The sum of the corner hashes matches Equals, which compares both corners.
			return (upper.GetHashCode() + lower.GetHashCode());
		}

		public virtual bool horizontallyIncludes(PointUV point)
		{
			return point.u >= lower.u && point.u <= upper.u;
		}

		/// <summary>
		/// Boxes that only touch return EMPTY_UV because the test is &gt;=. For u ranges [0,1] and
		/// [1,2], maxMinU = minMaxU = 1.
		/// </summary>
		public virtual ExtentUV intersect(ExtentUV other)
		{
			double maxMinU = max(lower.u, other.lower.u);
			double maxMinV = max(lower.v, other.lower.v);
			double minMaxU = min(upper.u, other.upper.u);
			double minMaxV = min(upper.v, other.upper.v);

			if (maxMinU >= minMaxU || maxMinV >= minMaxV)
			{
				return EMPTY_UV;
			}
			else
			{
				return new ExtentUV(maxMinU, maxMinV, minMaxU, minMaxV);
			}
		}

		/// <summary>
		/// Unlike intersect, this uses a strict comparison, so boxes that only share an edge or
		/// corner count as overlapping.
		/// </summary>
		public bool overlaps(ExtentUV other)
		{
			double maxMinU = max(lower.u, other.lower.u);
			double maxMinV = max(lower.v, other.lower.v);
			double minMaxU = min(upper.u, other.upper.u);
			double minMaxV = min(upper.v, other.upper.v);

			if (maxMinU > minMaxU || maxMinV > minMaxV)
			{
				return false;
			}
			else
			{
				return true;
			}
		}

		public virtual bool intersects(ExtentUV other)
		{
			return intersects(other, false);
		}

		/// <summary>
		/// With checkAdjacency, the boxes must overlap by more than 1E-06 on both axes, so extents
		/// that merely share an edge return false. Without it, touching counts as intersecting.
		/// </summary>
		public virtual bool intersects(ExtentUV other, bool checkAdjacency)
		{
			if (checkAdjacency)
			{
				return (other.upper.u - lower.u > 1E-06 && other.lower.u - upper.u < - 1E-06 && other.upper.v - lower.v > 1E-06 && other.lower.v - upper.v < - 1E-06);
			}
			else
			{
				return (other.upper.u >= lower.u && other.lower.u <= upper.u && other.upper.v >= lower.v && other.lower.v <= upper.v);
			}
		}

		public virtual bool includes(PointUV point)
		{
			if (point == null)
			{
				return false;
			}
			else
			{
				return point.u >= lower.u && point.v >= lower.v && point.u <= upper.u && point.v <= upper.v;
			}
		}

		public bool includes(PointUV point, double tolerance)
		{
			return point.u >= lower.u - tolerance && point.v >= lower.v - tolerance && point.u <= upper.u + tolerance && point.v <= upper.v + tolerance;
		}

		/// <summary>
		/// Testing the two corners covers the whole other box, because this extent is a box aligned
		/// with the axes.
		/// </summary>
		public virtual bool includes(ExtentUV other)
		{
			return includes(other.upper) && includes(other.lower);
		}

		public virtual ExtentUV offset(PointUV offsetUV)
		{
			return offset(offsetUV.u, offsetUV.v);
		}

		public virtual ExtentUV offset(double offsetU, double offsetV)
		{
			return new ExtentUV(offsetExtent(lower.u, offsetU), offsetExtent(lower.v, offsetV), offsetExtent(upper.u, offsetU), offsetExtent(upper.v, offsetV));
		}

		public virtual ExtentUV scale(double multiplier, bool bAboutCentroid = false)
		{
			if (!bAboutCentroid)
			{
				// Multiplies the coordinates about the origin, not about the center. A negative
				// multiplier is re-sorted by the constructor.
				return new ExtentUV(scaleExtent(lower.u, multiplier), scaleExtent(lower.v, multiplier), scaleExtent(upper.u, multiplier), scaleExtent(upper.v, multiplier));
			}
			else
			{
				// Moves the center to the origin, scales, then moves back. For u in [2, 4] and
				// multiplier 2: [-1, 1] becomes [-2, 2] and then [1, 5].
				TransformUV centerOffset = TransformUV.newTranslation(Center);
				ExtentUV scaledExtentAtOrigin = centerOffset.invert().transform(this).scale(multiplier, false);
				return centerOffset.transform(scaledExtentAtOrigin);
			}
		}

		public virtual ExtentUV union(ExtentUV other)
		{
			// getMinimum and getMaximum let an empty operand on either side give back the other
			// extent's bounds.
			return new ExtentUV(getMinimum(lower.u, other.lower.u), getMinimum(lower.v, other.lower.v), getMaximum(upper.u, other.upper.u), getMaximum(upper.v, other.upper.v));
		}

		public override string ToString()
		{
			return "ExtentUV(" + ((lower != null)? lower.ToString() : null) + "," + ((upper != null)? upper.ToString() : null) + ")";
		}

		public virtual void debugDump(string prefix)
		{
			// A null prefix is treated as no prefix. An empty extent prints infinite width and
			// height.
			if (prefix == null)
				prefix = "";
			
			Console.WriteLine(prefix + renvonix.utils.ApplicationContext.getShortClassNameAndHash(this));
			Console.WriteLine(prefix + "   lower  = " + ((lower != null)? lower.ToString() : null));
			Console.WriteLine(prefix + "   upper  = " + ((upper != null)? upper.ToString() : null));
			Console.WriteLine(prefix + "   width  = " + Width.ToString());
			Console.WriteLine(prefix + "   height = " + Height.ToString());
		}

		public virtual bool verticallyIncludes(PointUV point)
		{
			return point.v >= lower.v && point.v <= upper.v;
		}

		/// <summary>
		/// Computes the same bounds as union, but builds the result from two points rather than
		/// four values.
		/// </summary>
		public virtual ExtentUV add(ExtentUV thatExtent)
		{
			PointUV thatLowerBound = thatExtent.lower;
			PointUV thatUpperBound = thatExtent.upper;
			double lowerLeftUCandidate = getMinimum(lower.u, thatLowerBound.u);
			double lowerLeftVCandidate = getMinimum(lower.v, thatLowerBound.v);
			double upperRightUCandidate = getMaximum(upper.u, thatUpperBound.u);
			double upperRightVCandidate = getMaximum(upper.v, thatUpperBound.v);
			
			return new ExtentUV(new PointUV(lowerLeftUCandidate, lowerLeftVCandidate), new PointUV(upperRightUCandidate, upperRightVCandidate));
		}
	}
}
