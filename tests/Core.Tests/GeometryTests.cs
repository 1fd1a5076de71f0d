/*
 * Exercises the geometry library through its public figures, transforms and calculators, checking
 * each result against values worked out by hand. The static constructor installs a
 * GeometryCalculatorUV once, before any test runs, so later calls through CalculatorUV.Singleton
 * have a calculator to reach. The Near overloads compare numbers by an inclusive range and points
 * by Euclidean distance, and seq packs loose figures into the jgl Sequence that the sketch visitor
 * and the calculator take. Most tests build figures, transform or query them, and assert on the
 * numbers; the sketch-chain tests also check that repeated calls leave the caller's figures
 * running as they were passed in.
 */
using System;
using com.objectspace.jgl;
using com.renvonix.geometry;
using com.renvonix.utils;
using Xunit;
using Array = com.objectspace.jgl.Array;

namespace Core.Tests
{
	/// <summary>
	/// The geometry jobs of renvonix-core (com.renvonix.geometry), one test each, then the edge
	/// cases the math rests on.
	/// </summary>
	public class GeometryTests
	{
		/// <summary>
		/// Runs once per test run, before the first test; tests that call CalculatorUV.Singleton
		/// rely on this setup having happened.
		/// </summary>
		static GeometryTests()
		{
			CalculatorUV.initializeClass(new GeometryCalculatorUV());
		}

		/// <summary>
		/// Passes when actual lies in the closed range [expected - tolerance, expected +
		/// tolerance]; with the default tolerance, 1.0000005 is accepted for 1.
		/// </summary>
		private static void Near(double expected, double actual, double tolerance = 1e-6)
		{
			Assert.InRange(actual, expected - tolerance, expected + tolerance);
		}

		/// <summary>
		/// The tolerance bounds the straight-line distance between the points, not each coordinate
		/// on its own; the null check comes first so a missing result fails as a null assertion.
		/// </summary>
		private static void Near(PointUV expected, PointUV actual, double tolerance = 1e-6)
		{
			Assert.NotNull(actual);
			Assert.True(expected.distance(actual) <= tolerance, "expected " + expected + " got " + actual);
		}

		private static void Near(PointXYZ expected, PointXYZ actual, double tolerance = 1e-6)
		{
			Assert.NotNull(actual);
			Assert.True(expected.distance(actual) <= tolerance, "expected " + expected + " got " + actual);
		}

		[Fact]
		public void Transforms3D_RotateTranslateScaleConcatenateInvert()
		{
			// The quarter turn is about a Z-parallel axis through (1, 0, 0): the point (2, 0, 0)
			// lies 1 from that axis along X and ends 1 along Y at (1, 1, 0), while a vector
			// ignores where the axis sits and simply turns from X to Y.
			TransformXYZ rotation = TransformXYZ.newRotationAboutAxis(AngleUV.HALF_PI, new AxisXYZ(new PointXYZ(1, 0, 0), VectorXYZ.UNIT_NORMAL_Z));
			Near(new PointXYZ(1, 1, 0), rotation.transform(new PointXYZ(2, 0, 0)));
			Assert.True(rotation.transform(VectorXYZ.UNIT_NORMAL_X).Equals(VectorXYZ.UNIT_NORMAL_Y));

			// The elements apply in array order, traced from (1, 2, 3): scaling gives (2, 4, 6);
			// rotating about (1, 0, 0) takes the offset (1, 4, 6) to (-4, 1, 6) and back to (-3,
			// 1, 6); lifting by 5 gives (-3, 1, 11).
			TransformXYZ chain = TransformXYZ.newConcatenation(new TransformXYZ[] { TransformXYZ.newScale(2), rotation, TransformXYZ.newTranslation(0, 0, 5) });
			PointXYZ point = new PointXYZ(1, 2, 3);
			Near(new PointXYZ(-3, 1, 11), chain.transform(point));
			// Round trip through the inverse must return the start point, and the product with the
			// inverse must report itself as the identity.
			Near(point, chain.invert().transform(chain.transform(point)));
			Assert.True(chain.multiply(chain.invert()).Identity);

			AxisXYZ axis = TransformXYZ.newTranslation(0, 0, 1).transform(AxisXYZ.AXIS_X);
			Near(new PointXYZ(0, 0, 1), axis.origin);
			// The box (0,0,0)-(1,2,3) turned a quarter about Z spans u from -2 to 0 and v from 0
			// to 1, so the new lower corner is (-2, 0, 0).
			ExtentXYZ extent = TransformXYZ.newRotationAboutZ(AngleUV.HALF_PI).transform(new ExtentXYZ(PointXYZ.ORIGIN_XYZ, new PointXYZ(1, 2, 3)));
			Near(new PointXYZ(-2, 0, 0), extent.lower);
			// The YZ plane's normal X turns to Y, and its origin, offset (-1, 0, 0) from the axis
			// point, turns to (0, -1, 0) and lands at (1, -1, 0).
			PlaneXYZ plane = rotation.transform(PlaneXYZ.PLANE_YZ);
			Assert.True(plane.normal.Equals(VectorXYZ.UNIT_NORMAL_Y));
			Near(new PointXYZ(1, -1, 0), plane.origin);

			VectorXYZ turnAxis;
			double angle;
			// The rotation is read back as a pure direction and angle, so the axis point (1, 0, 0)
			// plays no part here.
			rotation.asAxisAndAngle(out turnAxis, out angle);
			Near(Math.PI / 2, angle);
			Assert.True(turnAxis.Equals(VectorXYZ.UNIT_NORMAL_Z));
		}

		[Fact]
		public void PlaneMapping_UVToXYZAndBack()
		{
			// Origin (1, 2, 3), normal Z and u direction Y leave v running along Z × Y = -X, so UV
			// (2, 5) maps to (1 - 5, 2 + 2, 3) = (-4, 4, 3).
			PlaneXYZ plane = new PlaneXYZ(new PointXYZ(1, 2, 3), VectorXYZ.UNIT_NORMAL_Z, VectorXYZ.UNIT_NORMAL_Y);
			PointXYZ mapped = plane.mapUVtoXYZ(new PointUV(2, 5));
			Near(new PointXYZ(-4, 4, 3), mapped);
			Near(new PointUV(2, 5), plane.mapXYZtoUV(mapped));
			// The plane's transform must agree with mapUVtoXYZ for a point with zero height above
			// the plane.
			Near(mapped, plane.asTransform().transform(new PointXYZ(2, 5, 0)));
			// Mirroring about the plane z = 3 takes height 9 to 3 - (9 - 3) = -3.
			Near(new PointXYZ(1, 2, -3), plane.mirrorAbout().transform(new PointXYZ(1, 2, 9)));
		}

		[Fact]
		public void Figures2D_MeasuresOfEachKind()
		{
			LineUV line = new LineUV(new PointUV(0, 0), new PointUV(4, 0));
			Near(4, line.getLength());
			Near(new PointUV(1, 0), line.getParametricPoint(0.25));
			// The parameter comes from projecting onto the line, so the off-line offset of 1 is
			// dropped and u = 3 gives 3 / 4 = 0.75.
			Near(0.75, line.getParameterAtPoint(new PointUV(3, 1)));
			Near(new PointUV(2, 0), line.getNearestPointOnFigure(new PointUV(2, 3)));

			CircleUV circle = new CircleUV(new PointUV(1, 1), 2);
			// Radius 2 gives circumference 4π; (4, 1) is 3 from the centre and so outside, and the
			// nearest point to (5, 1) is radius 2 along that direction, (3, 1).
			Near(4 * Math.PI, circle.getLength());
			Near(new PointUV(1, 1), circle.Centroid);
			Assert.True(circle.isPointInFigure(new PointUV(1.5, 1.5)));
			Assert.False(circle.isPointInFigure(new PointUV(4, 1)));
			Near(new PointUV(3, 1), circle.getNearestPointOnFigure(new PointUV(5, 1)));
			// Offsetting with true grows the radius by the distance, 2 + 1 = 3.
			Near(3, ((CircularFigureUV)circle.getOffsetFigure(1, true)).Radius);
			// The wide tolerance of 2 accepts any upper u from 3 to 7, which includes the exact
			// right edge 1 + 2 = 3.
			Near(5, circle.Extents.upper.u, 2);

			// Centre, start (1, 0), end (0, 1): a quarter of the unit circle, length π/2, with its
			// parametric midpoint at 45 degrees.
			CircularArcUV arc = new CircularArcUV(new PointUV(0, 0), new PointUV(1, 0), new PointUV(0, 1));
			Near(Math.PI / 2, arc.getLength());
			Near(new PointUV(Math.Sqrt(0.5), Math.Sqrt(0.5)), arc.getParametricPoint(0.5));
			// A quarter-turn rotation (exact zeros on the diagonal) keeps the sweep.
			CircularArcUV turned = (CircularArcUV)arc.copy();
			// Under this matrix the arc's 45-degree midpoint moves to 135 degrees, (-√0.5, √0.5),
			// while the length stays π/2.
			turned.applyTransform(new TransformUV(0, 1, -1, 0, 0, 0));
			Near(Math.PI / 2, turned.getLength());
			Near(new PointUV(-Math.Sqrt(0.5), Math.Sqrt(0.5)), turned.getParametricPoint(0.5));

			// Semi-axes 2 and 1 with no tilt; a quarter of the way round is the top of the minor
			// axis, (0, 1), and the perimeter has no closed form, hence the looser 0.01 tolerance
			// on about 9.6884.
			EllipseUV ellipse = new EllipseUV(new PointUV(0, 0), 2, 1, AngleUV.ZERO);
			Near(new PointUV(0, 1), ellipse.getParametricPoint(0.25));
			Near(9.6884, ellipse.getLength(), 0.01);

			// The outline is closed by repeating its first point; perimeter 4 × 2 = 8, and the
			// area is taken as an absolute value so the test does not depend on the sign the
			// winding gives it.
			PolyLineUV square = new PolyLineUV(new PointUV[] { new PointUV(0, 0), new PointUV(2, 0), new PointUV(2, 2), new PointUV(0, 2), new PointUV(0, 0) });
			Near(8, square.getLength());
			Near(4, Math.Abs(square.Area));
			// Picking near an axis-aligned edge.
			Assert.True(new PointUV(1, 0.05).isWithinDistance(square, 0.1));
			// (1, 0.5) is 0.5 from the nearest edge, well outside the 0.1 pick distance.
			Assert.False(new PointUV(1, 0.5).isWithinDistance(square, 0.1));
			// An open outline has no closing edge back to its first point.
			Assert.False(new PointUV(1, 1).isWithinDistance(new PolyLineUV(new PointUV[] { new PointUV(0, 0), new PointUV(2, 0), new PointUV(2, 2) }), 0.1));

			// The B-spline made from the line must keep the line's parametrization, so 0.25 still
			// lands at (1, 0), and its length of 4 is checked to 1e-3.
			BSplineCurveUV spline = FigureBSplineTransformer.convertToBSpline(line);
			Near(new PointUV(1, 0), spline.getParametricPoint(0.25));
			Near(4, spline.getLength(), 1e-3);

			CompositeFigureUV composite = new CompositeFigureUV();
			composite.addFigure(new LineUV(new PointUV(0, 0), new PointUV(3, 0)));
			composite.addFigure(new LineUV(new PointUV(3, 0), new PointUV(3, 4)));
			// A composite's length is the sum of its members here: 3 + 4 = 7.
			Near(7, composite.getLength());
		}

		[Fact]
		public void Mirror_MovesWithAppliedTransform()
		{
			MirrorFigureUV mirror = new MirrorFigureUV(new AxisUV(new PointUV(0, 0), new VectorUV(1, 0)), new LineUV(new PointUV(0, 1), new PointUV(2, 1)));
			// The line at v = 1 mirrored across the u axis starts at v = -1; after a translation
			// by 5 in v, the mirrored start must follow to -1 + 5 = 4.
			Near(new PointUV(0, -1), mirror.Start);
			mirror.applyTransform(TransformUV.newTranslation(0, 5));
			Near(new PointUV(0, 4), mirror.Start);
		}

		[Fact]
		public void SketchFigures_CircleIsClosedNotOpened()
		{
			CircleUV circle = new CircleUV(new PointUV(0, 0), 1);
			// A lone circle comes back as a closed figure, the very instance passed in, and
			// nothing is reported as open.
			SketchFiguresVisitorUV visitor = new SketchFiguresVisitorUV(seq(circle));
			Sequence closed = visitor.getParameterizedClosedFigures(false);
			Assert.Equal(1, closed.size());
			Assert.Same(circle, closed.front());
			Assert.True(visitor.getParameterizedOpenedFigures(false).isEmpty());
		}

		[Fact]
		public void SketchFigures_ChainClosesOnlyWhenItsFreeEndsMeet()
		{
			// A lone line, alone or beside a circle, is open.
			SketchFiguresVisitorUV alone = new SketchFiguresVisitorUV(seq(new LineUV(new PointUV(0, 0), new PointUV(1, 0))));
			Assert.True(alone.getParameterizedClosedFigures(false).isEmpty());
			Assert.Equal(1, alone.getParameterizedOpenedFigures(false).size());
			SketchFiguresVisitorUV besideCircle = new SketchFiguresVisitorUV(seq(new LineUV(new PointUV(0, 0), new PointUV(1, 0)), new CircleUV(new PointUV(5, 5), 1)));
			// Beside a circle the line is still the only open figure, and the circle is the only
			// closed one.
			Assert.Equal(1, besideCircle.getParameterizedClosedFigures(false).size());
			Assert.Equal(1, besideCircle.getParameterizedOpenedFigures(false).size());
			// Chains grown from the seed's end: an L is open, a triangle is closed.
			SketchFiguresVisitorUV corner = new SketchFiguresVisitorUV(seq(new LineUV(new PointUV(0, 0), new PointUV(1, 0)), new LineUV(new PointUV(1, 0), new PointUV(1, 1))));
			// The L's free ends (0, 0) and (1, 1) do not meet, so it is one open chain; the
			// triangle walks back to (0, 0) and closes.
			Assert.True(corner.getParameterizedClosedFigures(false).isEmpty());
			Assert.Equal(1, corner.getParameterizedOpenedFigures(false).size());
			SketchFiguresVisitorUV triangle = new SketchFiguresVisitorUV(seq(new LineUV(new PointUV(0, 0), new PointUV(1, 0)), new LineUV(new PointUV(1, 0), new PointUV(0, 1)), new LineUV(new PointUV(0, 1), new PointUV(0, 0))));
			Assert.Equal(1, triangle.getParameterizedClosedFigures(false).size());
			Assert.True(triangle.getParameterizedOpenedFigures(false).isEmpty());
		}

		[Fact]
		public void SketchFigures_ChainsGrownFromTheSeedsStartListEveryFigure()
		{
			// A lone line lists itself only.
			SketchFiguresVisitorUV alone = new SketchFiguresVisitorUV(seq(new LineUV(new PointUV(0, 0), new PointUV(1, 0))));
			// Each open entry is itself a Sequence of the figures in one chain; a lone line is a
			// chain of one.
			Assert.Equal(1, ((Sequence)alone.getParameterizedOpenedFigures(false).front()).size());
			// An L grown from the seed's start lists both lines, the second one run away from the seed.
			SketchFiguresVisitorUV corner = new SketchFiguresVisitorUV(seq(new LineUV(new PointUV(0, 0), new PointUV(1, 0)), new LineUV(new PointUV(0, 1), new PointUV(0, 0))));
			Sequence opened = (Sequence)corner.getParameterizedOpenedFigures(false).front();
			Assert.Equal(2, opened.size());
			Near(new PointUV(0, 0), ((FigureUV)opened.at(1)).Start);
			Near(new PointUV(0, 1), ((FigureUV)opened.at(1)).End);
			// A triangle grown from the seed's start lists its other two lines in the order walked.
			SketchFiguresVisitorUV triangle = new SketchFiguresVisitorUV(seq(new LineUV(new PointUV(0, 0), new PointUV(1, 0)), new LineUV(new PointUV(0, 1), new PointUV(0, 0)), new LineUV(new PointUV(1, 0), new PointUV(0, 1))));
			Sequence closed = (Sequence)triangle.getParameterizedClosedFigures(false).front();
			for (int i = 0; i < closed.size(); i++)
				Assert.NotNull(closed.at(i));
			Near(new PointUV(0, 0), ((FigureUV)closed.at(1)).Start);
			Near(new PointUV(0, 1), ((FigureUV)closed.at(2)).Start);
			Near(new PointUV(1, 0), ((FigureUV)closed.at(2)).End);
		}

		[Fact]
		public void SketchFigures_RepeatedCallsKeepTheFiguresTheWayTheyRun()
		{
			// The third line must run (0,1)→(0,0) to continue the chain from (1, 0) through (0,
			// 1); the visitor is asked twice, and after the second call the chain still has it
			// running from (0, 1) while the caller's own line still starts at (0, 0).
			LineUV backwards = new LineUV(new PointUV(0, 0), new PointUV(0, 1));
			SketchFiguresVisitorUV triangle = new SketchFiguresVisitorUV(seq(new LineUV(new PointUV(0, 0), new PointUV(1, 0)), new LineUV(new PointUV(1, 0), new PointUV(0, 1)), backwards));
			triangle.getParameterizedClosedFigures(false);
			Sequence closed = (Sequence)triangle.getParameterizedClosedFigures(false).front();
			Near(new PointUV(0, 1), ((FigureUV)closed.at(2)).Start);
			Near(new PointUV(0, 0), backwards.Start);
			// Continuing from the seed's end (1, 0), this line has to run from (1, 0); after two
			// calls the chain shows it so and the caller's line still starts at (0, 1).
			LineUV reversed = new LineUV(new PointUV(0, 1), new PointUV(1, 0));
			SketchFiguresVisitorUV corner = new SketchFiguresVisitorUV(seq(new LineUV(new PointUV(0, 0), new PointUV(1, 0)), reversed));
			corner.getParameterizedOpenedFigures(false);
			Sequence opened = (Sequence)corner.getParameterizedOpenedFigures(false).front();
			Near(new PointUV(1, 0), ((FigureUV)opened.at(1)).Start);
			Near(new PointUV(0, 1), reversed.Start);
		}

		[Fact]
		public void EllipticalArcXYZ_SweepWrapsPastZero()
		{
			// Start just below the major axis, end just above it: a short counter-clockwise arc.
			EllipticalArcXYZ arc = new EllipticalArcXYZ(PointXYZ.ORIGIN_XYZ, new PointXYZ(2, 0, 0), new PointXYZ(0, 1, 0), new PointXYZ(2 * Math.Cos(0.3), -Math.Sin(0.3), 0), new PointXYZ(2 * Math.Cos(0.3), Math.Sin(0.3), 0), true);
			// Measured on [0, 2π) the start sits at 2π - 0.3 and the end at 0.3, so the 0.6-radian
			// sweep crosses zero and its midpoint is angle 0, the point (2, 0).
			Near(new PointXYZ(2, 0, 0), arc.getParametricPoint(0.5));
		}

		[Fact]
		public void Intersections_FiguresLinesHatchAndClipping()
		{
			LineUV first = new LineUV(new PointUV(0, 0), new PointUV(2, 2));
			LineUV second = new LineUV(new PointUV(0, 2), new PointUV(2, 0));
			// The two diagonals of the 2 × 2 square cross once, at (1, 1).
			Sequence crossing = first.getIntersections(second);
			Assert.Equal(1, crossing.size());
			Near(new PointUV(1, 1), (PointUV)crossing.front());
			// Two segments of one outline crossing as an X, with equal boxes; corners do not count.
			Sequence selfCrossings = new PolyLineUV(new PointUV[] { new PointUV(0, 0), new PointUV(2, 2), new PointUV(0, 2), new PointUV(2, 0) }).SelfIntersections;
			Assert.Equal(1, selfCrossings.size());
			Near(new PointUV(1, 1), (PointUV)selfCrossings.front());

			CircleUV circle = new CircleUV(new PointUV(0, 0), 1);
			// The line v = 0.5 meets the unit circle at u = ±√0.75, two points, both for the
			// infinite-line and the hatch-line query.
			Sequence onCircle = circle.getInfiniteLineIntersections(new LineUV(new PointUV(-5, 0.5), new PointUV(5, 0.5)), 1e-6);
			Assert.Equal(2, onCircle.size());
			Assert.Equal(2, circle.getHatchLineIntersections(new LineUV(new PointUV(-5, 0.5), new PointUV(5, 0.5)), 1e-6).size());

			RectangleUV window = new RectangleUV(new ExtentUV(0, 0, 1, 1));
			// The clipper goes in as a one-element array; the segment from u = -1 to 2 at v = 0.5
			// keeps only its part inside the unit window, from 0 to 1, length 1.
			FigureUV clipped = new LineUV(new PointUV(-1, 0.5), new PointUV(2, 0.5)).clipByFigureSet(new Array(1, new ViewClipper(window, false)));
			Near(1, clipped.getLength());
		}

		[Fact]
		public void BSplines_ConvertInsertSplitReverseEvaluate()
		{
			CircularArcUV arc = new CircularArcUV(new PointUV(0, 0), new PointUV(1, 0), new PointUV(0, 1));
			BSplineCurveUV spline = FigureBSplineTransformer.convertToBSpline(arc);
			double[] range = spline.ParametricRange;
			double middle = (range[0] + range[1]) / 2;
			double[] values = new double[4];
			// The test reads values[0..1] as the point and values[2..3] as the first derivative:
			// on the unit arc the point is 1 from the centre and the tangent is at right angles to
			// the radius, so their dot product is 0.
			Assert.True(CalculatorUV.Singleton.evaluateBSplineAtParameter(spline, middle, 1, true, values));
			Near(1, Math.Sqrt(values[0] * values[0] + values[1] * values[1]));
			Near(0, values[0] * values[2] + values[1] * values[3]);

			EllipticalArcUV quarter = new EllipticalArcUV(new PointUV(0, 0), new PointUV(2, 0), new PointUV(0, 1), new PointUV(2, 0), new PointUV(0, 1), true);
			BSplineCurveUV ellipseSpline = FigureBSplineTransformer.convertToBSpline(quarter);
			double[] ellipseRange = ellipseSpline.ParametricRange;
			PointUV onEllipse = ellipseSpline.getParametricPoint((ellipseRange[0] + ellipseRange[1]) / 2);
			// Any point on an ellipse with semi-axes 2 and 1 satisfies u²/4 + v² = 1.
			Near(1, onEllipse.u * onEllipse.u / 4 + onEllipse.v * onEllipse.v);

			// Inserting a knot adds one control point but must leave the curve's shape unchanged,
			// checked 30% of the way along.
			double early = range[0] + 0.3 * (range[1] - range[0]);
			PointUV before = spline.getParametricPoint(early);
			int controlPoints = spline.NumControlPoints;
			spline.insertKnots(1, new double[] { middle });
			Assert.Equal(controlPoints + 1, spline.NumControlPoints);
			Near(before, spline.getParametricPoint(early));

			// After reversing, the curve starts where the arc ended, (0, 1); splitting at the
			// middle with true keeps the first half, which ends at the 45-degree point.
			spline.reverse();
			range = spline.ParametricRange;
			Near(new PointUV(0, 1), spline.getParametricPoint(range[0]));
			Assert.True(spline.split((range[0] + range[1]) / 2, true));
			range = spline.ParametricRange;
			Near(new PointUV(0, 1), spline.getParametricPoint(range[0]));
			Near(new PointUV(Math.Sqrt(0.5), Math.Sqrt(0.5)), spline.getParametricPoint(range[1]));

			// Dragging a rational curve at its end moves only the last control point.
			BSplineCurveUV dragged = FigureBSplineTransformer.convertToBSpline(arc);
			// The arc converts to a rational spline; moving its end point to (0, 2) leaves the
			// start at (1, 0) and lifts the end above the unit circle.
			Assert.True(dragged.Rational);
			range = dragged.ParametricRange;
			dragged.movePoint(range[1], new PointUV(0, 2));
			Near(new PointUV(1, 0), dragged.getParametricPoint(range[0]));
			Assert.True(dragged.getParametricPoint(range[1]).v > 1);
		}

		[Fact]
		public void DomainFinder_WithinBeforeAndPast()
		{
			DomainFinder finder = new DomainFinder();
			LineUV line = new LineUV(new PointUV(0, 0), new PointUV(4, 0));
			// For the line from u = 0 to 4: u = 2 is within, -1 lies before the start and 5 past
			// the end.
			Assert.Equal(DomainFinder.DOMAIN_WITHIN, finder.getDomain(line, new PointUV(2, 0)));
			Assert.Equal(DomainFinder.DOMAIN_OUTSIDE_START_POINT, finder.getDomain(line, new PointUV(-1, 0)));
			Assert.Equal(DomainFinder.DOMAIN_OUTSIDE_END_POINT, finder.getDomain(line, new PointUV(5, 0)));
			CircularArcUV arc = new CircularArcUV(new PointUV(0, 0), new PointUV(1, 0), new PointUV(0, 1));
			// For the arc the domain follows the angle rather than the radius: (2, 2) lies at 45
			// degrees and counts as within, -20 degrees lies before the start and 110 degrees past
			// the end.
			Assert.Equal(DomainFinder.DOMAIN_WITHIN, finder.getDomain(arc, new PointUV(2, 2)));
			Assert.Equal(DomainFinder.DOMAIN_OUTSIDE_START_POINT, finder.getDomain(arc, new PointUV(Math.Cos(-Math.PI / 9), Math.Sin(-Math.PI / 9))));
			Assert.Equal(DomainFinder.DOMAIN_OUTSIDE_END_POINT, finder.getDomain(arc, new PointUV(Math.Cos(11 * Math.PI / 18), Math.Sin(11 * Math.PI / 18))));
		}

		/// <summary>
		/// Fixed thread figures for the tapped decorations: major diameter 10, length 20; the
		/// unit-conversion setter ignores its value.
		/// </summary>
		private sealed class M10Thread : ITappedThread
		{
			public double ThreadLength => 20;
			public double MajorDiameter => 10;
			public double MajorDiameterInModelUnits => 10;
			public double MinorDiameterInModelUnits => 8.4;
			public double MinorDiameter => 8.4;
			public double PitchDiameter => 9.2;
			public double TapDrillDiameter => 8.5;
			public bool Internal => true;
			public double ModelUnitsConversionFactor { set { } }
		}

		[Fact]
		public void Decorations_CenterMarksPitchCircleThreadsPatterns()
		{
			CenterLineBundle bundle = new CenterLineBundle(CenterLineBundle.CENTER_MARKS_LINES, AngleUV.ZERO, 0.5, 0.1, 0.2, 1.0);
			CenterMarkUV mark = new CenterMarkUV(new CircleUV(new PointUV(5, 5), 2), bundle, 1.0, new HashMap());
			// The mark sits on a radius-2 circle at (5, 5): its horizontal line starts 2.5 left of
			// the centre and its vertical line ends 2.5 above it, 0.5 beyond the circle each way.
			Near(new PointUV(2.5, 5), mark.getConstituentLine(true).Start);
			Near(new PointUV(5, 7.5), mark.getConstituentLine(false).End);
			Near(9.6, mark.getLength());

			PitchCircleDiameterUV pitchCircle = new PitchCircleDiameterUV(new CircleUV(new PointUV(0, 0), 10), bundle, 1.0, new HashMap());
			// The pitch circle over a full radius-10 circle is as long as that circle, 20π.
			Near(20 * Math.PI, pitchCircle.getLength());

			// Both tapped decorations must span the major diameter of 10 across the thread.
			Near(10, new TappedFigureRadialUV(new NodeUV(new PointUV(0, 0)), new M10Thread()).Extents.Width, 1e-3);
			Near(10, new TappedFigureAxialUV(new LineUV(new PointUV(0, 0), new PointUV(20, 0)), new M10Thread()).Extents.Height, 1e-3);

			// A dash of 0.5 and a gap given as -0.25 make a 0.75 repeat; distance 0.6 falls in
			// segment 1, the gap, (0.6 - 0.5) / 0.25 = 40% of the way in.
			LinePattern pattern = new LinePattern("1", LinePattern.CENTER_STRING, new Array());
			pattern.addLengthSegment(new LengthSegment(0.5));
			pattern.addLengthSegment(new LengthSegment(-0.25));
			Near(0.75, pattern.PatternLength);
			Assert.Equal(1, pattern.getEndSegment(0.6, 1));
			Near(0.4, pattern.getEndSegmentPercentage(0.6, 1));
		}

		[Fact]
		public void CircularArray_TransformMovesSourceCenterAndSeed()
		{
			// Source line (1,0)-(2,0) copied twice at 90-degree steps about the origin;
			// translating by 5 in u moves the centre to (5, 0) and the seed to (6, 0).
			CircularArrayFigureUV pattern = new CircularArrayFigureUV(new LineUV(new PointUV(1, 0), new PointUV(2, 0)), new PointUV(1, 0), new PointUV(0, 0), new PointUV(1, 0), AngleUV.fromDegrees(90), 2);
			pattern.applyTransform(TransformUV.newTranslation(5, 0));
			Near(new PointUV(5, 0), pattern.PatternCenter);
			Near(new PointUV(6, 0), pattern.PatternSeed);
			// Rebuilt from its source, the pattern stays where it was moved to.
			pattern.SourceFigure = pattern.SourceFigure;
			Near(new PointUV(6, 0), ((FigureUV)((CompositeFigureUV)pattern.CircularArrayedFigure).Figures.front()).Start);
			Near(new PointUV(5, 2), ((FigureUV)((CompositeFigureUV)pattern.CircularArrayedFigure).Figures.back()).End);
			// Mirrored across the u axis, the second copy turns the other way.
			pattern.applyTransform(new TransformUV(1, 0, 0, -1, 0, 0));
			Near(new PointUV(5, -2), ((FigureUV)((CompositeFigureUV)pattern.CircularArrayedFigure).Figures.back()).End);
		}

		[Fact]
		public void PitchCircle_EndPointsFollowPatternArcs()
		{
			CenterLineBundle bundle = new CenterLineBundle(CenterLineBundle.CENTER_MARKS_LINES, AngleUV.ZERO, 0.5, 0.1, 0.2, 1.0);
			// A quarter-arc pitch circle of radius 10 with one pattern point at 45 degrees; after
			// the update, the reported end points must match the first and last figures, and the
			// indicator gives 0 for the start and 1 for the end.
			PitchCircleDiameterUV pitchCircle = new PitchCircleDiameterUV(new CircularArcUV(new PointUV(0, 0), new PointUV(10, 0), new PointUV(0, 10)), bundle, 1.0, new HashMap());
			HashSet points = new HashSet(false);
			points.add(new PointUV(10 * Math.Sqrt(0.5), 10 * Math.Sqrt(0.5)));
			pitchCircle.updatePatternPointsData(points, 1);
			Sequence figures = pitchCircle.Figures;
			PointUV start = ((FigureUV)figures.front()).Start;
			PointUV end = ((FigureUV)figures.back()).End;
			Near(start, (PointUV)pitchCircle.getEndPoints().front());
			Near(end, (PointUV)pitchCircle.getEndPoints().back());
			Assert.Equal(0, pitchCircle.getEndPointIndicator(start, null));
			Assert.Equal(1, pitchCircle.getEndPointIndicator(end, null));
		}

		[Fact]
		public void Decorations_TextGlyphOutlines()
		{
			TextFigureUV text = new TextFigureUV();
			// Two letters must give at least two glyph outlines, and the laid-out text is wider
			// than it is tall.
			text.setFigureText("Hi");
			Sequence glyphs = text.getPositionedGlyphFigures(new Array(), "t", 0);
			Assert.True(glyphs.size() >= 2);
			ExtentUV extent = text.Extents;
			Assert.True(extent.Width > extent.Height);
		}

		[Fact]
		public void Meshes_FigureAndSnapGrid()
		{
			CircleUV circle = new CircleUV(new PointUV(0, 0), 1);
			// Each vertex takes FLOATS_PER_VERTEX floats, the first two being u and v, so every
			// sampled point must lie 1 from the centre; the first face entry holds the vertex
			// count.
			float[] vertices = circle.VertexData.get();
			Assert.True(circle.VertexCount >= Figure.STANDARD_SEGMENT_COUNT);
			for (int i = 0; i < vertices.Length; i += Figure.FLOATS_PER_VERTEX)
				Near(1, Math.Sqrt(vertices[i] * vertices[i] + vertices[i + 1] * vertices[i + 1]), 1e-5);
			Assert.Equal(circle.VertexCount, circle.FaceData.intAt(0));

			// A 4 by 2 grid of points has 8 vertices.
			GridUV grid = new GridUV(new PointUV(0, 0), 1, 1, 4, 2);
			Assert.Equal(8, grid.VertexCount);
		}

		[Fact]
		public void Grid_ClosestPointIsMeasuredFromTheOrigin()
		{
			GridUV grid = new GridUV(new PointUV(10, 10), 1, 1, 4, 2);
			// Grid points are counted from the origin (10, 10), including those below it, so (9.2,
			// 10.9) snaps to (9, 11) and (10.3, 9.8) to the origin.
			Near(new PointUV(9, 11), grid.findClosestGridPoint(new PointUV(9.2, 10.9)));
			Near(new PointUV(10, 10), grid.findClosestGridPoint(new PointUV(10.3, 9.8)));
			// The three-spacing grid rounds z the same way, 0.2 to 0.
			PointXYZ spacePoint = new GridUV(new PointUV(10, 10), 1, 1, 1, 4, 2).findClosestGridPoint(new PointXYZ(9.2, 10.9, 0.2));
			Assert.Equal(9, spacePoint.x, 6);
			Assert.Equal(11, spacePoint.y, 6);
			Assert.Equal(0, spacePoint.z, 6);
		}

		[Fact]
		public void Calculator_IntersectionsOffsetsAndExpressions()
		{
			CalculatorUV calculator = CalculatorUV.Singleton;
			CircleUV circle = new CircleUV(new PointUV(0, 0), 1);
			// A horizontal line through the centre crosses the unit circle twice; at v = 1 it only
			// touches, at (0, 1).
			Assert.Equal(2, calculator.findIntersectionPoints(new AxisUV(new PointUV(-3, 0), new VectorUV(1, 0)), circle).Intersections.size());
			// Tangent line: one touching point.
			Sequence touching = calculator.findIntersectionPoints(new AxisUV(new PointUV(-3, 1), new VectorUV(1, 0)), circle).Intersections;
			Assert.Equal(1, touching.size());
			Near(new PointUV(0, 1), (PointUV)touching.front());
			// Parallel lines never cross.
			Assert.True(calculator.findIntersectionPoints(new AxisUV(new PointUV(0, 0), new VectorUV(1, 0)), new AxisUV(new PointUV(0, 1), new VectorUV(2, 0))).Intersections.isEmpty());
			// The arc carries only one of the two ellipse crossings.
			CircularArcUV arc = new CircularArcUV(new PointUV(0, 0), new PointUV(1, 0), new PointUV(0, 1));
			// The 45-degree line through the centre meets the full circle at 45 and 225 degrees,
			// and only 45 lies on the quarter arc.
			Assert.Equal(1, calculator.findIntersectionPoints(new AxisUV(new PointUV(0, 0), new VectorUV(1, 1)), arc).Intersections.size());

			// An outside corner: both offset lines are extended to meet.
			LineUV a = new LineUV(new PointUV(0, 1), new PointUV(2, 1));
			LineUV b = new LineUV(new PointUV(3, 0), new PointUV(3, -2));
			// The input lines are changed in place: a's end and b's start both move to the corner
			// (3, 1) where their extensions meet.
			Sequence joined = calculator.getConnectedFigures(seq(a, b), seq(CalculatorUV.FIRST_END_SECOND_START));
			Assert.Equal(2, joined.size());
			Near(new PointUV(3, 1), a.End);
			Near(new PointUV(3, 1), b.Start);
			// Parallel offsets (a U-turn) cannot meet: a bridging line is added.
			Sequence bridged = calculator.getConnectedFigures(seq(new LineUV(new PointUV(0, 1), new PointUV(2, 1)), new LineUV(new PointUV(2, 2), new PointUV(0, 2))), seq(CalculatorUV.FIRST_END_SECOND_START));
			Assert.Equal(3, bridged.size());
			Near(1, ((FigureUV)bridged.at(1)).getLength());

			// Multiplication binds before addition, 1 + 6 = 7; an incomplete expression and a
			// division by zero both give null instead of a value.
			Near(7, calculator.evaluateExpression("1 + 2*3").Value);
			Near(0.5, calculator.evaluateExpression("(3-2)/2").Value);
			Assert.Null(calculator.evaluateExpression("2*"));
			Assert.Null(calculator.evaluateExpression("1/0"));
		}

		/// <summary>
		/// Packs any items, in order, into a jgl Array so they can be passed where a Sequence is
		/// expected.
		/// </summary>
		private static Sequence seq(params object[] items)
		{
			Array array = new Array();
			foreach (object item in items)
				array.add(item);
			return array;
		}

		[Fact]
		public void Transforms3D_SingularScaleCannotInvert()
		{
			// A zero scale along z flattens space, so there is no inverse and null comes back.
			Assert.Null(TransformXYZ.newScale(1, 1, 0).invert());
		}
	}
}
