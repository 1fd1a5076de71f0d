/*
 * Represents an immutable 2D point with u and v coordinates and holds the arithmetic, distance and
 * containment tests that other geometry types call on it. Methods build and return new points
 * rather than changing the receiver, whose coordinates are readonly. Line queries rest on three
 * measures: Euclidean distance to a point, signed distance to the infinite line through two
 * points, and the sum-of-distances test in isWithinLine, which isInsideLine, isOutsideOfEnd and
 * getClosestLine build on. isWithinDistance dispatches by figure type through isWithinFigure to
 * the private isWithin overloads and recurses into composite figures. The clipper methods map a
 * point between clipped and unclipped space by adding or removing a clipper's offset. A point is
 * serialized as two doubles, u then v.
 */
using System;

using com.renvonix.utils;

using com.objectspace.jgl;
using com.objectspace.jgl.adapters;
using Array = com.objectspace.jgl.Array;

namespace com.renvonix.geometry
{
	/// <summary>
	/// Generic PCS Point implementation
	/// 
	/// </summary>
	[Serializable]
	public sealed class PointUV : IComparable <PointUV>
	{
        /// <summary>
        /// Tolerance used by Equals, isWithinLine, isOutsideOfStart, normalize and
        /// isOnLineTolerant; with it, (1, 2) and (1.0000005, 2) compare equal.
        /// </summary>
        public const double UV_EPSILON = 0.000001;
        internal const long serialVersionUID = -3881856276800448805L;

		/// <summary>
		/// Both coordinates are readonly, so a shared instance such as ORIGIN_UV cannot be changed
		/// through any reference.
		/// </summary>
		public readonly double u, v;
		public PointUV(double u,double v)
		{
			this.u = u;
			this.v = v;
		}

        public PointUV(PointUV copy) : this(copy.u, copy.v)
        {
        }


        /// <summary>
        /// Orders by u first and uses v only to break ties, so (1, 5) sorts before (2, 0) and (1,
        /// 2) before (1, 3). The comparison is exact, with no epsilon, so two points that Equals
        /// treats as equal can still compare as nonzero. A NaN coordinate fails every test and
        /// falls through to 0.
        /// </summary>
        public int CompareTo(PointUV that) {
            if( u < that.u ) return -1;
            if( u > that.u ) return 1;
            if( v < that.v ) return -1;
            if( v > that.v ) return 1;
            return 0;
        }

        /// <summary>
        /// Averages each coordinate, so (0, 0) and (4, 2) give (2, 1).
        /// </summary>
        public static PointUV midPoint(PointUV first, PointUV second)
        {
            return new PointUV((first.u + second.u) / 2, (first.v + second.v) / 2);
        }


        public PointUV add(PointUV that)
        {
            return new PointUV(u + that.u, v + that.v);
        }

        public VectorUV asVector()
        {
            return new VectorUV(u, v);
        }
        
        /// <summary>
        /// Places the point on the z = 0 plane.
        /// </summary>
        public PointXYZ asXYZ()
        {
            return new PointXYZ(u, v, 0);
        }

        public PointUV copy()
        {
            return new PointUV(u, v);
        }

        /// <summary>
        /// Scales each coordinate's offset from center and adds center back, so (3, 1) about (1, 1)
        /// with factor 2 gives (5, 1). A factor of 0 collapses to center, and a negative factor
        /// mirrors through it.
        /// </summary>
        public PointUV scaleAbout(PointUV center, double scaleFactor) {
            double newV = (v - center.v) * scaleFactor + center.v;
            double newU = (u - center.u) * scaleFactor + center.u;
            return new PointUV(newU, newV);
        }

        /// <summary>
        /// Has two modes. When bMustProjectInsideLine is set, only lines whose perpendicular
        /// projection of this point falls strictly between their endpoints are candidates, and they
        /// are ranked by distance to the infinite line. Otherwise every line is ranked by
        /// distanceToBoundedLine. Elements that are not LineUV are skipped, and null is returned
        /// when no candidate remains.
        /// </summary>
        public LineUV getClosestLine(Sequence figuresSet, bool bMustProjectInsideLine) {
            LineUV lineResult = null;
            double dDist = Double.MaxValue;
            if (bMustProjectInsideLine == true) {
                Sequence insideLinesSet = new Array();
                foreach (Object aFig in figuresSet) {
                    if (aFig is LineUV) {
                        LineUV aLine = (LineUV)aFig;
                        PointUV aProjectedPoint = aLine.getProjection(this);
                        if (aProjectedPoint.isInsideLine(aLine) == true) {
                            insideLinesSet.add(aLine);
                        }
                    }
                }

                // distance(LineUV) is signed, so Abs compares magnitudes only. Using <= lets a
                // later line at equal distance replace an earlier one.
                foreach (LineUV aLine in insideLinesSet) {
                    double d = Math.Abs(distance(aLine));
                    if (d <= dDist) {
                        dDist = d;
                        lineResult = aLine;
                    }
                }
            }
            else {
                foreach (Object aFig in figuresSet) {
                    LineUV aLine = aFig as LineUV;
                    if (aLine != null) {
                        double d = distanceToBoundedLine(aLine);
                        // Using strict < keeps the first of several equally near lines.
                        if (d < dDist) {
                            dDist = d;
                            lineResult = aLine;
                        }
                    }
                }
            }
            return lineResult;
        }

        /// <summary>
        /// Compares only the two endpoints, not the nearest point along the segment.
        /// </summary>
        public PointUV getClosestPoint(LineUV line) {
            Sequence pointXYZsSet = new Array();
            pointXYZsSet.add(line.Start);
            pointXYZsSet.add(line.End);
            return getClosestPoint(pointXYZsSet);
        }

        /// <summary>
        /// Returns this point itself when the sequence is empty. Each element is cast to PointUV,
        /// so any other type throws InvalidCastException. Ties keep the earliest element.
        /// </summary>
        public PointUV getClosestPoint(Sequence pointsSet) {
            PointUV pResult = this;
            double dDist = Double.MaxValue;
            ForwardIterator it = pointsSet.start();
            while (it.atEnd() == false) {
                PointUV aPoint = (PointUV)it.nextElement();
                double d = distance(aPoint);
                if (d < dDist) {
                    dDist = d;
                    pResult = aPoint;
                }
            }

            return pResult;
        }

        public PointUV getFurthestPoint(LineUV line) {
            Sequence pointXYZsSet = new Array();
            pointXYZsSet.add(line.Start);
            pointXYZsSet.add(line.End);
            return getFurthestPoint(pointXYZsSet);
        }

        public PointUV getFurthestPoint(Sequence pointsSet) {
            PointUV pResult = this;
            // Starting at 0 means an empty sequence, or one whose points all coincide with this
            // one, returns this point itself.
            double dMax = 0.0;
            ForwardIterator it = pointsSet.start();
            while (it.atEnd() == false) {
                PointUV aPoint = (PointUV)it.nextElement();
                double d = distance(aPoint);
                if (d > dMax) {
                    dMax = d;
                    pResult = aPoint;
                }
            }

            return pResult;
        }

        /// <summary>
        /// Reverses the offset applied by getClippedPoint. For each non-exclusive ViewClipper, a
        /// copy of its figure is translated by the clipper's offset. If this point lies in the
        /// translated figure, the point minus that offset is returned. For example, with offset
        /// (10, 0) and a unit square at the origin, (10.5, 0.5) maps to (0.5, 0.5). The first match
        /// wins. Exclusive clippers and other element types are ignored, and an unmatched point
        /// comes back unchanged.
        /// </summary>
        public PointUV getUnclippedPoint(Sequence clipperSet) {
            if (clipperSet != null && clipperSet.isEmpty() == false) {
                ForwardIterator iter = clipperSet.start();
                while (iter.hasMoreElements()) {
                    Object aUntyped = iter.nextElement();
                    if (aUntyped is ViewClipper) {
                        ViewClipper aClipper = (ViewClipper)aUntyped;
                        if (aClipper.Exclusive == false) {
                            PointUV p = aClipper.OffsetPoint;
                            FigureUV clippingFace = aClipper.ClippingFigure.copy();
                            clippingFace.applyTransform(TransformUV.newTranslation(p.u, p.v));
                            if (clippingFace.isPointInFigure(this)) {
                                return this.copy().offset(-p.u, -p.v);
                            }
                        }
                    }
                }
            }
            return this;
        }


        /// <summary>
        /// Distance from the origin, so (3, 4) gives 5.
        /// </summary>
        public double Length {
            get { return Math.Sqrt(u * u + v * v); }
        }

        public double distance(PointUV that) {
            return Math.Sqrt((u - that.u) * (u - that.u) +
                (v - that.v) * (v - that.v));
        }

        /// <summary>
        /// Skips the square root and keeps the same ordering as distance, which makes it useful for
        /// comparisons.
        /// </summary>
        public double distance_squared(PointUV that) {
            return (u - that.u) * (u - that.u) +
                (v - that.v) * (v - that.v);
        }

        /// <summary>
        /// Returns the signed distance to the infinite line through Start and End, written as A*u +
        /// B*v + C = 0. For a non-vertical line, A is the slope, B is -1 and C is the intercept.
        /// For example, with (0,0)-(2,2) the point (0, 2) gives -2/√2 ≈ -1.414. When |dx| &lt; 1e-9
        /// the line is treated as u = x1, so (1, 1) against (3,0)-(3,5) gives -2; coincident
        /// endpoints also take this branch. The sign depends on the side, so callers that need a
        /// magnitude take Abs.
        /// </summary>
        public double distance(LineUV line) {
            PointUV p1 = line.Start;
            PointUV p2 = line.End;
            double x1 = p1.u;
            double y1 = p1.v;
            double x2 = p2.u;
            double y2 = p2.v;
            double A = 0.0;
            double B = 0.0;
            double C = 0.0;
            if (Math.Abs(x2 - x1) < 0.000000001) {
                A = 1.0;
                B = 0.0;
                C = -x1;
            } else {
                double dx = x2 - x1;
                A = (y2 - y1) / dx;
                B = -1;
                C = (x2 * y1 - x1 * y2) / dx;
            }

            return (A * u + B * v + C) / Math.Sqrt(A * A + B * B);
        }

        /// <summary>
        /// Builds a segment from the axis origin to ten times the direction beyond it and reuses
        /// the line formula. Only the segment's direction matters, since the line is infinite.
        /// </summary>
        public double distance(AxisUV axis) {
            PointUV p1 = axis.origin;
            VectorUV v = axis.direction;
            PointUV p2 = p1.add(v.asPoint().scale(10));
            return this.distance(new LineUV(p1, p2));
        }

        /// <summary>
        /// A divisor of 0 yields infinities or NaN under IEEE arithmetic, which isValid reports.
        /// </summary>
        public PointUV divide(double divisor) {
            return new PointUV(u / divisor, v / divisor);
        }

        public double dotProduct(PointUV that) {
            return u * that.u + v * that.v;
        }

        /// <summary>
        /// Compares each coordinate separately against UV_EPSILON, not the Euclidean distance. The
        /// relation is not transitive: (0,0) equals (0.0000006,0), and that equals (0.0000012,0),
        /// but the first and third differ.
        /// </summary>
        public override bool Equals(Object obj) {
            if (!(obj is PointUV)) {
                return false;
            }
            PointUV p = (PointUV)obj;
            return (Math.Abs(u - p.u) < UV_EPSILON) && (Math.Abs(v - p.v) < UV_EPSILON);
        }

        /// <summary>
        /// Works like Equals with a caller-chosen tolerance. The comparison is strict, so an
        /// epsilon of 0 never matches.
        /// </summary>
        public bool equals(Object obj, double epsilon) {
            if (!(obj is PointUV)) {
                return false;
            }
            PointUV p = (PointUV)obj;
            return (Math.Abs(u - p.u) < epsilon) && (Math.Abs(v - p.v) < epsilon);
        }

        /// <summary>
        /// Finds the direction from this point to that one. A non-vertical offset uses the tangent
        /// of its slope, which alone cannot tell opposite directions apart, so PI is added when
        /// deltaX is negative. A vertical or zero-length offset uses QUADRANT_II when going up or
        /// not moving, and QUADRANT_IV when going down. In that downward case deltaX is not
        /// negative, so TWO_PI is then added as well. TWO_PI is also added whenever deltaX is not
        /// negative but deltaY is.
        /// </summary>
        public AngleUV findAngle(PointUV that) {
            double deltaY = that.v - v;
            double deltaX = that.u - u;
            AngleUV angle = null;

            if (Math.Abs(deltaX) > 0.000000001) {
                double rad = deltaY/deltaX;
                angle = AngleUV.fromTangent(rad);
            } else if (deltaY > 0 || Math.Abs(deltaY) < 0.000000001) {
                angle = AngleUV.QUADRANT_II;
            } else {
                angle = AngleUV.QUADRANT_IV;
            }
            if (deltaX < 0 && (Math.Abs(deltaX) >= 0.000000001)) {
                angle = angle.add(AngleUV.PI);
            }
            else if (deltaY < 0)
            {
                angle = angle.add(AngleUV.TWO_PI);
            }
            return angle;
        }


        /// <summary>
        /// Gives the angle between the directions to p1 and to p2 as seen from this point.
        /// </summary>
        public AngleUV findAngle(PointUV p1, PointUV p2) {
            return findAngle(p1).subtract(findAngle(p2));
        }

        /// <summary>
        /// Maps a point forward into clipped space. The first clipper whose untranslated figure
        /// contains the point supplies an offset that is added to it; for example, offset (10, 0)
        /// turns (0.5, 0.5) into (10.5, 0.5). If no figure contains the point, the result is null,
        /// or this point when returnOriginalIfClipped is set. A null or empty set returns the point
        /// unchanged. foreach casts every element to ViewClipper, so other element types throw.
        /// </summary>
        public PointUV getClippedPoint(Sequence clipperSet, bool returnOriginalIfClipped = false) {
            if (clipperSet != null && clipperSet.isEmpty() == false) {
                PointUV pTest = null;
                foreach (ViewClipper aClipper in clipperSet) {
                    if (aClipper.ClippingFigure.isPointInFigure(this) == true) {
                        PointUV p = aClipper.OffsetPoint;
                        pTest = this.copy().offset(p.u, p.v);
                        break;
                    }
                }
                if (pTest != null)
                    return pTest;
                else if (returnOriginalIfClipped == false)
                    return null;
                else return this;
            }
            return this;
        }

        /// <summary>
        /// Returns the visible, possibly offset, point, or null when it is hidden. A first pass
        /// collects exclusive clippers and tests the non-exclusive ones; the first non-exclusive
        /// figure that contains the point supplies the offset. If non-exclusive clippers exist but
        /// none contains the point, the result is null. The point must then lie inside every
        /// exclusive figure. With only exclusive clippers, the test runs on an unshifted copy.
        /// </summary>
        public PointUV isHiddenByClipperSet(Sequence clipperSet) {
            if (clipperSet != null && clipperSet.isEmpty() == false) {
                Sequence exclusiveOnlySet = new Array();
                PointUV testPoint = null;
                bool bInclusive = false;
                ForwardIterator iter = clipperSet.start();
                while (iter.hasMoreElements()) {
                    Object aUntyped = iter.nextElement();
                    if (aUntyped is ViewClipper) {
                        ViewClipper aClipper = (ViewClipper)aUntyped;
                        if (aClipper.Exclusive == true)
                            exclusiveOnlySet.add(aClipper);
                        else {
                            bInclusive = true;
                            if (testPoint == null) {
                                PointUV p = aClipper.OffsetPoint;
                                FigureUV clippingFace = aClipper.ClippingFigure.copy();
                                if (clippingFace.isPointInFigure(this)) {
                                    testPoint = this.copy().offset(p.u, p.v);
                                }
                            }
                        }
                    }
                }
                if (bInclusive) { // At least one inclusive clipper was included in the base clipper set
                    if (testPoint == null) // The point was not even in the clip plane for the inclusive clip
                        return null;
                    else {
                        if (exclusiveOnlySet.isEmpty())
                            return testPoint; // no exclusions, so the point is considered visible
                    }
                } else
                    testPoint = this.copy();

                // Symetric visibility Test
                {
                    // Exclusive figures are tested against the offset point, not the original.
                    ForwardIterator iter2 = exclusiveOnlySet.start();
                    while (iter2.hasMoreElements()) {
                        ViewClipper aClipper = (ViewClipper)iter2.nextElement();
                        FigureUV clippingFace = aClipper.ClippingFigure;
                        if (!clippingFace.isPointInFigure(testPoint))
                            return null;
                    }
                    return testPoint;
                }
            }
            return this;
        }

        /// <summary>
        /// Moves radius along the angle from this point, so from (1, 1) with cosine 0, sine 1 and
        /// radius 2 the result is (1, 3). A negative radius goes the opposite way.
        /// </summary>
        public PointUV getRadialPoint(AngleUV angle, double radius) {
            return new PointUV(u + radius * angle.Cosine, v + radius * angle.Sine);
        }

        public override int GetHashCode() {
            return (int)((u + v) * 1000);
        }

        /// <summary>
        /// Within the segment but not at either endpoint, where "at" means Equals within
        /// UV_EPSILON.
        /// </summary>
        public bool isInsideLine(LineUV line) {
            if (Equals(line.Start)) return false;
            if (Equals(line.End)) return false;
            return isWithinLine(line);
        }

        /// <summary>
        /// The cross product of B−A and C−A equals |AB| times C's perpendicular distance from the
        /// line. Comparing it with the larger of |dx| and |dy| lets C pass only when that distance
        /// is under roughly one coordinate unit (between 0.707 and 1, depending on direction),
        /// whatever the segment's length. For A(0,0) and B(10,0), C(5,0.5) gives 5 &lt; 10 and
        /// passes, while C(5,1) gives 10 &gt;= 10 and fails. When A equals B, 0 &gt;= 0 rejects
        /// every point.
        /// </summary>
        public bool isOnLine(LineUV line) {
            PointUV aStart = line.Start;
            PointUV aEnd = line.End;

            double ax = aStart.u;
            double ay = aStart.v;
            double bx = aEnd.u;
            double by = aEnd.v;
            double cx = this.u;
            double cy = this.v;
                                                                    
            // To skip some computations, test for fault conditions                                                                
            // 1. If we are comparing against the slope of the line, then we shortcut the calculation, removing all hard computations. The slope cannot be less than percision on both sides of the triangle calculation
            if (Math.Abs((by - ay) * (cx - ax) - (cy - ay) * (bx - ax)) >= Math.Max(Math.Abs(bx - ax), Math.Abs(by - ay)))
                return false;
            
            // Using parameterized line equations and compare on a seperate axis - all checks can be done algebraicly in linear time.
            // 2. If Ax < Bx then Cx < Bx, but does not exclude the point being outside the line - (Ax > Cx > Bx) then the point is isnt on the line   
            // 2. If Ay < By then Cy < By, does note exclude the point being outside the line - (Ay > Cy > By) then the point is no on the line      
            // 2. If Ax > Bx then Cx > Bx, but does note exclude the point being outside the line - (Ax < Cx < Bx) then the point is no on the line  
            // 2. If Ay > By then Cy > By, Bx does note exclude the point being outside the line - (Ay < Cy < By) then the point is no on the line     
           if ((bx < ax && ax < cx) || (by < ay && ay < cy))
                return false;
           // With the check just above, these reject C lying beyond A (first pair) or beyond B
           // (last pair) on either axis. For A(0,0), B(10,0) and C(12,0), the check after this one
           // fires because 0 < 10 < 12. The comparisons are strict, so C exactly at an endpoint
           // passes.
           if((cx < ax && ax < bx) || (cy < ay && ay < by))
                return false;
            if ((ax < bx && bx < cx) || (ay < by && by < cy))
                return false;
            if ((cx < bx && bx < ax) || (cy < by && by < ay))
                return false;
                                                            
            return true;
        }

        /// <summary>
        /// Uses the same distance test as isOnLine, but each range check requires a separation
        /// larger than UV_EPSILON. So C(10.0000005, 0) still counts as on (0,0)-(10,0), where
        /// isOnLine rejects it.
        /// </summary>
        public bool isOnLineTolerant(LineUV line)
        {
            double aEPSILON = PointUV.UV_EPSILON;

            PointUV aStart = line.Start;
            PointUV aEnd = line.End;

            double ax = aStart.u;
            double ay = aStart.v;
            double bx = aEnd.u;
            double by = aEnd.v;
            double cx = this.u;
            double cy = this.v;

                                                       
            // To skip some computations, test for fault conditions                                                                
            // 1. If we are comparing against the slope of the line, then we shortcut the calculation, removing all hard computations. The slope cannot be less than percision on both sides of the triangle calculation
            if (Math.Abs((by - ay) * (cx - ax) - (cy - ay) * (bx - ax)) >= Math.Max(Math.Abs(bx - ax), Math.Abs(by - ay)))
                return false;

            // Using parameterized line equations and compare on a seperate axis - all checks can be done algebraicly in linear time.
            // 2. If Ax < Bx then Cx < Bx, but does not exclude the point being outside the line - (Ax > Cx > Bx) then the point is isnt on the line   
            // 2. If Ay < By then Cy < By, does note exclude the point being outside the line - (Ay > Cy > By) then the point is no on the line      
            // 2. If Ax > Bx then Cx > Bx, but does note exclude the point being outside the line - (Ax < Cx < Bx) then the point is no on the line  
            // 2. If Ay > By then Cy > By, Bx does note exclude the point being outside the line - (Ay < Cy < By) then the point is no on the line    
            if ((bx + aEPSILON < ax && ax + aEPSILON < cx) || (by + aEPSILON < ay && ay + aEPSILON < cy))
                return false;
            if ((cx + aEPSILON < ax && ax + aEPSILON < bx) || (cy + aEPSILON < ay && ay + aEPSILON < by))
                return false;
            if ((ax + aEPSILON < bx && bx + aEPSILON < cx) || (ay + aEPSILON < by && by + aEPSILON < cy))
                return false;
            if ((cx + aEPSILON < bx && bx + aEPSILON < ax) || (cy + aEPSILON < by && by + aEPSILON < ay))
                return false;

            return true;
        }

        /// <summary>
        /// Works by elimination. Any point neither on the segment nor past Start counts, including
        /// points well off the line.
        /// </summary>
        public bool isOutsideOfEnd(LineUV line) {
            return !isWithinLine(line) && !isOutsideOfStart(line);
        }

        /// <summary>
        /// The sum is zero only when Start lies between this point and End, meaning the point sits
        /// on the extension beyond Start. For S(0,0), E(10,0) and P(-2,0): 2 + 10 − 12 = 0, which
        /// is true. P equal to Start also gives 0, so Start itself counts.
        /// </summary>
        public bool isOutsideOfStart(LineUV line) {
            return (distance(line.Start) + line.Start.distance(line.End) - distance(line.End)) < PointUV.UV_EPSILON;
        }

        public bool isOutsideOfEnd(PointUV start, PointUV end) {
            LineUV line = new LineUV(start, end);
            return !isWithinLine(line) && !isOutsideOfStart(line);
        }

        public bool isOutsideOfStart(PointUV start, PointUV end) {
            LineUV line = new LineUV(start, end);
            return (distance(line.Start) + line.Start.distance(line.End) - distance(line.End)) < PointUV.UV_EPSILON;
        }

        /// <summary>
        /// Both NaN and infinity in either coordinate make the point invalid.
        /// </summary>
        public bool isValid() {
            if (Double.IsInfinity(u) || Double.IsInfinity(v) || Double.IsNaN(u) || Double.IsNaN(v))
                return false;
            else
                return true;
        }


        /// <summary>
        /// A composite is searched child by child and returns true at the first hit; an empty
        /// composite gives false. Other figures go through isWithinFigure.
        /// </summary>
        public bool isWithinDistance(FigureUV figure, double d) {
            if (figure is CompositeFigureUV) {
                ForwardIterator iter = ((CompositeFigureUV)figure).Figures.start();
                while (iter.atEnd() == false) {
                    FigureUV aFig = (FigureUV)iter.nextElement();
                    if (isWithinDistance(aFig, d)) {
                        return true;
                    }
                }
            } else if (isWithinFigure(figure, d)) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The distances to the two endpoints sum to the segment length only for points on it. For
        /// (0,0)-(4,0), (1,0) gives 1 + 3 − 4 = 0, while (2,1) gives about 0.472. The excess near
        /// the midpoint is about 2h²/L for offset h, so the accepted offset grows with length L and
        /// is about 0.0014 when L = 4.
        /// </summary>
        public bool isWithinLine(LineUV line) {
            return (distance(line.Start) +
                this.distance(line.End) -
                line.Start.distance(line.End)) < UV_EPSILON;
        }


        public bool isWithinLine(PointUV start, PointUV end) {
            LineUV line = new LineUV(start, end);
            return isWithinLine(line);
        }

        /// <summary>
        /// Samples points on the full circle or ellipse, starting at the start angle for a
        /// right-hand arc and at the end angle otherwise. It steps epsilon degrees over 360 degrees
        /// and returns true when any sample lies within 0.05 of this point. A circle of radius 4
        /// gets a 0.1° step and 3601 samples; radius 100 is clamped to a 0.01° step and 36001
        /// samples. A zero radius makes epsilon infinite, but the radius check returns false before
        /// the loop runs.
        /// </summary>
        public bool isWithinArc(FigureUV arc) {
            if (!(arc is CircularArcUV || arc is EllipticalArcUV))
                return false;

            bool isCircle = true;
            double epsilon = 0;
            const double DISTANCE = 0.4;

            double majorRadius = 0;
            double minorRadius = 0;
            double arcRadius = 0;

            AngleUV majorAxisAngle = AngleUV.ZERO;

            PointUV start = null;
            PointUV end = null;
            PointUV centroid = null;

            bool isRightHand;

            if (arc is CircularArcUV) {
                start = arc.Start;
                end = arc.End;
                centroid = arc.Centroid;
                arcRadius = centroid.distance(start);
                AngleUV includedAngle = ((CircularArcUV)arc).IncludedAngle;
                isRightHand = ((CircularArcUV)arc).isRightHandRule();
                epsilon = Math.Max(DISTANCE / arcRadius, 0.01);

                if (arcRadius < UV_EPSILON)
                    return false;
            }
            else {
                isCircle = false;
                start = arc.Start;
                end = arc.End;
                centroid = arc.Centroid;
                majorRadius = ((EllipticalArcUV)arc).MajorRadius;
                minorRadius = ((EllipticalArcUV)arc).MinorRadius;
                AngleUV includedAngle = ((EllipticalArcUV)arc).IncludedAngle;
                majorAxisAngle = ((EllipticalArcUV)arc).MajorAxisAngle;
                isRightHand = ((EllipticalArcUV)arc).isRightHandRule();
                // The ellipse step is five times finer than a circle of the same major radius, so
                // major radius 4 gives 0.02° and 18001 samples.
                epsilon = Math.Max(DISTANCE / majorRadius / 5.0, 0.01);

                if (majorRadius < UV_EPSILON)
                    return false;
            }

            AngleUV cumAngle;
            AngleUV arcangle = AngleUV.fromRadians(0);
            if (isRightHand)
                cumAngle = centroid.findAngle(start);
            else
                cumAngle = centroid.findAngle(end);
            int loopCount = (int)(360 / epsilon + 1);
            AngleUV aStep = AngleUV.fromDegrees(epsilon);
            while (loopCount-- > 0) {
                double x = 0;
                double y = 0;
                if (isCircle) {
                    x = centroid.u + arcangle.add(cumAngle).Cosine * arcRadius;
                    y = centroid.v + arcangle.add(cumAngle).Sine * arcRadius;
                } else {
                    double temp1 = 0;
                    double temp2 = 0;
                    // Gives the ellipse point in its own axes from the tangent t of the sample
                    // angle: x = ab/√(a²t² + b²) and y = x·t. Where the cosine is near zero the
                    // tangent is unusable, so (0, b) is used instead.
                    if (Math.Abs(arcangle.add(cumAngle).Cosine) >= UV_EPSILON) {
                        double angle = arcangle.add(cumAngle).Tangent;
                        double temp3 = Math.Sqrt(majorRadius * majorRadius * angle * angle + minorRadius * minorRadius);
                        temp1 = majorRadius * minorRadius / temp3;
                        temp2 = temp1 * angle;
                    } else {
                        temp1 = 0;
                        temp2 = minorRadius;
                    }
                    // Rotates the local point by the major axis angle and moves it to the
                    // centroid.
                    x = centroid.u + temp1 * majorAxisAngle.Cosine - temp2 * majorAxisAngle.Sine;
                    y = centroid.v + temp1 * majorAxisAngle.Sine + temp2 * majorAxisAngle.Cosine;
                }
                PointUV aPoint = new PointUV(x, y);
                if (aPoint.distance(this) < 0.05)
                    return true;
                arcangle = arcangle.add(aStep);
            }
            return false;
        }

        public PointUV midPoint(PointUV that) {
            return midPoint(this, that);
        }

        public PointUV normalize() {
            double d = Length;
            if (Math.Abs(d) < UV_EPSILON) {
                return ORIGIN_UV;
            } else if (d == 1) {
                return this;
            } else {
                return new PointUV(u / d, v / d);
            }
        }

        public PointUV offset(VectorUV vector) {
            return offset(vector.u, vector.v);
        }

        public PointUV offset(double u, double v) {
            return new PointUV(this.u + u, this.v + v);
        }

        public PointUV reflect(AxisUV axis) {
            return TransformUV.newReflection(axis).transform(this);
        }

        public PointUV scale(double multiplier) {
            return new PointUV(u * multiplier, v * multiplier);
        }

        public PointUV subtract(PointUV that) {
            return new PointUV(u - that.u, v - that.v);
        }

        public override String ToString() {
            return "PointUV(" + u.ToString() + "," + v.ToString() + ")";
        }

        public String toString(int valueWidth, int behindDecimal) {
            return "PointUV (" +
                ApplicationContext.formatNumber(u, behindDecimal, valueWidth) + ", " +
                ApplicationContext.formatNumber(v, behindDecimal, valueWidth) + ")";
        }


        /// <summary>
        /// The explicit casts select the matching private overload. Any other figure type falls
        /// back to the vertex and face walk.
        /// </summary>
        private bool isWithinFigure(FigureUV figure, double d) {
            bool bWithin = false;
            if (figure is LineUV) {
                bWithin = isWithin((LineUV)figure, d);
            }
            else if (figure is CircleUV) {
                bWithin = isWithin((CircleUV)figure, d);
            }
            else if (figure is CircularArcUV) {
                bWithin = isWithin((CircularArcUV)figure, d);
            }
            else if (figure is EllipticalArcUV) {
                bWithin = isWithin((EllipticalArcUV)figure, d);
            }
            else if (figure is RectangleUV) {
                bWithin = isWithin((RectangleUV)figure, d);
            }
            else {
                bWithin = isWithin(figure, d);
            }
            return bWithin;
        }

        /// <summary>
        /// The point must first be near the full circle. The direction from the center to the point
        /// must then lie within the arc.
        /// </summary>
        private bool isWithin(CircularArcUV arc, Double d) {
            CircleUV circle = arc.asCircle();
            if (!isWithin(circle, d)) {
                return false;
            }
            if (arc.Center.findAngle(this).isWithinArc(arc)) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The bounding-square checks reject distant points cheaply. The final test accepts points
        /// near the ring, not the disc interior. With center (0,0), radius 5 and d 0.1, (5.05, 0)
        /// passes but (0, 0) fails, since |5 − 0| = 5.
        /// </summary>
        private bool isWithin(CircleUV circle, double d) {
            PointUV center = circle.Center;
            double radius = circle.Radius;
            if (u > center.u + radius + d) return false;
            if (u < center.u - radius - d) return false;
            if (v > center.v + radius + d) return false;
            if (v < center.v - radius - d) return false;
            if (Math.Abs(radius - distance(center)) < d) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The cast to FigureUV routes the ellipse through the generic vertex walk. The angle
        /// checks then keep only directions strictly between start and end in the arc's sense, so a
        /// wrapped right-hand arc with start 1 and end 0.5 accepts angle 2.
        /// </summary>
        private bool isWithin(EllipticalArcUV arc, double d) {
            EllipseUV ellipse = arc.asEllipse();
            if (!isWithin((FigureUV)ellipse, d)) {
                return false;
            }
            double angle = arc.Center.findAngle(this).Radians;
            double start = arc.StartAngle.Radians;
            double end = arc.EndAngle.Radians;
            if (arc.isRightHandRule()) {
                if (end > start) {
                    return ((angle < end) && (angle > start));
                } else {
                    return ((angle < end) || (angle > start));
                }
            } else {
                if (end > start) {
                    return ((angle > end) || (angle < start));
                } else {
                    return ((angle < start) && (angle > end));
                }
            }
        }

        /// <summary>
        /// Grows the extents by d on each side and rejects empty vertex data or points outside.
        /// FaceData holds, for each face, a count n followed by n vertex indices. VertexData stores
        /// three floats per vertex, and the third is ignored. Faces [3, 0, 1, 2] give edges 0-1,
        /// 1-2 and 2-0 when closed, and only 0-1 and 1-2 when open.
        /// </summary>
        private bool isWithin(FigureUV figure, double d) {
            FloatArray positions = figure.VertexData;
            IntArray faceData = figure.FaceData;
            ExtentUV extent = figure.Extents;
            extent = new ExtentUV(extent.lower.subtract(new PointUV(d, d)), extent.upper.add(new PointUV(d, d)));
            if (positions.isEmpty() || !extent.includes(this)) {
                return false;
            }
            int count = 0;
            int size = faceData.size();
            while (count < size) {
                int count1 = faceData.intAt(count++);
                if (count1 > 0) {
                    int n = count1;
                    int from = faceData.intAt(count);
                    PointUV start = new PointUV(positions.floatAt(3 * from), positions.floatAt(3 * from + 1));
                    // Only a closed figure gets the closing edge back to the first vertex.
                    int edges = figure.isClosed() ? n : n - 1;
                    for (int i = 1; i <= edges; i++) {
                        // i % n maps i = n back to the first index, which supplies the closing
                        // edge.
                        int to = faceData.intAt(count + (i % n));
                        PointUV end = new PointUV(positions.floatAt(3 * to), positions.floatAt(3 * to + 1));
                        // Every edge, axis-aligned ones included, is tested.
                        if (isWithin(new LineUV(start, end), d)) {
                            return true;
                        }
                        start = end;
                        from = to;
                    }
                }
                // count already points past the count word, so adding count1 skips that face's
                // indices.
                count = count + count1;
            }
            return false;
        }

        /// <summary>
        /// Inside the segment's bounding box, the result is the perpendicular distance to the line;
        /// outside it, the distance to the nearer endpoint. For (0,0)-(4,4), (1,2) gives about
        /// 0.707 and (5,5) gives about 1.414.
        /// </summary>
        public double distanceToBoundedLine(LineUV line) {
            PointUV lineStart=line.Start;
			PointUV lineEnd=line.End;

            bool bInBounds = true;

            if( v > Math.Max(lineStart.v, lineEnd.v) ) bInBounds = false;
			else if( v < Math.Min(lineStart.v, lineEnd.v) ) bInBounds = false;
			else if( u < Math.Min(lineStart.u, lineEnd.u) ) bInBounds = false;
			else if( u > Math.Max(lineStart.u, lineEnd.u) ) bInBounds = false;

            
            if (bInBounds == false) {
                double d1 = this.distance(lineStart);
                double d2 = this.distance(lineEnd);
                return Math.Min(d1, d2);
            }
            else {
                return Math.Abs(line.asAxis().distanceTo(this));
            }
        }


        /// <summary>
        /// Grows the bounding box by d for a cheap rejection. After that, the squared cross product
        /// over the squared length gives the squared perpendicular distance, and the projection
        /// parameter decides whether to measure to the line or to an endpoint. For (0,0)-(4,3),
        /// point (4,0) and d 3: 144/25 = 5.76 ≤ 9, and param = 0.64 lies in [0,1], so the result is
        /// true.
        /// </summary>
        private bool isWithin(LineUV line, double d) {
            PointUV start = line.Start;
            PointUV end = line.End;
            if (v > Math.Max(start.v, end.v) + d) return false;
            if (v < Math.Min(start.v, end.v) - d) return false;
            if (u < Math.Min(start.u, end.u) - d) return false;
            if (u > Math.Max(start.u, end.u) + d) return false;

            // For a nearly axis-aligned segment, the grown box alone decides. Near the ends, a
            // point up to d·√2 from an endpoint therefore passes.
            if (Math.Abs(start.u - end.u) <= 0.00001 ||
                Math.Abs(start.v - end.v) <= 0.00001) {
                return true;
            }

            double x1 = start.u;
            double y1 = start.v;
            double x2 = end.u;
            double y2 = end.v;
            double dx = x2 - x1;
            double dy = y2 - y1;
            double x3 = u - x1;
            double y3 = v - y1;
            if ((dy * x3 - dx * y3) * (dy * x3 - dx * y3) / (dx * dx + dy * dy) > d * d)
            {
                return false;
            }
            // Squaring d here lets the endpoint checks compare squared distances without square
            // roots.
            d *= d;
            // Projection parameter: 0 at start, 1 at end.
            double param = (dx * x3 + dy * y3) / (dx * dx + dy * dy);
            if (param >= 0 && param <= 1)
            {
                return true;
            }
            if (param < 0)
            {
                return (x3 * x3 + y3 * y3) < d;
            }
            else if (param > 1)
            {
                return ((u - x2) * (u - x2) + (v - y2) * (v - y2)) < d;
            }
            return false;
        }

        /// <summary>
        /// The width + height + d box is a coarse bound that holds for any rotation. The offset is
        /// then projected onto the rotated axes, and only a point in the band within d of the edges
        /// counts. For an unrotated 4×2 rectangle at the origin with d 0.1, (2.05, 0) passes and
        /// (0, 0) fails.
        /// </summary>
        private bool isWithin(RectangleUV rectangle, double d) {
            PointUV centroid = rectangle.Centroid;
            double width = rectangle.Width;
            double height = rectangle.Height;
            if (u > centroid.u + width + height + d) return false;
            if (u < centroid.u - width - height - d) return false;
            if (v > centroid.v + width + height + d) return false;
            if (v < centroid.v - width - height - d) return false;

            double rot = rectangle.Angle.Radians;
            double cosRot = Math.Cos(rot);
            double sinRot = Math.Sin(rot);

            VectorUV dx = new VectorUV(cosRot, sinRot);
            VectorUV dy = new VectorUV(-sinRot, cosRot);
            VectorUV dxyz = new VectorUV(u - centroid.u, v - centroid.v);
            double dotx = dxyz.dotProduct(dx);
            double doty = dxyz.dotProduct(dy);
            double hw = 0.5 * width;
            double hh = 0.5 * height;
            if ((Math.Abs(dotx) < hw - d) && (Math.Abs(doty) < hh - d))
                return false; // point is clearly inside rectangle;
            if ((Math.Abs(dotx) > hw + d) || (Math.Abs(doty) > hh + d))
                return false; // point is clearly outside rectangle
            return true; // unable to conclude; call it 'within epsilon'
        }


        /// <summary>
        /// Writes u then v; ReadFromStream reads them back in the same order.
        /// </summary>
        public void writeToStream(RenvonixMemoryStream dataStream)
        {
            dataStream.WriteDouble (u);
            dataStream.WriteDouble (v);
        }

        public static PointUV ReadFromStream(RenvonixMemoryStream dataStream)
        {
            double u = dataStream.ReadDouble ();
            double v = dataStream.ReadDouble ();
            return new PointUV(u, v);
        }

        /// <summary>
        /// Shared (0, 0) instance, which normalize returns for near-zero lengths.
        /// </summary>
        public static readonly PointUV ORIGIN_UV = new PointUV(0, 0);
	}
}
