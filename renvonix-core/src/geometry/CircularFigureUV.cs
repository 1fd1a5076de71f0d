/*
 * Abstract base for 2D circles and circular arcs that keeps the center and radius in holder
 * objects owned by the figure and maps a parameter in [0,1] to an angle around the center.
 * getParametricPoint turns a parameter into a point and getParameterAtPoint turns a point back
 * into a parameter. The percent, distance and nearest-point queries are built on those two, with
 * getTangentAtPoint supplying direction. Open figures sweep from StartAngle through IncludedAngle,
 * while closed ones sweep a full turn from angle zero. Changing the radius or swapping a holder
 * calls resetCachedData afterwards.
 */
using System;
using com.objectspace.jgl;
using Sequence = com.objectspace.jgl.Sequence;
using Array = com.objectspace.jgl.Array;

namespace com.renvonix.geometry
{
    public abstract class CircularFigureUV : SimpleFigureUV, IDataAlongPathUV
    {
        /// <summary>
        /// Returns the center of the circle through three points (the circumcenter) from the 3x3
        /// determinant form of the circle equation. Swapping any two points flips the sign of every
        /// determinant, so the order of the points does not change the result.
        /// </summary>
        public static PointUV getCenter(PointUV p1, PointUV p2, PointUV p3)
        {
            double p1X = p1.u;
            double p1Y = p1.v;
            double p2X = p2.u;
            double p2Y = p2.v;
            double p3X = p3.u;
            double p3Y = p3.v;


            // These are the x²+y² values that fill one column of the determinants below.
            double p1XSqPlusp1YSq = (p1X * p1X) + (p1Y * p1Y);
            double p2XSqPlusp2YSq = (p2X * p2X) + (p2Y * p2Y);
            double p3XSqPlusp3YSq = (p3X * p3X) + (p3Y * p3Y);

            // parts1 is the determinant of the rows (x, y, 1), which is twice the signed triangle
            // area. Collinear or repeated points make it zero, and the divisions then give
            // infinite or NaN coordinates instead of throwing.
            double parts1 = (p1X * (p2Y - p3Y) - p1Y * (p2X - p3X) + 1 * (p2X * p3Y - p3X * p2Y));
            // t1 and t2 are the determinants with the x²+y² column in place of x and y. t1 carries
            // a leading sign flip, so both coordinates take the form -t/(2*parts1).
            double t1 = -1 * (p1XSqPlusp1YSq * (p2Y - p3Y) - p1Y * (p2XSqPlusp2YSq - p3XSqPlusp3YSq) + 1 * (p2XSqPlusp2YSq * p3Y - p3XSqPlusp3YSq * p2Y));
            double t2 = (p1XSqPlusp1YSq * (p2X - p3X) - p1X * (p2XSqPlusp2YSq - p3XSqPlusp3YSq) + 1 * (p2XSqPlusp2YSq * p3X - p3XSqPlusp3YSq * p2X));
            // For example, (1,0), (0,1) and (-1,0) give parts1 = 2, t1 = 0 and t2 = 0, so the
            // center is (0,0).
            return new PointUV(-1 * t1 / (2 * parts1), -1 * t2 / (2 * parts1));
        }

        /// <summary>
        /// This static method will determine if the rule to follow when calculating parametric points for a specific circular figure
        /// should follow right hand coordinate system rules or left hand coordinate system rules.
        /// </summary>
        public static bool shouldUseRightHandRule(PointUV centerPt, PointUV endPt, PointUV intermediatePt)
        {
            //default it to true since the angles on a circle are created by using a standard left to right rule when going
            //counter clockwise.
            bool bUseRightHandRule = true;

            //default to the first quadrant
            int nAngleQuadrant = 1;

            //default to the first quadrant
            int nStartAngleQuadrant = 1;

            AngleUV startAngle = centerPt.findAngle(endPt);
            AngleUV startIndermediateAngle = centerPt.findAngle(intermediatePt);

            // Only the quadrant of the difference between the two center angles decides the
            // result, not the quadrant of either angle on its own.
            nAngleQuadrant = startAngle.subtract(startIndermediateAngle).Quadrant;

            // nStartAngleQuadrant stays 1, so case 1 keeps the default of true and the result is
            // false only when the difference lies in quadrant 4.
            switch (nAngleQuadrant)
            {
                case 1:
                    if (nStartAngleQuadrant == 4)
                    {
                        bUseRightHandRule = true;
                    }
                    break;
                case 4:
                    if (nStartAngleQuadrant == 1)
                    {
                        bUseRightHandRule = false;
                    }
                    break;
                default:
                    break;
            }
            return bUseRightHandRule;
        }

        /// <summary>
        /// Compares the two Centroid values with PointUV.Equals; the radius plays no part and no
        /// tolerance is added here.
        /// </summary>
        public bool isConcentric(CircularFigureUV circularFigureUV)
        {
            return Centroid.Equals(circularFigureUV.Centroid);
        }

		/* data */
        private OwnedPointHolderUV centerHolder;
        private OwnedDoubleValueHolder radiusHolder;

        public CircularFigureUV()
            : base()
        {
            centerHolder = new OwnedPointHolderUV(this);
            radiusHolder = new OwnedDoubleValueHolder(this);
        }

        public virtual PointUV Center
        {
            get
            {
                return centerHolder.getPoint();
            }

        }

        /// <summary>
        /// This is a one-element sequence holding only the radius holder; the center is exposed
        /// separately through getPointHolders.
        /// </summary>
        public override Sequence DoubleValueHolders
        {
            get
            {
                return new Array(1,  /* bounded by 1 */ radiusHolder);
            }

        }

        public override double[] ParametricRange
        {
            get
            {
                return new double[] { 0.0, 1.0 };
            }

        }

        public virtual double Radius
        {
            get
            {
                return radiusHolder.getValue();
            }
            set
            {
                radiusHolder.setValue(value);
                resetCachedData();
            }
        }

		/// <summary>
		/// Return the 'radius' point. This is a point that, along with the center point will
		/// fully describebe the radius of the circle-like figure.
		/// <p>
		/// The point value is calculated by checking the value of the Radius and adding that to the X-Coordinate of
		/// the center point.
		/// </p>
		/// </summary>
		/// <returns> PointUV - the point that will specify the end of a radius drawn from the cetner of the
		/// circle-like figure.</returns>
		public virtual PointUV RadiusPoint
        {
            get
            {
				// The offset is along +u only, and applyTransform uses just its distance from the
				// center. For example, center (2,3) with radius 5 gives (7,3).
				return centerHolder.getPoint().add(new PointUV(Radius, 0.0));
            }
        }

        public override PointUV ReferencePoint
        {
            get
            {
                return Center;
            }

        }

        public override Sequence SelfIntersections
        {
            get
            {
                return new Array();
            }

        }

        /// <summary>
        /// Method returns true if the Radius is too small, so small it is basically a point.
        /// Basically NOT a valid figure dimension
        /// </summary>
        public override bool Degenerate
        {
            get
            {
                // Any radius below 1e-06 counts as degenerate, and so does every negative radius.
                return radiusHolder.getValue() < 1e-06;
            }

        }

        public override void applyTransform(TransformUV transform)
        {
            // The radius is rebuilt as the distance between the transformed center and the
            // transformed radius point. For example, center (0,0) with radius 2 scaled by 3 gives
            // radius point (6,0) and radius 6.
            modifyCircularFigure(transform.transform(this.Center), transform.transform(this.RadiusPoint));
        }

        public IPointHolderUV getCenterHolder()
        {
            return centerHolder;
        }

        public override Sequence getPointHolders()
        {
            return new Array(1, centerHolder);
        }

        public override double getLengthFromExtentsToCenter(ExtentUV figureExtents)
        {
            // Gives the distance between the two centers in multiples of the radius. Extents
            // center (3,4), this center (0,0) and radius 5 give 1.0; a zero radius gives an
            // infinite or NaN result.
            return (figureExtents.Center.distance(this.Center) / this.Radius);
        }

        public override double getParameterAtPoint(PointUV candidatePoint)
        {
            // Only the direction from the center matters here, so every point on the same ray gets
            // the same parameter.
            AngleUV candidateAngle = Center.findAngle(candidatePoint);
            double dRatio = 0.0;
            if (isClosed())
            {
                // A closed figure spreads its angle over a full turn, so an angle of π gives 0.5.
                dRatio = candidateAngle.Radians / AngleUV.TWO_PI.Radians;
            }
            else
            {
                AngleUV startAngle = StartAngle;
                // The sweep from the start angle to the candidate follows the figure's winding,
                // with a full turn added or subtracted before the sign check.
                AngleUV radianMeasure = isRightHandRule() ? candidateAngle.subtract(startAngle).add(AngleUV.TWO_PI) : startAngle.subtract(candidateAngle).subtract(AngleUV.TWO_PI);

                if (radianMeasure.Radians < 0.0)
                {
                    radianMeasure = radianMeasure.add(AngleUV.TWO_PI);
                }

                AngleUV includedAngle = IncludedAngle;
                // Dividing by the absolute included angle turns the sweep into a fraction. For
                // example, a sweep of π/2 on an arc of π gives 0.5.
                dRatio = radianMeasure.Radians / Math.Abs(includedAngle.Radians);
            }

            // Candidates outside the arc's sweep give ratios beyond the range and are pinned to 0
            // or 1.
            if (dRatio < 0)
            {
                dRatio = 0.0;
            }
            else if (dRatio > 1)
            {
                dRatio = 1.0;
            }

            return dRatio;
        }

        public VectorUV getTangentAtPoint(PointUV targetPoint, bool bRightHandRule)
        {
            VectorXYZ stdNormal = new VectorXYZ(0.0, 0.0, 1.0);
            VectorUV p1 = targetPoint.subtract(this.Center).asVector();
            VectorXYZ radiusVector3D = new VectorXYZ(p1.u, p1.v, 0.0);
            // Crossing +z with the radius vector (ru, rv, 0) gives (-rv, ru, 0), which is the
            // radius turned a quarter-turn counterclockwise. For example, at (1,0) about center
            // (0,0) the tangent is (0,1), and it becomes (0,-1) when bRightHandRule is false.
            VectorXYZ tempVect = stdNormal.crossProduct(radiusVector3D).normalize();
            VectorUV tangent2D = new VectorUV(tempVect.x, tempVect.y);
            if (!bRightHandRule) tangent2D = tangent2D.reverse();
            return tangent2D;
        }

        public bool evaluateAtPercentAlong(double percentAlong, out double paramAt, out PointUV pointAt, out VectorUV tangentAt, out Nullable<bool> bIsAtTerminalPoint)
        {
            bIsAtTerminalPoint = false;
            // The percentage is clamped to [0,100] first, so 150 behaves as 100 and -5 as 0.
            percentAlong = percentAlong > 100 ? 100 : percentAlong;
            percentAlong = percentAlong < 0 ? 0 : percentAlong;
            paramAt = percentAlong / 100; // convert to a parameter range of 0 to 1
            pointAt = getParametricPoint(paramAt); // try parameter first
            // A point in the first half is compared with Start and any other point with End.
            // Within 1e-06, the stored end point replaces the computed one and the terminal flag
            // is set.
            if (percentAlong < 50)
            {
                if (pointAt.distance(this.Start) < 1e-06)
                {
                    pointAt = this.Start;
                    bIsAtTerminalPoint = true;
                }
            }
            else
            {
                if (pointAt.distance(this.End) < 1e-06)
                {
                    pointAt = this.End;
                    bIsAtTerminalPoint = true;
                }
            }
            tangentAt = this.getTangentAtPoint(pointAt, this.isRightHandRule());
            return true;
        }

        public bool evaluateAtDistanceAlong(double distanceAlong, out double paramAt, out PointUV pointAt, out VectorUV tangentAt, out Nullable<bool> bIsAtTerminalPoint, out Nullable<bool> bIsBeyondTerminalPoints)
        {
            bIsAtTerminalPoint = false;
            bIsBeyondTerminalPoints = false;
            // A zero TotalLength makes the parameter infinite or NaN. NaN fails both range tests
            // below and lands in the past-End branch.
            paramAt = distanceAlong / this.TotalLength;
            if (this.isClosed())
            {
                // For example, distance 15 on length 10 gives 1.5 % 1 = 0.5. C#'s % keeps the
                // sign, so a negative distance still gives a negative parameter, and a distance
                // equal to the length wraps to 0.
                paramAt = paramAt % 1;
            }
            if ((paramAt >= 0) && (paramAt <= 1))
            {
                // On a reversed figure the parameter is mirrored, stays mirrored for the terminal
                // check below, and the tangent is flipped to match.
                if (isReversed())
                {
                    paramAt = 1 - paramAt;
                }
                pointAt = this.getParametricPoint(paramAt);
                tangentAt = this.getTangentAtPoint(pointAt, this.isRightHandRule());
                if (isReversed())
                {
                    tangentAt = tangentAt.reverse();
                }
            }
            else if (paramAt < 0)
            {
                tangentAt = this.getTangentAtPoint(Start, this.isRightHandRule());
                tangentAt = tangentAt.normalize();
                double distance = distanceAlong;
                // Before the start, the point is extrapolated in a straight line along the tangent
                // at Start. With a positive TotalLength, distanceAlong is negative here, so the
                // point moves against the tangent.
                pointAt = Start.asVector().add(tangentAt.scale(distance)).asPoint();
            }
            else
            {
                tangentAt = this.getTangentAtPoint(End, this.isRightHandRule());
                tangentAt = tangentAt.normalize();
                // Past the end, only the excess over TotalLength is used. For example, distance 12
                // on length 10 places the point 2 units along the tangent at End.
                double distance = distanceAlong - this.TotalLength;
                pointAt = End.asVector().add(tangentAt.scale(distance)).asPoint();
            }

            if (paramAt < 0.5)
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
            // A snapped point is never reported as beyond the ends, even when it came from
            // extrapolation.
            if (!bIsAtTerminalPoint.Value)
            {
                bIsBeyondTerminalPoints = (paramAt < 0) || (paramAt > 1);
            }
            return true;
        }

        public double TotalLength
        {
            get { return getLength(); }
        }

        public override PointUV getParametricPoint(double param)
        {
            // Parameters outside [0,1] give null rather than an extrapolated point, so callers
            // must check for it.
            if (param < 0 || param > 1)
            {
                return null;
            }
            double dRads = 0.0;
            if (isClosed())
            {
                // The full turn starts in the +u direction from the center. For example, center
                // (1,1), radius 2 and parameter 0.25 give angle π/2 and the point (1,3).
                dRads = AngleUV.TWO_PI.Radians * param;
            }
            else
            {
                // With a non-positive radius the angle stays 0, and the point is the center
                // shifted by Radius along u.
                if (Radius > 0)
                {
                    dRads = StartAngle.Radians + IncludedAngle.Radians * param;
                }
            }
            return new PointUV(Center.u + (Radius * Math.Cos(dRads)), Center.v + (Radius * Math.Sin(dRads)));
        }

        public IDoubleValueHolder getRadiusHolder()
        {
            return radiusHolder;
        }

        public CompositeFigureUV getSectorFigure()
        {
			// Builds a closed outline: a circle on its own, or an arc joined to its centroid by
			// one line to Start and one line back from End. Any other subclass gives an empty
			// composite.
			CompositeFigureUV sector = new CompositeFigureUV();
			if (this is CircleUV)
			{
				sector.addFigure(this);
			}
			else if (this is CircularArcUV)
			{
				sector.addFigure(new LineUV(Centroid, Start));
				sector.addFigure(this);
				sector.addFigure(new LineUV(End, Centroid));
			}
			return sector;
        }

        public override bool isEquivalent(FigureUV figure)
        {
            if (!(figure is CircularFigureUV))
            {
                return false;
            }
            CircularFigureUV circularFigure = (CircularFigureUV)figure;
            PointUV thisCenter = Center;
            double thisRadius = Radius;
            PointUV paramCenter = circularFigure.Center;
            double paramRadius = circularFigure.Radius;
            // Only the center and the radius are compared, so an arc and a circle on the same
            // circle count as equivalent.
            return thisCenter.Equals(paramCenter) && (Math.Abs(thisRadius - paramRadius) < 1e-06);

        }

        public void modifyCircularFigure(PointUV center, PointUV start)
        {
            // The radius is the straight distance to start; for example, center (0,0) and start
            // (3,4) give 5.
            modifyCircularFigure(center, center.distance(start));
        }

        public void modifyCircularFigure(PointUV center, double radius)
        {
            centerHolder.setPoint(center);
            radiusHolder.setValue(radius);
        }

        public void setCenterHolder(OwnedPointHolderUV centerHolder)
        {
            // Installs the new holder, claims it through Owner and resets cached data; the
            // previous holder is left as it was.
            this.centerHolder = centerHolder;
            centerHolder.Owner = this;
            resetCachedData();
        }

        public void setRadiusHolder(OwnedDoubleValueHolder radiusHolder)
        {
            this.radiusHolder = radiusHolder;
            radiusHolder.Owner = this;
            resetCachedData();
        }

        protected internal override PointUV getNearestPointOnFigure(PointUV dstPoint, bool isClosed, ExtentUV extents)
        {
            double dParameterAt = getParameterAtPoint(dstPoint);
            PointUV nearestPt = getParametricPoint(dParameterAt);
            // getParameterAtPoint pins points outside an arc's sweep to 0 or 1. When it reports 1,
            // the end nearer to dstPoint in straight distance is chosen instead, so a point lying
            // past the start snaps to Start.
            if (dParameterAt >= 1.0 && dstPoint.distance(Start) < dstPoint.distance(End))
            {
                nearestPt = Start;
            }
            return nearestPt;
        }

        /// <summary>
        /// Base figures run forward. evaluateAtDistanceAlong mirrors the parameter and the tangent
        /// when a subclass returns true.
        /// </summary>
        public virtual bool isReversed() {
            return false;
        }
    }
}
