/*
 * Converts a line, circle or circular arc, and ellipse or elliptical arc into a BSplineCurveUV
 * with control points stored as flat u,v pairs. A line becomes a degree-1 curve through its two
 * ends. Circular figures are split into at most four equal segments of 90° or less, each a
 * rational quadratic whose middle control point is the crossing of the end tangents. Elliptical
 * figures are rotated and shifted so the major axis lies on u about the origin. They are then
 * built from tangent crossings and a weight solved from the curve's point on the chord-midpoint
 * line, and rotated back.
 */
using System;
using com.renvonix.utils;

namespace com.renvonix.geometry
{
	public sealed class FigureBSplineTransformer
	{
		/// <summary>
		/// Threshold on the solved elliptical weight: below it the arc is split in two instead of
		/// kept as one segment.
		/// </summary>
		private static System.Double SMALL = 1e-10;

		/// <summary>
		/// Result of splitArc: the two new inner control points q1 and r1 and the shared split
		/// point s that lies on the curve.
		/// </summary>
		private sealed class ThreePointsPlusWeight
		{
			internal PointUV q1;

			internal PointUV s;

			internal PointUV r1;

			/// <summary>
			/// One weight shared by both new inner control points; s and the outer ends keep weight
			/// 1.
			/// </summary>
			internal System.Double wqr;

			internal ThreePointsPlusWeight(PointUV q1, PointUV s, PointUV r1, System.Double wqr)
			{
				this.q1   = q1;
				this.s    = s;
				this.r1   = r1;
				this.wqr  = wqr;
			}
		}

		public FigureBSplineTransformer()
		{
		}

		/// <summary>
		/// Converts line to 1st degree open uniform nurb
		/// </summary>
		public static BSplineCurveUV convertToBSpline(LineUV figure)
		{
			LineUV line = figure;

			// Control polygon has 2 points - start and end
			System.Double[] cpoints = new System.Double[4];
			// The array named weights is passed in the slot that the other calls here fill with
			// the knot vector, and the weights slot gets null.
			System.Double[] weights = new System.Double[4];
			PointUV start = line.Start;
			PointUV end = line.End;
			cpoints[0] = start.u;
			cpoints[1] = start.v;
			cpoints[2] = end.u;
			cpoints[3] = end.v;
			// Gives the knot sequence {0, 0, 1, 1}: two control points at degree 1 need 2 + 1 + 1
			// = 4 knots.
			weights[0] = weights[1] = 0.0;
			weights[2] = weights[3] = 1.0;

			// Return 1st degree open uniform nurb
			return new BSplineCurveUV(1, false, false, 2, cpoints, null, weights);
		}

		/// <summary>
		/// Converts circular figure to 2nd degree periodic NURB
		/// - if circle then clockwise or counterclockwise determined
		///   by orientation of first segment, which will always have a weight (w) equal to 1
		/// - if arc then clockwise or counterclockwise determined
		///   by arrangement of arc's start & end points
		/// </summary>
		public static BSplineCurveUV convertToBSpline(CircularFigureUV figure)
		{
			return convertCircularArcToBSpline(figure);
		}

		/// <summary>
		/// Converts elliptical figure to 2nd degree periodic NURB
		/// - if ellipse then clockwise or counterclockwise determined
		///   by orientation of first segment, which will always have a weight (w) equal to 1
		/// - if elliptical arc then clockwise or counterclockwise determined
		///   by arrangement of arc's start & end points
		/// </summary>
		public static BSplineCurveUV convertToBSpline(EllipticalFigureUV figure)
		{
			return convertEllipticalArcToBSpline(figure);
		}

		////////////////////
		// PRIVATE METHODS
		////////////////////

		private static BSplineCurveUV convertCircularArcToBSpline(CircularFigureUV figure)
		{
			CircularArcUV arc = null;

			// Find arc params
			if (figure is CircularArcUV)
			{
				arc = (CircularArcUV)figure;
				// An arc failing isRightHandRule is rebuilt with start and end swapped, so the
				// sweep below is measured from the new start in increasing angle.
				if (!arc.isRightHandRule())
				{
					arc
						= new CircularArcUV(arc.Center, arc.End, arc.Start, true);
				}
			}
			else
			{
				CircleUV circle = (CircleUV)figure;
				// A full circle is handled as an arc whose start and end are the same point; the
				// Start.Equals test below then forces a 2π sweep.
				arc = new CircularArcUV(circle.Center, circle.Start, circle.Start, true);
			}

			System.Double arcStartAngle = arc.StartAngle.Radians;
			System.Double arcEndAngle = arc.EndAngle.Radians;
			// Keeps the sweep positive across the zero angle: start 300° (5.236) and end 30°
			// (0.524) move the start to −60°, giving a 90° sweep.
			if (arcEndAngle < arcStartAngle)
				arcStartAngle -= 2.0 * System.Math.PI;

			System.Boolean isPeriodic = false;
			System.Double arcSweep = arcEndAngle - arcStartAngle;
			// Equal ends would otherwise give a sweep of 0, since equal angles skip the wrap
			// above.
			if (arc.Start.Equals(arc.End))
			{
				// Whole circle
				arcSweep = 2.0 * System.Math.PI;
				isPeriodic = true;
			}

			// Find NURBS params

			// How many segments needed to represent arc?
			System.Int32 numSegments = 1;
			// Caps each segment at 90° so its weight cos(half sweep) stays at or above cos 45° ≈
			// 0.707. For example, a 200° sweep takes 3 segments of about 66.7°, each weighted cos
			// 33.3° ≈ 0.836.
			if (arcSweep <= 0.5 * System.Math.PI)
				numSegments = 1;
			else if (arcSweep <= System.Math.PI)
				numSegments = 2;
			else if (arcSweep <= 1.5 * System.Math.PI)
				numSegments = 3;
			else
				numSegments = 4;

			// Compute segment sweep angle
			System.Double segmentSweepAngle = arcSweep / numSegments;

			// Compute needed control points for NURBS,
			//   including duplicate ctrl points
			System.Int32 numCP = 2 * numSegments + 1;

			// Compute needed weights to represent segment
			System.Double segmentWeight = System.Math.Cos(segmentSweepAngle / 2.0);

			// Compute cp's and weights
			PointUV prevPt = arc.Start;
			// (−sin, cos) is perpendicular to the radius at that angle, so an axis built on it
			// runs along the circle's tangent.
			VectorUV prevRadialVec = new VectorUV(
				-System.Math.Sin(arcStartAngle), System.Math.Cos(arcStartAngle));
			System.Double angle = arcStartAngle;
			System.Int32 index = 0;
			System.Double[] cpoints = new System.Double[2 * numCP];
			System.Double[] weights = new System.Double[numCP];
			// Holds numCP + 3 = 2·numSegments + 4 knots, the count a degree-2 curve with numCP
			// control points needs.
			System.Double[] knots = new System.Double[6 + 2 * (numSegments - 1)];
			weights[0] = 1.0;
			cpoints[0] = prevPt.u;
			cpoints[1] = prevPt.v;
			for (System.Int32 iSegment = 1; iSegment <= numSegments; iSegment++)
			{
				// Compute currPt
				angle += segmentSweepAngle;

				PointUV arcPt = new PointUV(
					arc.Center.u + arc.Radius * System.Math.Cos(angle),
					arc.Center.v + arc.Radius * System.Math.Sin(angle));

				// Control points alternate as on-arc point, tangent crossing, on-arc point: each
				// segment writes its end at index+2 with weight 1 and its middle at index+1.
				cpoints[2 * (index + 2)] = arcPt.u;
				cpoints[2 * (index + 2) + 1] = arcPt.v;
				weights[index + 2]    = 1.0;

				// Compute ctrlPt
				VectorUV arcRadialVec = new VectorUV(
					-System.Math.Sin(angle), System.Math.Cos(angle));

				// The middle control point is where the tangents at the segment's two ends meet.
				// This stays finite because no segment sweeps 180°.
				AxisUV aaxis = new AxisUV(prevPt, prevRadialVec);
				AxisUV baxis = new AxisUV(arcPt, arcRadialVec);
				PointUV ctrlPt = aaxis.findIntersection(baxis);
				cpoints[2 * (index + 1)] = ctrlPt.u;
				cpoints[2 * (index + 1) + 1] = ctrlPt.v;
				weights[index + 1] = segmentWeight;

				// Next segment
				index += 2;

				// The last segment's end is not carried forward because no segment follows it.
				if (iSegment < numSegments)
				{
					prevPt = arcPt;
					prevRadialVec = arcRadialVec;
				}
			}

			// Fill knot vector
			for (System.Int32 iKnot = 0; iKnot < 3; iKnot++)
			{
				knots[iKnot] = 0.0;
				// Fills the last three slots; they take the value numSegments, so one segment
				// gives {0,0,0,1,1,1}.
				knots[3 + 2 * (numSegments - 1) + iKnot]
					= numSegments;
			}

			System.Double dSegLen = 1.0 / numSegments;
			System.Double currentVal = 0.0 + dSegLen;
			System.Int32 iInsert = 3;
			// Adds numSegments−1 doubled interior knots at multiples of 1/numSegments; three
			// segments give 1/3, 1/3, 2/3, 2/3.
			for (System.Int32 iSeg = 2; iSeg <= numSegments; iSeg++)
			{
				knots[iInsert++] = currentVal;
				knots[iInsert++] = currentVal;
				currentVal += dSegLen;
			}

			// Return degree two periodic nurb
			return new BSplineCurveUV(2, false, isPeriodic, numCP, cpoints, weights, knots);
		}

		private static BSplineCurveUV convertEllipticalArcToBSpline(EllipticalFigureUV figure)
		{
			EllipticalArcUV arc = null;

			// Find arc params
			if (figure is EllipticalArcUV)
			{
				arc = (EllipticalArcUV)figure;
				if (!arc.isRightHandRule())
				{
					arc
						= new EllipticalArcUV(arc.Center, arc.MajorRadiusPoint,
						                        arc.MinorRadiusPoint,
						                        arc.End, arc.Start, true);
				}
			}
			else
			{
				EllipseUV ellipse = (EllipseUV)figure;
				arc = new EllipticalArcUV(
					ellipse.Center, ellipse.MajorRadiusPoint, ellipse.MinorRadiusPoint,
					ellipse.Start, ellipse.Start, true);
			}

			// Transform elliptical figure to principle axis system ellipse
			VectorUV transformerX = new VectorUV(arc.Center, arc.MajorRadiusPoint).normalize();
			// cs and sn are the cosine and sine of the major axis angle, taken from the unit
			// vector from the center to the major radius point.
			System.Double cs = transformerX.u;
			System.Double sn = transformerX.v;
			PointUV c = arc.Center;
			PointUV r0 = arc.Start;
			PointUV r1 = arc.End;

			// Shifts by the center and rotates by the negative major axis angle. With the axis
			// along v (cs = 0, sn = 1), center plus (0, a) maps to (a, 0).
			System.Double p0u =  ((r0.u - c.u) * cs + (r0.v - c.v) * sn);
			System.Double p0v = -((r0.u - c.u) * sn - (r0.v - c.v) * cs);
			System.Double p1u =  ((r1.u - c.u) * cs + (r1.v - c.v) * sn);
			System.Double p1v = -((r1.u - c.u) * sn - (r1.v - c.v) * cs);

			PointUV q0 = new PointUV(p0u, p0v); // un-rotated returns math-rotated start
			PointUV q1 = new PointUV(p1u, p1v); // un-rotated returns math-rotated end

			// Builds the same arc as an axis-aligned ellipse centred at the origin, the form the
			// tangent formulas below expect.
			PointUV distOrigin = new PointUV(0.0, 0.0);
			PointUV majRadiusPt = new PointUV(arc.MajorRadius, 0.0);
			PointUV minRadiusPt = new PointUV(0.0, arc.MinorRadius);

			BSplineCurveUV resultArc = convertPrincipleEllipticalArcToBSpline(
				new EllipticalArcUV(distOrigin, majRadiusPt, minRadiusPt, q0, q1, true)
				);

			// Transform control points back to elliptical figure coord system
			System.Double[] controlPoints = resultArc.ControlPoints;
			for (System.Int32 pointIndex = 0; pointIndex < resultArc.ControlPolygonSize; pointIndex++)
			{
				System.Double x = controlPoints[2 * pointIndex];
				System.Double y = controlPoints[2 * pointIndex + 1];

				// Rotates by the major axis angle and adds the center, undoing the earlier
				// transform. Weights are unchanged because this is a rotation plus a shift.
				controlPoints[2 * pointIndex    ] = c.u + x * cs - y * sn;
				controlPoints[2 * pointIndex + 1] = c.v + x * sn + y * cs;
			}

			// Assigning the array back updates the curve whether or not the getter handed out a
			// copy.
			resultArc.ControlPoints = controlPoints;
			return resultArc;
		}

		private static BSplineCurveUV convertPrincipleEllipticalArcToBSpline(EllipticalArcUV arc)
		{
			// If whole ellipse, split into 2 bspline pieces then combine
			if (arc.Start.Equals(arc.End))
			{
				// On an origin-centred ellipse the point through the origin opposite Start is also
				// on the ellipse, so the two halves meet there.
				PointUV negStart = new PointUV(-arc.Start.u, -arc.Start.v);
				EllipticalArcUV arc1 = new EllipticalArcUV(
					arc.Center, arc.MajorRadiusPoint, arc.MinorRadiusPoint,
					arc.Start, negStart, true);
				EllipticalArcUV arc2 = new EllipticalArcUV(
					arc.Center, arc.MajorRadiusPoint, arc.MinorRadiusPoint, negStart, arc.End,
					true);
				BSplineCurveUV arcNurb1 = doConvertPrincipleEllipticalArcToBSpline(arc1);
				BSplineCurveUV arcNurb2 = doConvertPrincipleEllipticalArcToBSpline(arc2);

				return combineEllipticalBSplines(arcNurb1, arcNurb2, true);
			}
			else
				return doConvertPrincipleEllipticalArcToBSpline(arc);
		}

		private static BSplineCurveUV combineEllipticalBSplines(BSplineCurveUV nurbArc1,
																BSplineCurveUV nurbArc2,
																System.Boolean isClosed)
		{
			// Get arc control points
			System.Int32 numCP1 = nurbArc1.ControlPolygonSize;
			System.Int32 numCP2 = nurbArc2.ControlPolygonSize;
			// The first curve's end and the second curve's start are the same point, so the joined
			// polygon has numCP1 + numCP2 − 1 points.
			System.Double[] cpoints = new System.Double[2 * (numCP1 + numCP2 - 1)];
			System.Double[] weights = new System.Double[numCP1 + numCP2 - 1];

			// Copy the 2 arcs into the single nurbs
			System.Double[] controlPoints = nurbArc1.ControlPoints;
			System.Double[] nurb_weights = nurbArc1.Weights;
			for (System.Int32 i1 = 0; i1 < numCP1; i1++)
			{
				cpoints[2 * i1    ] = controlPoints[2 * i1];
				cpoints[2 * i1 + 1] = controlPoints[2 * i1 + 1];
				weights[i1]         = nurb_weights[i1];
			}

			controlPoints = nurbArc2.ControlPoints;
			nurb_weights = nurbArc2.Weights;
			System.Int32 index = numCP1;
			// Starts at 1 to skip the shared join point already copied from the first curve.
			for (System.Int32 i2 = 1; i2 < numCP2; i2++)
			{
				cpoints[2 * index    ] = controlPoints[2 * i2];
				cpoints[2 * index + 1] = controlPoints[2 * i2 + 1];
				weights[index]         = nurb_weights[i2];
				index++;
			}

			// Twelve knots fit degree 2 with 9 control points (9 + 2 + 1), which is what two
			// five-point halves produce.
			System.Double[] knots = { 0, 0, 0, 0.25, 0.25, 0.5, 0.5, 0.75, 0.75, 1, 1, 1 };

			// Return degree two periodic nurb
			return new BSplineCurveUV(2, false, isClosed, numCP1 + numCP2 - 1, cpoints, weights, knots);
		}

		private static BSplineCurveUV doConvertPrincipleEllipticalArcToBSpline(EllipticalArcUV arc)
		{
			PointUV p0 = arc.Start;
			PointUV p2 = arc.End;
			// q1 is the midpoint of the chord; the curve's middle point is searched on the line
			// from q1 towards the tangent crossing.
			PointUV q1 = p0.midPoint(p2);
			System.Double a = arc.MajorRadius;
			System.Double b = arc.MinorRadius;

			// For x²/a² + y²/b² = 1 the gradient is (x/a², y/b²), and (a²·y, −b²·x) is
			// perpendicular to it, so v0 and v2 are tangent directions at the ends.
			VectorUV v0 = new VectorUV(a * a * p0.v, -b * b * p0.u);
			VectorXYZ v0_3d = new VectorXYZ(v0.u, v0.v, 0.0);

			VectorUV v2 = new VectorUV(a * a * p2.v, -b * b * p2.u);
			VectorXYZ v2_3d = new VectorXYZ(v2.u, v2.v, 0.0);

			System.Double w = 0.0;
			PointUV p1 = null;

			// Calc w & p1 weighted control point
			if (v0_3d.isParallel(v2_3d))
			{
				// Note: should never happen if passed arcs are 4 quadrant coherent
				w = 0.0;
				// Parallel end tangents do not cross, so the middle control point is taken as a
				// direction with weight 0: the curve point found along v0 from the chord midpoint.
				AxisUV qAxis = new AxisUV(q1, v0);
				PointUV s = (PointUV)CalculatorUV.Singleton.findIntersectionPoints(qAxis, arc).Intersections.front();
				p1 = new PointUV(s.u - q1.u, s.v - q1.v);

				ThreePointsPlusWeight split = splitArc(p0, p1, w, p2);
				return twoSegmentArcBSpline(p0, p2, split);
			}

			// Calc param variables
			AxisUV vect0Axis = new AxisUV(p0, v0);
			AxisUV vect2Axis = new AxisUV(p2, v2);

			PointUV crossPt = vect0Axis.findIntersection(vect2Axis);

			AxisUV qCrossAxis = new AxisUV(q1, crossPt);

			// s1 is the first point the intersection search returns; it is where the curve should
			// pass between its ends.
			PointUV s1 = (PointUV)CalculatorUV.Singleton.findIntersectionPoints(qCrossAxis, arc).Intersections.front();

			// q1, s1 and crossPt lie on one line, so this dot product over the squared length
			// equals |s1−q1| / |crossPt−s1|, signed. For example, distances 1 and 2 give w = 0.5.
			w = ((s1.u - q1.u) * (crossPt.u - s1.u) + (s1.v - q1.v) * (crossPt.v - s1.v)) /
					((crossPt.u - s1.u) * (crossPt.u - s1.u) + (crossPt.v - s1.v) * (crossPt.v - s1.v));

			if (w < FigureBSplineTransformer.SMALL)
			{
				// A weight this small means crossPt is far away relative to s1. splitArc takes the
				// middle control point already multiplied by its weight.
				p1 = new PointUV(crossPt.u * w, crossPt.v * w);
				ThreePointsPlusWeight split = splitArc(p0, p1, w, p2);
				return twoSegmentArcBSpline(p0, p2, split);
			}
			else
				return oneSegmentArcBSpline(p0, crossPt, p2, w);
		}

		private static BSplineCurveUV oneSegmentArcBSpline(PointUV p0,
										                   PointUV p1,
										                   PointUV p2,
										                   System.Double w)
		{
			// 1 segment (2nd degree nurb)
			System.Double[] cpoints = new System.Double[6];
			System.Double[] weights = new System.Double[3];
			System.Double[] knots = new System.Double[6];

			cpoints[0] = p0.u;
			cpoints[1] = p0.v;
			cpoints[2] = p1.u;
			cpoints[3] = p1.v;
			cpoints[4] = p2.u;
			cpoints[5] = p2.v;
			// One rational quadratic Bézier span: clamped knots with end weights 1 and the tangent
			// crossing weighted w.
			weights[0] = weights[2] = 1.0;
			weights[1] = w;
			knots[0] = knots[1] = knots[2] = 0.0;
			knots[3] = knots[4] = knots[5] = 1.0;

			// Return degree two nurb
			BSplineCurveUV resultArc = new BSplineCurveUV(2, false, false, 3, cpoints, weights, knots);

			return resultArc;
		}

		private static BSplineCurveUV twoSegmentArcBSpline(PointUV p0, PointUV p2, ThreePointsPlusWeight threePointsPlusWeight)
		{
			System.Double[] cpoints = new System.Double[10];
			System.Double[] weights = new System.Double[5];
			System.Double[] knots = new System.Double[8];

			cpoints[0] = p0.u;
			cpoints[1] = p0.v;
			cpoints[2] = threePointsPlusWeight.q1.u;
			cpoints[3] = threePointsPlusWeight.q1.v;
			cpoints[4] = threePointsPlusWeight.s.u;
			cpoints[5] = threePointsPlusWeight.s.v;
			cpoints[6] = threePointsPlusWeight.r1.u;
			cpoints[7] = threePointsPlusWeight.r1.v;
			cpoints[8] = p2.u;
			cpoints[9] = p2.v;
			// The on-curve points p0, s and p2 keep weight 1, while both new inner control points
			// share the split weight.
			weights[0] = weights[2] = weights[4] = 1.0;
			weights[1] = weights[3] = threePointsPlusWeight.wqr;
			knots[0] = knots[1] = knots[2] = 0.0;
			knots[3] = knots[4] = 0.5;
			knots[5] = knots[6] = knots[7] = 1.0;

			// Return degree two nurb
			BSplineCurveUV resultArc = new BSplineCurveUV(2, false, false, 5, cpoints, weights, knots);

			return resultArc;
		}

		private static ThreePointsPlusWeight splitArc(PointUV p0,
													  PointUV p1W1,
													  System.Double w1,
													  PointUV p2)
		{
			// Each new inner point is the weighted average of an end point (weight 1) and the
			// middle point already scaled by w1. Passing w1 = 0 with a direction vector gives p0 +
			// d.
			PointUV q1 = new PointUV((p0.u + p1W1.u) / (1.0 + w1), (p0.v + p1W1.v) / (1.0 + w1));
			PointUV r0 = new PointUV((p2.u + p1W1.u) / (1.0 + w1), (p2.v + p1W1.v) / (1.0 + w1));
			// The midpoint of q1 and r0 equals (p0 + p2 + 2·p1W1) / (2(1 + w1)), the original
			// curve's point at its parameter midpoint.
			PointUV s = q1.midPoint(r0);

			// Each half's inner weight is √((1 + w1)/2); w1 = 0 gives √0.5 ≈ 0.707.
			System.Double rad0 = System.Math.Sqrt((1.0 + w1) * 0.5);

			// return 3 pts of 2 arcs combined
			return new ThreePointsPlusWeight(q1, s, r0, rad0);
		}
	}
}
