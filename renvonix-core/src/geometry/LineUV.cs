using System;
using jgl = com.objectspace.jgl;

using com.renvonix.utils;

namespace com.renvonix.geometry
{
    /// <summary>This class represents a logical sketch line.</summary>
    public class LineUV : SimpleFigureUV, IDataAlongPathUV
	{
		/// <summary>This property gets the total length of this line.</summary>
		public double TotalLength
		{
			get
			{
				return getLength();
			}
		}

		/// <summary>This property gets the angle.</summary>
		/// <returns>The vector angle of this.</returns>
		virtual public AngleUV Angle
        {
            get
            {
                return startHolder.getPoint().findAngle(endHolder.getPoint());
            }

		}

		/// <summary>
		/// Returns the centroid of this line (the midpoint!)
		/// </summary>
		/// <returns>the midpoint</returns>
        public override PointUV Centroid
        {
            get
            {
                PointUV sPoint = startHolder.getPoint();
                PointUV ePoint = endHolder.getPoint();
                return new PointUV((ePoint.u + sPoint.u) / 2.0, (ePoint.v + sPoint.v) / 2.0);
            }
        }

		/// <summary>This property gets the end point (this is active data in this class).</summary>
		/// <returns>The end point of this line.</returns>
		override public PointUV End
        {
            get
            {
                return endHolder.getPoint();
            }
        }

		/// <summary>This gets the end points.</summary>
		/// <returns>The end points of this.</returns>
		public override jgl.Sequence EndPoints
        {
            get
            {
                jgl.Array pts = new jgl.Array();
                pts.add(this.Start);
                pts.add(this.End);
                return pts;
            }
        }

		/// <summary>This property gets the extents.</summary>
		/// <returns>The extents of this.</returns>
		public override ExtentUV ExtentsFromAnalyticalData
        {
            get
            {
                return new ExtentUV(startHolder.getPoint().u, startHolder.getPoint().v, endHolder.getPoint().u, endHolder.getPoint().v);
            }

		}

		override public jgl.Sequence OpenFigures
        {
            get
            {
                return new jgl.Array(1, this);
            }
        }

		public override double[] ParametricRange
        {
            get
            {
                return new double[]{0.0, 1.0};
            }
        }

		/// <summary>This property gets the perpendicular line.</summary>
		/// <returns>The perpendicular line.</returns>
        public virtual LineUV PerpendicularLine
        {
            get
            {
                TransformUV transform = TransformUV.newRotationAboutPoint(AngleUV.HALF_PI, Start);
                LineUV lineRet = (LineUV)copy();
                lineRet.applyTransform(transform);
                return lineRet;
            }

        }

		/// <summary>This property gets the reference point.</summary>
		/// <returns>The reference point.</returns>
		public override PointUV ReferencePoint
        {
            get
            {
                return Start;
            }

        }

		/// <summary>This property gets the reference points.</summary>
		/// <returns>The reference points.</returns>
        public override jgl.Sequence ReferencePoints
        {
            get
            {
                jgl.Array ptArray = new jgl.Array();
                ptArray.add(Start);
                ptArray.add(End);
                return ptArray;
            }
        }

		public override jgl.Sequence SelfIntersections
        {
            get
            {
                return new jgl.Array();
            }
        }

		/// <summary>This gets the start point (only active data in this class).</summary>
		/// <returns>The start point of this line.</returns>
		override public PointUV Start
        {
            get
            {
                return startHolder.getPoint();
            }
        }

		/// <summary>Returns whether this constitutes a degenerate figure.</summary>
		/// <returns>Returns whether this constitutes a degenerate figure.</returns>
		public override bool Degenerate
        {
            get
            {
                // Any line shorter than 1e-6, including one whose points are unset, counts as
                // degenerate.
                return getLength() < 1.0E-06;
            }
        }
        
		public virtual bool Horizontal
        {
            get
            {
                if (Math.Abs(Start.v - End.v) < 1E-06)
                    return true;
                return false;
            }
        }
		public virtual bool Vertical
        {
            get
            {
                if (Math.Abs(Start.u - End.u) < 1E-06)
                    return true;
                return false;
            }
        }
        /// <summary>Gets the longest distance between any two points in the given sequence.</summary>
        /// <param name="points">the point sequence</param>
        /// <returns>the found line, or a line with start == end.</returns>
        public static LineUV getLongestLine(jgl.Sequence points)
        {
            double longestDistance = - 1.0;
            LineUV retLine = new LineUV();

            // With fewer than two points the loop never runs and the returned line has no points
            // set.
            for (int i = 0; i < points.size() - 1; i++)
            {
                PointUV p1 = (PointUV)points.at(i);

                for (int j = i + 1; j < points.size(); j++)
                {
                    PointUV p2 = (PointUV)points.at(j);

                    double distance = p1.distance(p2);

                    // The strict greater-than keeps the first pair found when distances tie.
                    if (distance > longestDistance)
                    {
                        retLine.modifyLine(p1, p2);
                        longestDistance = distance;
                    }
                }
            }

            return retLine;
        }


        /// <summary>Gets the shortest distance between any two points in the given sequence.</summary>
        /// <param name="points">the point sequence</param>
        /// <returns>the found line, or a line with start == end.</returns>
        public static LineUV getShortestLine(jgl.Sequence points)
        {
            double shortestDistance = Double.MaxValue;
            LineUV retLine = new LineUV();

            for (int i = 0; i < points.size() - 1; i++)
            {
                PointUV p1 = (PointUV)points.at(i);

                for (int j = i + 1; j < points.size(); j++)
                {
                    PointUV p2 = (PointUV)points.at(j);

                    double distance = p1.distance(p2);

                    // The strict less-than keeps the first pair found when distances tie, and
                    // duplicate points give a zero-length line.
                    if (distance < shortestDistance)
                    {
                        retLine.modifyLine(p1, p2);
                        shortestDistance = distance;
                    }
                }
            }

            return retLine;
        }
        private OwnedPointHolderUV startHolder, endHolder;


        private void  InitBlock()
        {
            // Both holders name this line as owner, which lets point changes reset this line's
            // cached data.
            startHolder = new OwnedPointHolderUV((ICachedData) this);
            endHolder = new OwnedPointHolderUV((ICachedData) this);
        }

        /// <summary>This is the default constructor. This creates an empty line.</summary>
        public LineUV()
        {
            InitBlock();
        }

        /// <summary>This constructs a line between 2 2D points.</summary>
        /// <param name="start">Start of line.</param>
        /// <param name="end">End of line.</param>
        public LineUV(PointUV start, PointUV end)
        {
            InitBlock();
            modifyLine(start, end);
        }

        /// <summary>This constructs a line by using a starting point
        /// and a direction from that point.</summary>
        /// <param name="origin">Beginning point of line.</param>
        /// <param name="direction">Direction to move from start.</param>
        public LineUV(PointUV origin, VectorUV direction)
            :this(origin, origin.add(direction.asPoint()))
        {
            // EndConstructor
        }

        /// <summary>This applies a transform to this.</summary>
        /// <param name="transform">The transform to apply.</param>
        public override void applyTransform(TransformUV transform)
        {
            modifyLine(transform.transform(startHolder.getPoint()), transform.transform(endHolder.getPoint()));
        }

        /// <summary>This method returns the line as an axis.</summary>
        /// <returns>The axis version of the line.</returns>
        public virtual AxisUV asAxis()
        {
            return new AxisUV(Start, End);
        }

		
		/// <summary>was changed from name as Vector</summary>
		/// <returns>vector</returns>
		public virtual VectorUV asVector()
        {
            return new VectorUV(Start, End);
        }

        /// <summary>This method copies this type of figure.</summary>
        /// <returns>A copy of this type of figure.</returns>
        public override FigureUV copy()
        {
            return new LineUV(startHolder.getPoint(), endHolder.getPoint());
        }

        /// <summary>This method clones the line.</summary>
        /// <returns>The clone of the line.</returns>
        public override Object Clone()
        {
            return copy();
        }

        /// <summary>This method dumps the figure.</summary>
        /// <param name="prefix">A line prefix for debugging.</param>
        public override void debugDump(String prefix)
        {
            if (prefix == null) prefix = "";
            Console.WriteLine(prefix + "LineUV.debugDump(" + ApplicationContext.getShortClassNameAndHash(this) + ")");
            prefix += "   ";
            Console.WriteLine(prefix + "startHolder = " + ApplicationContext.getShortClassNameAndHash(startHolder));
            Console.WriteLine(prefix + "endHolder   = " + ApplicationContext.getShortClassNameAndHash(endHolder));
            Console.WriteLine(prefix + "start       = " + startHolder.getPoint()?.ToString());
            Console.WriteLine(prefix + "end         = " + endHolder.getPoint()?.ToString());
            Console.WriteLine(prefix + "direction   = " + asAxis().direction?.ToString());
        }

        /// <summary>This method bounds the line to the extent.</summary>
        /// <param name="targetExtent">the bounding extent.</param>
        /// <returns>the bounded line, or null if no bounding needed.</returns>
        public LineUV boundToExtent(ExtentUV targetExtent)
        {
            // get the intersection points for the line with the extent

            PointUV firstHit = null;
            PointUV secondHit = null;

            LineUV[] sides = targetExtent.Sides;

            // Only the first two distinct hits on the extent's sides are used, and a hit counts
            // only if it lies within the extent to 1e-6.
            for (int i = 0; i < 4; i++)
            {
                PointUV hit = findIntersection(sides[i]);

                if ((hit != null) && (targetExtent.includes(hit, 0.000001)))
                {
                    if (firstHit == null)
                    {
                        firstHit = hit;
                    }
                    else
                    {
                        // A line through a corner hits two sides at the same point, so repeats are
                        // skipped to get a real second point.
                        if (!hit.Equals(firstHit))
                        {
                            secondHit = hit;
                            break;
                        }
                    }
                }
            }

            // The line is treated as infinite here, so null means it misses the extent or just
            // touches one point, not that it lies wholly inside.
            if ((firstHit == null) || (secondHit == null))
            {
                // no bounding required

                return null;
            }

            VectorUV dir1 = new VectorUV(Start, End);
            VectorUV dir2 = new VectorUV(firstHit, secondHit);

            double dot = dir1.dotProduct(dir2);

            // The endpoints are ordered to run in the same direction as this line.
            if (dot > 0.0)
            {
                return new LineUV(firstHit, secondHit);
            }
            else
            {
                return new LineUV(secondHit, firstHit);
            }
        }

        /// <summary>This finds the intersection between 2 lines.</summary>
        /// <param name="that">The other line.</param>
        /// <returns>The intersecting point if it exists; null, otherwise.</returns>
        public virtual PointUV findIntersection(LineUV that)
        {
            // Both lines are treated as infinite, so the point may lie outside either segment.
            return AxisUV.findIntersection(new AxisUV(Start, End), new AxisUV(that.Start, that.End));
        }

        public virtual PointUV findSegmentIntersection(LineUV that)
        {
            PointUV iPoint = findIntersection(that);
            if (iPoint == null)
                return null;

            // The point must lie within both segments, not just on their extended lines.
            if (iPoint.isWithinLine(this) && iPoint.isWithinLine(that))
                return iPoint;
            return null;
        }

        public FigureUV.SegmentIntersectCode intersectAsSegment(FigureUV that, out System.Collections.Generic.List<double> intersectionParams)
        {
            if ((object)that is LineUV)
                return intersectAsSegment((LineUV)(object)that, out intersectionParams);
            else if ((object)that is CircularArcUV)
                return intersectAsSegment((CircularArcUV)(object)that, out intersectionParams);

            intersectionParams = null;
            return FigureUV.SegmentIntersectCode.DoNotInsect;
        }
        /// <summary>
        /// Check for intersection of this (as a segment) with another line.
        /// </summary>
        /// <param name="that">The other line</param>
        /// <param name="intersectionParams">Output param of parametric location of the intersection point, or null if no intersection.</param>
        /// <returns>The intersection code.</returns>
        private FigureUV.SegmentIntersectCode intersectAsSegment(LineUV that, out System.Collections.Generic.List<double> intersectionParams)
        {
            intersectionParams = null;
            double theParam = -1;

            //
            // See http://www.faqs.org/faqs/graphics/algorithms-faq/ Question 1.03
            //

            double denom;    // for locating intersection parameter
            // line 1 end points
            double l11x = this.Start.u;
            double l11y = this.Start.v;
            double l12x = this.End.u;
            double l12y = this.End.v;

            // line 2 end points
            double l21x = that.Start.u;
            double l21y = that.Start.v;
            double l22x = that.End.u;
            double l22y = that.End.v;

            // Denominator for param calculations
            denom = (l11x * (l22y - l21y) + l12x * (l21y - l22y) +
                     l22x * (l12y - l11y) + l21x * (l11y - l12y));

            // Parallel and collinear segments both return Parallel, with no parameters; overlap is
            // not detected here.
            if (Math.Abs(denom) < 0.0000000001)
                return FigureUV.SegmentIntersectCode.Parallel;

            // This is the parameter along this line, from 0 at Start to 1 at End; theParam2 is the
            // same along that line.
            theParam = (l11x * (l22y - l21y) + l21x * (l11y - l22y) +
                        l22x * (l21y - l11y)) / denom;

            double theParam2 = -(l11x * (l21y - l12y) + l12x * (l11y - l21y) +
                  l21x * (l12y - l11y)) / denom;

            // The ends are included, so segments that only touch at an endpoint still intersect.
            if ((theParam >= 0.0 && theParam <= 1.0) &&
                (theParam2 >= 0.0 && theParam2 <= 1.0))
            {
                intersectionParams = new System.Collections.Generic.List<double>();
                intersectionParams.Add(theParam);
                return FigureUV.SegmentIntersectCode.DoIntersect;
            }

            return FigureUV.SegmentIntersectCode.DoNotInsect;

        }

        private FigureUV.SegmentIntersectCode intersectAsSegment(CircularArcUV that, out System.Collections.Generic.List<double> intersectionParams)
        {
            intersectionParams = null;
            FigureUV.SegmentIntersectCode retVal = FigureUV.SegmentIntersectCode.DoNotInsect;
            PointUV circCenter = that.Center;
            double radius = that.Radius;

            VectorUV lineVector = asVector();
            // The line is Start + t * lineVector; putting it into |p - center|² = r² gives a t² +
            // b t + c = 0 with these coefficients.
            VectorUV f = new VectorUV(circCenter, Start);

            // Quadratic Coefficients
            double a = lineVector.dotProduct(lineVector);
            double b = 2 * f.dotProduct(lineVector);
            double c = f.dotProduct(f) - radius * radius;

            double discriminant = b * b - 4 * a * c;

            // A negative discriminant means the infinite line misses the circle; a zero-length
            // line gives a of 0 and t values that are NaN or infinite and fail the range tests.
            if (discriminant < 0.0)
                return retVal;

            // A tangent line gives a zero root, so t1 equals t2 and the same parameter can be
            // added twice.
            discriminant = System.Math.Sqrt(discriminant);

            // If point one is within bounds, build return data
            double t1 = (-b + discriminant) / (2 * a);
            if (t1 >= 0.0 && t1 <= 1.0)
            {
                PointUV intLoc = getParametricPoint(t1);
                // Only hits on the drawn part of the arc count, not on the rest of its circle.
                if (that.isCirleLocationOnVisibleSegment(intLoc))
                {
                    if (intersectionParams == null)
                        intersectionParams = new System.Collections.Generic.List<double>();
                    intersectionParams.Add(t1);
                    retVal = FigureUV.SegmentIntersectCode.DoIntersect;
                }
            }

            // If point two is within bounds, build return data
            double t2 = (-b - discriminant) / (2 * a);
            if (t2 >= 0.0 && t2 <= 1.0)
            {
                PointUV intLoc = getParametricPoint(t2);
                if (that.isCirleLocationOnVisibleSegment(intLoc))
                {
                    if (intersectionParams == null)
                        intersectionParams = new System.Collections.Generic.List<double>();
                    intersectionParams.Add(t2);
                    retVal = FigureUV.SegmentIntersectCode.DoIntersect;
                }
            }

            return retVal;
        }


        /// <summary>This method gets the holder that holds the figure's endpoint.</summary>
        /// <returns>holder The holder of the endpoint.</returns>
        public override IPointHolderUV getEndHolder()
        {
            return endHolder;
        }

        /// <summary>This method returns the segment intersection with the provided line.</summary>
        /// <param name="intersectLine">line to intersect with this figure.</param>
        /// <param name="sort">boolean for sorting the intersection results - currently unused!</param>
        /// <returns>the point intersections.</returns>
        public jgl.Sequence getIntersections(LineUV intersectLine, bool sort)
        {
            jgl.Sequence retSeq = new jgl.Array();

            PointUV iPoint = findSegmentIntersection(intersectLine);
            if (iPoint != null)
                retSeq.add(iPoint);

            return retSeq;
        }

        /// <summary>This gets the length of this.</summary>
        /// <returns>The length of this line.</returns>
        public override double getLength()
        {
            PointUV sPoint = startHolder.getPoint();
            PointUV ePoint = endHolder.getPoint();
            if (sPoint != null && ePoint != null)
            {
                return startHolder.getPoint().distance(endHolder.getPoint());
            }
            else
            {
                return 0.0;
            }
        }

        /// <summary>This method returns the midpoint of the line.</summary>
        /// <returns>The midpoint of the line as specified.</returns>
        public override PointUV getMidpoint()
        {
            PointUV sPoint = startHolder.getPoint();
            PointUV ePoint = endHolder.getPoint();
            return new PointUV(sPoint.u + (ePoint.u - sPoint.u) / 2.0, sPoint.v + (ePoint.v - sPoint.v) / 2.0);
        }

        /// <summary>
        /// Return the overlap of this and that as a line. null if no overlap.
        /// </summary>
        /// <param name="that">the that line</param>
        /// <returns>the line resulting from an overlap.</returns>
        public virtual LineUV getOverlap(LineUV that)
        {
            //NOTE: potentially, more than one correct answer here, but we're just getting out the
            //longest verison!

            PointUV a = null;
            PointUV b = null;

            if (Extents.intersects(that.Extents))
            {
                if (this.isParallel(that))
                {

                    PointUV t1 = Start;
                    PointUV t2 = End;
                    PointUV o1 = that.Start;
                    PointUV o2 = that.End;

                    // Both lines must be parallel and their extents must meet; each endpoint found
                    // inside the other segment becomes one end of the overlap.
                    if (t1.isWithinLine(that))    //{on that's LINE}, and in the max segment bounds
                        a = t1;
                    if (t2.isWithinLine(that))
                    {
                        if (a == null)
                            a = t2;
                        else
                            b = t2;
                    }
                    if (a == null || b == null)
                    {
                        if (o1.isWithinLine(this))
                        {
                            if (a == null)
                                a = o1;
                            else if (b == null && !a.Equals(o1))
                                b = o1;
                        }
                    }
                    if (a == null || b == null)
                    {
                        if (o2.isWithinLine(this))
                        {
                            if (a == null)
                                a = o2;
                            else if (b == null && !a.Equals(o2))
                                b = o2;
                        }
                    }
                }
            }
            // Segments that touch only at one point give null.
            if (a == null || b == null || a.Equals(b))
                return null;

            return new LineUV(a, b);

        }

        /// <summary>This method returns a parallel line at the distance from the point with the angle specified.</summary>
        /// <param name="distance">The distance from the point.</param>
        /// <param name="point">The point of origination.</param>
        /// <param name="angle">The angle to use.</param>
        /// <returns>The parallel line at the distance and angle specified.</returns>
        public virtual LineUV getParallelLine(double distance, PointUV point, AngleUV angle)
        {
            LineUV[] retLines = new LineUV[2];

            // These are the implied parallel lines.
            // Both directions are considered.
            double u1 = distance * angle.Cosine;
            double v1 = distance * angle.Sine;
            PointUV trans1 = new PointUV(u1, v1).add(startHolder.getPoint());
            PointUV trans2 = new PointUV(u1, v1).add(endHolder.getPoint());
            retLines[0] = new LineUV(trans1, trans2);
            if (point.isOnLine(retLines[0]))
            {
                return retLines[0];
            }
            double u2 = distance * angle.add(AngleUV.PI).Cosine;
            double v2 = distance * angle.add(AngleUV.PI).Sine;
            trans1 = new PointUV(u2, v2).add(startHolder.getPoint());
            trans2 = new PointUV(u2, v2).add(endHolder.getPoint());
            retLines[1] = new LineUV(trans1, trans2);
            return retLines[1];
        }

        public override double getParameterAtPoint(PointUV candidatePoint)
        {
            PointUV projPt = getProjection(candidatePoint);
            if (projPt == null)
                return 0;
            PointUV startPt = getStartHolder().getPoint();
            PointUV endPt = getEndHolder().getPoint();
            double p1u = startPt.u;
            double p1v = startPt.v;
            double p2u = endPt.u;
            double p2v = endPt.v;
            double u = projPt.u;
            double v = projPt.v;
            double du = p2u - p1u;
            double dv = p2v - p1v;

            double param = 0;

            // The projection is solved with whichever coordinate changes, and the result is
            // clamped to 0 to 1; a degenerate line gives 0.
            if (Math.Abs(du) > 1e-6)
                param = (u - p1u) / (p2u - p1u);
            else if (Math.Abs(dv) > 1e-6)
                param = (v - p1v) / (p2v - p1v);
            if (param < 0)
                param = 0;
            else if (param > 1)
                param = 1;
            return param;
        }

        public double getParameterAtPointOnLine(PointUV targetPoint)
        {
            PointUV p1 = Start;
            PointUV p2 = End;

            double du = p2.u - p1.u;
            double dv = p2.v - p1.v;

            // The coordinate with the larger change is used, which keeps the division well away
            // from zero; the result is not clamped, so points past the ends give values outside 0
            // to 1.
            if (Math.Abs(du) >= Math.Abs(dv))
            {
                if (Math.Abs(du) > 1e-6)
                    return ((targetPoint.u - p1.u) / du);
            }
            else if (Math.Abs(dv) > 1e-6)
                return ((targetPoint.v - p1.v) / dv);
            return 0;

        }

        /// <summary>
        /// Returns the point on the line parameterized from 0 to 1, 0 being the start point.
        /// </summary>
        /// <param name="param">the parameter location</param>
        /// <returns>the point</returns>
        public override PointUV getParametricPoint(double param)
        {
            // Values outside 0 to 1 give null; getPointAtParameter extrapolates instead.
            if (param < 0.0 || param > 1.0)
                return null;
            return getPointAtParameter(param);
        }

        public PointUV getPointAtParameter(double param)
        {
            PointUV s = startHolder.getPoint();
            PointUV e = endHolder.getPoint();

            // Example: from (0,0) to (4,2), a parameter of 0.25 gives (1, 0.5).
            return new PointUV((1.0 - param) * s.u + (param * e.u), (1.0 - param) * s.v + (param * e.v));
        }

        public double getDistanceFromBoundedLine(PointUV targetPoint)
        {
            VectorUV lineDirection = asAxis().direction.normalize();
            VectorUV targPtVec = targetPoint.subtract(Start).asVector();

            double parAlongLine = lineDirection.dotProduct(targPtVec);

            // Points before Start or past End are measured to the nearer endpoint; between them,
            // the perpendicular distance is used.
            if (parAlongLine < 0)
                return targetPoint.distance(Start);
            else if (parAlongLine > TotalLength)
                return targetPoint.distance(End);

            return targPtVec.crossProduct(lineDirection).Length;
        }
        
         /// <summary>This method projects onto this.</summary>
            /// <param name="dst">The destination point to project onto.</param>
            /// <returns>The projected point of the given destination.</returns>
        public virtual PointUV getProjection(PointUV dst)
		{
			double p1u = Start.u, p1v = Start.v;
			double p2u = End.u, p2v = End.v;
			double f, g, h;
			// A vertical line is written as u - p1u = 0; otherwise as f u - v + h = 0, with f the
			// slope.
			if (Math.Abs(p2u - p1u) < 1e-9)
			{
				f = 1;
				g = 0;
				h = - p1u;
			}
			else
			{
				double denom = p2u - p1u;
				f = (p2v - p1v) / denom;
				g = - 1;
				h = (p2u * p1v - p1u * p2v) / denom;
			}
			double den = f * f + g * g;
			PointUV ret;
			// This is the foot of the perpendicular from dst on the infinite line, which can fall
			// outside the segment.
			if (den > 1e-06)
				ret = new PointUV((g * g * dst.u - f * g * dst.v - f * h) / den, (f * f * dst.v - f * g * dst.u - g * h) / den);
			else
				ret = new PointUV(0.0, 0.0);
			return ret;
		}

        /// <summary>
        /// Returns the point holders for this figure
        /// </summary>
        /// <returns>the holders</returns>
        public override jgl.Sequence getPointHolders()
        {
            jgl.Array retArray = new jgl.Array();
            retArray.add(startHolder);
            retArray.add(endHolder);
            return retArray;
        }

        /// <summary>This method gets the holder that holds the figure's startpoint.</summary>
        /// <returns>The holder of the startpoint.</returns>
        public override IPointHolderUV getStartHolder()
        {
            return startHolder;
        }

        public override bool hasMidpoint()
        {
            return true;
        }

        /// <summary>This method returns true if this is inside of refLine.</summary>
        /// <param name="refLine">The reference line to determine if this is inside of.</param>
        /// <returns>True if this is inside of refLine; false, otherwise.</returns>
        public virtual bool isInsideLine(LineUV refLine)
        {
            return (Start.isWithinLine(refLine) && End.isWithinLine(refLine));
        }

        /// <summary>
        /// Indicates if a point lies on the segment defined by the line start and endpoint.
        /// </summary>
        /// <param name="point">the point to test</param>
        /// <returns>indication if the point is on the line segment or not.</returns>
        public virtual bool isPointOnSegment(PointUV point)
        {
            VectorUV startToPoint = point.subtract(Start).asVector();
            VectorUV endToPoint = point.subtract(End).asVector();

            // The dot product is negative only strictly between the endpoints, so the endpoints
            // themselves and any off-line point in the band between them count as on the segment.
            return startToPoint.dotProduct(endToPoint) < 0.0;
        }

        /// <summary>
        /// Returns if this equals figure within tolerance.
        /// </summary>
        /// <param name="figure">test on equivalence when absorbing an overlapping line</param>
        /// <returns>the equality code</returns>
        public override bool isEquivalent(FigureUV figure)
        {
            if (!(figure is LineUV))
                return false;

            LineUV line = (LineUV)figure;

            PointUV thisStart = this.Start;
            PointUV thisEnd = this.End;
            PointUV thatStart = line.Start;
            PointUV thatEnd = line.End;

            // Lines with the same two endpoints in either direction are equivalent.
            return (thisStart.Equals(thatStart) && thisEnd.Equals(thatEnd)) || (thisStart.Equals(thatEnd) && thisEnd.Equals(thatStart));
        }

        ///<summary> This method moves the reference point</summary>
        public override void modifyFigure(PointUV referencePoint)
        {
            VectorUV v = new VectorUV(this.Start, this.End);
            // The direction and length are kept, with the start moved to the reference point.
            this.modifyLine(referencePoint, referencePoint.offset(v));
        }

        /// <summary>This method modifies the line.</summary>
        /// <param name="start">New start for the line.</param>
        /// <param name="end">New end for the line.</param>
        public virtual void modifyLine(PointUV start, PointUV end)
        {
            startHolder.setPoint(start);
            endHolder.setPoint(end);
        }

        /// <summary>This method modifies the line.</summary>
        /// <param name="start">The new start point.</param>
        /// <param name="length">The new length of the line.</param>
        /// <param name="angle">The new line angle.</param>
        public virtual void modifyLine(PointUV start, double length, AngleUV angle)
        {
            startHolder.setPoint(start);
            PointUV newEnd = new PointUV(start.u + length * Math.Cos(angle.Radians), start.v + length * Math.Sin(angle.Radians));
            endHolder.setPoint(newEnd);
        }

        /// <summary>This method gets the slope.</summary>
        /// <returns>The slope as specified.</returns>
        public double Slope
        {
            get
            {
                double slope;
                PointUV sPoint = startHolder.getPoint();
                PointUV ePoint = endHolder.getPoint();
                    // A vertical line returns 1e10 as its slope, so two vertical lines are
                    // parallel; a horizontal one returns 0.
                    if (Math.Abs(ePoint.u - sPoint.u) > 1.0E-06)
                    {
                        if (Math.Abs(ePoint.v - sPoint.v) > 1.0E-06)
                        {
                            slope = (ePoint.v - sPoint.v) / (ePoint.u - sPoint.u);
                        }
                        else
                        {
                            slope = 0.0;
                        }
                    }
                    else
                    {
                        slope = 1.0E+10;
                    }
                return slope;
            }

        }

        /// <summary>This method returns whether or not this is parallel to that.</summary>
        /// <param name="that">The line to test for parallelism.</param>
        /// <returns>True if this is parallel to that; false, otherwise.</returns>
        public virtual bool isParallel(LineUV that)
        {
            double slopeDifference, thisSlope, thatSlope;
            thisSlope = Slope;
            thatSlope = that.Slope;
            slopeDifference = Math.Abs(thisSlope - thatSlope);

            // The slopes are compared, not the directions, so steep lines with very different
            // large slopes count as not parallel.
            return slopeDifference < 1e-6;
        }

        /// <summary>This method tests if this line segment is perpendicular to that.</summary>
        /// <param name="that">The that line.</param>
        /// <returns>True if this is perpendicular to that; false, otherwise.</returns>
        public virtual bool isPerpendicular(LineUV that)
        {
            double dotCheck = Math.Abs(this.asVector().dotProduct(that.asVector()));
            // An unnormalised dot product is used, so the 1e-6 tolerance gets stricter as the
            // lines get longer.
            return (dotCheck < 1e-6);
        }

        /// <summary>
        /// Determine if the given point is on the left hand side of the given line using the vector method.
        /// This expects coplanar points and works in 3D space.
        /// </summary>
        /// <param name="currentPoint">the point to check to see if it is left</param>
        /// <returns>true if left or false if right</returns>
        public bool isOnLeftHandSide(PointUV currentPoint)
        {
            VectorUV lineVector  = new VectorUV(Start, currentPoint);
            VectorXYZ cross = asVector().crossProduct(lineVector);

            // Points on the line itself give false.
            if (cross.Length == 0)
                return false;
            else if (cross.normalize().z >= 0.0)
                return true;
            else
                return false;
        }

        /// <summary>This method maps this to a figureXYZ.</summary>
        /// <param name="figurePlane">The plane to map the figure to.</param>
        /// <returns>The figure mapped to the figure plane specified.</returns>
        public override FigureXYZ mapToFigureXYZ(PlaneXYZ figurePlane)
        {
            return new LineXYZ(figurePlane.mapUVtoXYZ(startHolder.getPoint()), figurePlane.mapUVtoXYZ(endHolder.getPoint()));
        }

        /// <summary>Reverses the orientation of this figure.</summary>
        public override void reverse()
        {
            // Swapping the holders reverses the line without changing any point; cached data is
            // not reset here.
            OwnedPointHolderUV tpoint = startHolder;
            startHolder = endHolder;
            endHolder = tpoint;
        }

        /// <summary>This method sets the end point.</summary>
        /// <param name="endHolder">The owned point holder to absorb.</param>
        public virtual void setEndHolder(OwnedPointHolderUV endHolder)
        {
            this.endHolder = endHolder;
            this.endHolder.Owner = this;
            this.resetCachedData();
        }

        /// <summary>This method sets the start point.</summary>
        /// <param name="startHolder">The start point.</param>
        public virtual void setStartHolder(OwnedPointHolderUV startHolder)
        {
            this.startHolder = startHolder;
            this.startHolder.Owner = this;
            this.resetCachedData();
        }

        /// <summary>This method translates this line by the delta change specified.</summary>
        /// <param name="delta">The delta change for the given coordinates</param>
        public virtual void translateLine(PointUV delta)
        {
            startHolder.setPoint(startHolder.getPoint().add(delta));
            endHolder.setPoint(endHolder.getPoint().add(delta));
        }

        public bool evaluateAtPercentAlong(double percentAlong, out double paramAt, out PointUV pointAt, out VectorUV tangentAt, out bool? bIsAtTerminalPoint)
        {
            bIsAtTerminalPoint = false;

            // The percentage is clamped to 0 to 100, so the parametric point is never null.
            percentAlong = percentAlong > 100.0 ? 100.0 : percentAlong;
            percentAlong = percentAlong < 0.0 ? 0.0 : percentAlong;

            paramAt = percentAlong / 100.0;

            // is it at either terminal point? Allow some tolerance

            pointAt = getParametricPoint(paramAt);
            tangentAt = this.End.subtract(this.Start).asVector().normalize();

            // Only the nearer endpoint is tested, and a point within 1e-6 of it snaps to it
            // exactly.
            if (percentAlong < 50.0)
            {
                if (pointAt.distance(Start) < 1e-06)
                {
                    pointAt = Start;
                    bIsAtTerminalPoint = true;
                }
            }
            else
            {
                if (pointAt.distance(End) < 1e-06)
                {
                    pointAt = End;
                    bIsAtTerminalPoint = true;
                }
            }

            return true;
        }

        public bool evaluateAtDistanceAlong(double distanceAlong, out double paramAt, out PointUV pointAt, out VectorUV tangentAt, out bool? bIsAtTerminalPoint, out bool? bIsBeyondTerminalPoints)
        {
            bIsAtTerminalPoint = false;
            bIsBeyondTerminalPoints = false;

           
            // A zero-length line gives an infinite or NaN parameter here.
            paramAt = distanceAlong / this.TotalLength;

            pointAt = this.getPointAtParameter(paramAt);
            tangentAt = this.End.subtract(this.Start).asVector().normalize();

            // is it at either terminal point? Allow some tolerance
            if (paramAt < 0.5)
            {
                if (pointAt.distance(Start) < 1e-06)
                {
                    pointAt = this.Start;
                    bIsAtTerminalPoint = true;
                }
            }
            else
            {
                if (pointAt.distance(End) < 1e-06)
                {
                    pointAt = this.End;
                    bIsAtTerminalPoint = true;
                }
            }

            // Distances are not clamped, so a point past either end is extrapolated and flagged as
            // beyond.
            if (!bIsAtTerminalPoint.Value)
            {
                // For lines, it's beyond terminal points if the parameter is outside 0 to 1.
                bIsBeyondTerminalPoints = (paramAt < 0.0 || paramAt > 1.0);
            }
            return true;
        }

        public override String ToString()
        {
            String strRet = base.ToString();
            strRet += "\n";
            strRet = strRet + " start: " + startHolder.getPoint().ToString() + " end:   " + endHolder.getPoint().ToString() + "\n";
            return strRet;
        }

		/// <summary>Creates mesh data (verts, indices and normals) to represent the figure.
		/// This is primarily used by rendering and intersection algorithms.
		/// <p/>
		/// NOTE: There currently is no need to cache this data because it is sufficiently trivial to create on demand.</summary>
		public override void generateMeshData()
        {
			// currently there is simply a one-face mesh to define the path of the line.
			// This enables higher level rendering and intersection algorithms to elegantly pass over this leaf.
			PointUV start = this.startHolder.getPoint();
			PointUV end = this.endHolder.getPoint();
			// The line becomes one face of two vertices lying in z = 0.
			float[] meshVertData = {/*x*/(float)start.u, /*y*/(float)start.v, /*z*/(float)0.0, /*x*/(float)end.u, /*y*/(float)end.v, /*z*/(float)0.0};
			buildSingleFaceMesh(meshVertData);
        }
		
		/// <summary>
        /// This returns the intersection point of this and the other line if it lies within both segments.
        /// </summary>
        /// <param name="otherLine">The other line.</param>
        /// <returns>The intersection point within both segments; null, otherwise.</returns>
        public PointUV insideIntersectionPoint(LineUV otherLine)
        {
            PointUV retPointValue = null;
            PointUV iPoint = asAxis().findIntersection(otherLine.asAxis());
            if (iPoint!=null && iPoint.isWithinLine(this) && iPoint.isWithinLine(otherLine))
                retPointValue = iPoint;
            return retPointValue;

        
        }

        /// <summary>This method gets the nearest point to the destination point on
        /// the figure specified, which is the projection of the destination point
        /// onto this line.</summary>
        /// <param name="dstPoint">Destination point which may or may not be in the same
        /// plane as the figure.</param>
        /// <param name="isClosed">True indicates that this figure is closed; false,
        /// otherwise.</param>
        /// <returns>The nearest point on the given line to the destination point.</returns>
        protected internal override PointUV getNearestPointOnFigure(PointUV dstPoint, bool isClosed, ExtentUV extents)
        {
            // The projection is onto the infinite line, so the nearest point may lie past either
            // end of the segment.
            return getProjection(dstPoint);
        }
    }
}
