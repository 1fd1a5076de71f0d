/*
 * Models a circular arc in the UV plane as a center and radius held by the base circular figure,
 * plus owned start and end point holders and a right-hand-rule flag that picks the sweep direction
 * between them. Angles, length, midpoint, extents and mesh vertices are derived on demand from the
 * current points and the flag, so changing a holder or the flag changes every derived value. The
 * constructors, transforms and translation all edit through modifyCircularArc, and reverse swaps
 * the holders while inverting the flag. Segment intersection dispatches by figure type and reports
 * hits as parameters along this arc.
 */
namespace com.renvonix.geometry;

using System;
using System.Collections.Generic;

using com.renvonix.utils;

using com.objectspace.jgl;

public sealed class CircularArcUV : CircularFigureUV, IHandedness
{
	/// <summary>
	/// Reports the circle center for every arc, whatever its sweep.
	/// </summary>
	public override PointUV Centroid => Center;

	public override Sequence ClosedFigures
	{
		get
		{
			Sequence seq = new com.objectspace.jgl.Array();

			// An arc lists itself here only when its included angle equals a full turn;
			// OpenFigures tests the same condition negated, so an arc lands in exactly one of the
			// two sequences.
			if (IncludedAngle.Equals(AngleUV.TWO_PI))
			{
				seq.add(this);
			}

			return seq;
		}
	}

	public override PointUV End
	{
		get
		{
			return endHolder.getPoint();
		}
	}

	public override AngleUV EndAngle
	{
		get
		{
			return Center.findAngle(End);
		}
	}

	public override Sequence EndPoints
	{
		get
		{
			com.objectspace.jgl.Array seq = new com.objectspace.jgl.Array();
			seq.add(Start);
			seq.add(End);
			return seq;
		}
	}

	public override ExtentUV ExtentsFromAnalyticalData
	{
		get
		{
			PointUV center = Center;
			PointUV start = Start;
			PointUV end = End;
			double radius = Radius;

			double loU = AngleUV.QUADRANT_III.isWithinArc(this) ? center.u - radius : Math.Min(start.u, end.u);
			double loV = AngleUV.QUADRANT_IV.isWithinArc(this) ? center.v - radius : Math.Min(start.v, end.v);
			double hiU = AngleUV.QUADRANT_I.isWithinArc(this) ? center.u + radius : Math.Max(start.u, end.u);
			double hiV = AngleUV.QUADRANT_II.isWithinArc(this) ? center.v + radius : Math.Max(start.v, end.v);

			return new ExtentUV(loU, loV, hiU, hiV);
		}
	}

	public override AngleUV IncludedAngle
	{
		get
		{
			AngleUV endAngle = Center.findAngle(End);
			AngleUV startAngle = Center.findAngle(Start);

			// The raw difference of end and start angles is shifted by a full turn, added for a
			// right-hand arc and subtracted otherwise; the final value rests on how AngleUV wraps
			// its sums.
			AngleUV diff = endAngle.subtract(startAngle);

			if (!rightHandRule)
			{
				return diff.subtract(AngleUV.TWO_PI);
			}
			else
			{
				return diff.add(AngleUV.TWO_PI);
			}
		}
	}

	public override Sequence OpenFigures
	{
		get
		{
			Sequence seq = new com.objectspace.jgl.Array();

			if (!IncludedAngle.Equals(AngleUV.TWO_PI))
			{
				seq.add(this);
			}

			return seq;
		}
	}

	public override Sequence ReferencePoints
	{
		get
		{
			com.objectspace.jgl.Array seq = new com.objectspace.jgl.Array();
			seq.add(Start);
			seq.add(End);
			seq.add(Center);
			return seq;
		}
	}

	public override PointUV Start
	{
		get
		{
			return startHolder.getPoint();
		}
	}

	public override AngleUV StartAngle
	{
		get
		{
			return Center.findAngle(Start);
		}
	}

	private OwnedPointHolderUV startHolder;
	private OwnedPointHolderUV endHolder;
	private bool rightHandRule = true;

	public CircularArcUV() : base()
	{
		InitBlock();
	}

	public CircularArcUV(PointUV center, PointUV start, PointUV end, bool rightHandRule) : base()
	{
		InitBlock();
		modifyCircularArc(center, start, end, rightHandRule);
	}

	public CircularArcUV(PointUV center, PointUV start, PointUV end) : base()
	{
		InitBlock();
		// determine handedness heuristically based on direction of sweep
		VectorUV startVector = start.subtract(center).asVector();
		VectorUV endVector = end.subtract(center).asVector();
		// The value is the z component of the 2D cross product of the start and end radius
		// vectors, positive when the end lies counterclockwise of the start by less than half a
		// turn.
		double sweepCosine = startVector.u * endVector.v - startVector.v * endVector.u;

		// Center (0,0), start (1,0) and end (0,1) give 1*1 - 0*0 = 1, a right-hand arc; end (0,-1)
		// gives -1 and end (-1,0) gives 0, both left-hand.
		modifyCircularArc(center, start, end, sweepCosine > 0);
	}

	/// <summary>
	/// Every constructor runs this first because modifyCircularArc writes into the holders it
	/// creates.
	/// </summary>
	private void InitBlock()
	{
		startHolder = new OwnedPointHolderUV(this);
		endHolder = new OwnedPointHolderUV(this);
	}

	public override bool isRightHandRule()
	{
		return rightHandRule;
	}

	public void setRightHandRule(bool direction)
	{
		rightHandRule = direction;
	}

	public override void applyTransform(TransformUV transform)
	{
		// The sweep direction is kept when the transform preserves orientation and is inverted
		// when it mirrors, as told by the sign of the determinant, so rotations keep it.
		bool flip = (transform.m00 * transform.m11 - transform.m01 * transform.m10) > 0 ? rightHandRule : !rightHandRule;
		modifyCircularArc(transform.transform(Center), transform.transform(Start), transform.transform(End), flip);
	}

	public CircleUV asCircle()
	{
		return new CircleUV(Center, Radius);
	}

	public CircularArcXYZ asXYZ()
	{
		return new CircularArcXYZ(Center.asXYZ(), Start.asXYZ(), End.asXYZ(), rightHandRule);
	}

	public override FigureUV copy()
	{
		return new CircularArcUV(Center, Start, End, rightHandRule);
	}

	public override object Clone()
	{
		return this.copy();
	}

	public override void debugDump(string prefix)
	{
		if (prefix == null)
		{
			prefix = "";
		}
		Console.WriteLine(prefix + "CircularArcUV.debugDump(" + ApplicationContext.getShortClassNameAndHash(this) + ")");
		prefix = prefix + "   ";
		Console.WriteLine(prefix + "rightHandRule = " + rightHandRule);
		Console.WriteLine(prefix + "startHolder = " + ApplicationContext.getShortClassNameAndHash(startHolder) + "),  startHolder.getPoint() = " + startHolder.getPoint());
		Console.WriteLine(prefix + "endHolder   = " + ApplicationContext.getShortClassNameAndHash(endHolder) + "), endHolder.getPoint()    = " + endHolder.getPoint());
		Console.WriteLine(prefix + "getCenterHolder() = " + ApplicationContext.getShortClassNameAndHash(getCenterHolder()) + ", getCenterHolder().getPoint() = " + getCenterHolder().getPoint());
		Console.WriteLine(prefix + "getRadiusHolder() = " + ApplicationContext.getShortClassNameAndHash(getRadiusHolder()) + ", getRadiusHolder().getValue() = " + getRadiusHolder().getValue());
	}

	public override IPointHolderUV getEndHolder()
	{
		return endHolder;
	}

	/// <summary>
	/// For a left-hand arc the included angle is first taken from a full turn; the resulting
	/// radians times the radius is the length, so a quarter-turn sweep on radius 2 gives about
	/// 3.14.
	/// </summary>
	public override double getLength()
	{
		AngleUV sweepAngle = IncludedAngle;
		if (!rightHandRule)
		{
			sweepAngle = AngleUV.TWO_PI.subtract(sweepAngle);
		}
		return sweepAngle.Radians * Radius;
	}

	public override PointUV getMidpoint()
	{
		return getMidpoint(false);
	}

	/// <summary>
	/// When adjusting, the full turn that IncludedAngle applied is taken back out for a right-hand
	/// arc, or put back for a left-hand one, so half the sweep moves by half a turn and the point
	/// lands opposite the default midpoint.
	/// </summary>
	public PointUV getMidpoint(bool adjustForRightHandRule)
	{
		AngleUV sweepAngle = IncludedAngle;

		if (adjustForRightHandRule)
		{
			// flip angle
			if (rightHandRule)
			{
				sweepAngle = sweepAngle.subtract(AngleUV.TWO_PI);
			}
			else
			{
				sweepAngle = sweepAngle.add(AngleUV.TWO_PI);
			}
		}

		// Start angle 0, a quarter-turn sweep, radius 2 and center (0,0) give angle π/4 and the
		// point (1.414, 1.414).
		AngleUV angle = sweepAngle.divideBy(2.0).add(StartAngle);

		return new PointUV(Center.u + angle.Cosine * Radius, Center.v + angle.Sine * Radius);
	}

	public override Sequence getPointHolders()
	{
		Sequence seq = base.getPointHolders();
		seq.add(startHolder);
		seq.add(endHolder);
		return seq;
	}

	public override IPointHolderUV getStartHolder()
	{
		return startHolder;
	}

	public override bool hasMidpoint()
	{
		return true;
	}

	public bool isPointOnArc(PointUV point)
	{
		PointUV start = Start;
		PointUV end = End;
		VectorUV itemVector = point.subtract(start).asVector();
		VectorUV arcVector = end.subtract(start).asVector();


		// The sign of (point − start) × (end − start) tells which side of the chord the point lies
		// on. For start (1,0) and end (0,1), point (1,1) gives 1 and the center gives −1, so a
		// right-hand arc accepts the outer side; points on the chord line give 0 and are rejected.
		double cross = itemVector.u * arcVector.v - itemVector.v * arcVector.u;

		if (!rightHandRule)
		{
			return cross < 0.0;
		}
		else
		{
			return cross > 0.0;
		}
	}

	/// <summary>
	/// Matches when both arcs share center, start and end, or share the center with start and end
	/// swapped; the handedness flags are not compared.
	/// </summary>
	public override bool isEquivalent(FigureUV figure)
	{
		if (!(figure is CircularArcUV))
		{
			return false;
		}
		CircularArcUV arc = (CircularArcUV)figure;
		PointUV e0Start = Center;
		PointUV e0End = Start;
		PointUV e0Center = End;
		PointUV e1Start = arc.Center;
		PointUV e1End = arc.Start;
		PointUV e1Center = arc.End;

		return ((e0Start.Equals(e1Start) && e0End.Equals(e1End) && e0Center.Equals(e1Center)) || (e0End.Equals(e1Center) && e0Center.Equals(e1End) && e0Start.Equals(e1Start)));
	}

	public override FigureXYZ mapToFigureXYZ(PlaneXYZ figurePlane)
	{
		// Only the points and flag are passed on, so the XYZ arc infers its base plane from the
		// cross product of the mapped radius vectors.
		return new CircularArcXYZ(figurePlane.mapUVtoXYZ(Center), figurePlane.mapUVtoXYZ(startHolder.getPoint()), figurePlane.mapUVtoXYZ(endHolder.getPoint()), rightHandRule);
	}

	public void modifyCircularArc(PointUV center, PointUV start, PointUV end, bool rightHandRule)
	{
		// Only the center and start go to the base figure, so the end is stored as given rather
		// than placed on the circle through the start.
		modifyCircularFigure(center, start);
		getStartHolder().setPoint(start);
		getEndHolder().setPoint(end);
		this.rightHandRule = rightHandRule;
	}

	public override void modifyFigure(PointUV referencePoint)
	{
		VectorUV startRadius = new VectorUV(Center, Start);
		VectorUV endRadius = new VectorUV(Center, End);
		// Translates the arc so its center lands on the reference point: center (1,1), start (2,1)
		// and reference (5,5) give start (6,5).
		modifyCircularArc(referencePoint, referencePoint.offset(startRadius), referencePoint.offset(endRadius), rightHandRule);
	}

	/// <summary>
	/// Swapping the holders and inverting the flag keep the same points, traversed from the old end
	/// to the old start.
	/// </summary>
	public override void reverse()
	{
		OwnedPointHolderUV temp = startHolder;
		startHolder = endHolder;
		endHolder = temp;
		rightHandRule = !rightHandRule;
	}

	/// <summary>
	/// Makes this arc the holder's owner and clears cached data so derived values are recomputed.
	/// </summary>
	public void setEndHolder(OwnedPointHolderUV endHolder)
	{
		this.endHolder = endHolder;
		endHolder.Owner = this;
		resetCachedData();
	}

	public void setStartHolder(OwnedPointHolderUV startHolder)
	{
		this.startHolder = startHolder;
		startHolder.Owner = this;
		resetCachedData();
	}

	public override void generateMeshData()
	{
		// Builds segment count plus one vertices, three floats each with z at 0; 4 segments give 5
		// vertices and 15 floats, the last at the start angle plus the whole included angle.
		int vertexCount = getSegmentCount() + 1;
		float[] vertexData = new float[vertexCount * 3];

		PointUV center = Center;
		PointUV start = Start;
		double magnitude = center.distance(start);
		AngleUV rangeBegin = center.findAngle(start);
		AngleUV increment = AngleUV.fromRadians(IncludedAngle.Radians / getSegmentCount());

		int vertex = 0, address = 0;

		while (vertex < vertexCount)
		{
			vertexData[address++] = (float)(center.u + rangeBegin.Cosine * magnitude);
			vertexData[address++] = (float)(center.v + rangeBegin.Sine * magnitude);
			vertexData[address++] = 0.0f;

			rangeBegin = rangeBegin.add(increment);
			vertex++;
		}

		buildSingleFaceMesh(vertexData);
	}

	/// <summary>
	/// Same side-of-chord test as isPointOnArc but inclusive, so points on the chord line, the
	/// endpoints among them, count as visible for either handedness.
	/// </summary>
	public bool isCirleLocationOnVisibleSegment(PointUV targetPoint)
	{
		VectorUV chordVec = (new VectorUV(Start, End));
		VectorUV pointPos = (new VectorUV(Start, targetPoint));
		VectorXYZ cross = pointPos.crossProduct(chordVec);

		if (isRightHandRule())
		{
			return cross.z >= 0;
		}
		else
		{
			return cross.z <= 0.0;
		}
	}

	/// <summary>
	/// Only lines and circular arcs are handled; any other figure reports no intersection with a
	/// null parameter list.
	/// </summary>
	public SegmentIntersectCode intersectAsSegment(FigureUV that, out List<double> intersectionParams)
	{
		if (that is LineUV)
		{
			return intersectAsSegment((LineUV)that, out intersectionParams);
		}
		if (that is CircularArcUV)
		{
			return intersectAsSegment((CircularArcUV)that, out intersectionParams);
		}

		intersectionParams = null;
		return SegmentIntersectCode.DoNotInsect;
	}

	private SegmentIntersectCode intersectAsSegment(LineUV that, out List<double> intersectionParams)
	{
		// The line computes the hits; each parameter along the line is turned into a point and
		// then into this arc's parameter, replacing the list in place.
		SegmentIntersectCode result = that.intersectAsSegment(this, out intersectionParams);
		if (result == SegmentIntersectCode.DoIntersect)
		{
			List<double> params1 = new List<double>(intersectionParams);
			intersectionParams.Clear();

			foreach (double d in params1)
			{
				PointUV p = that.getParametricPoint(d);
				double d1 = getParameterAtPoint(p);

				intersectionParams.Add(d1);
			}
		}
		return result;
	}

	private SegmentIntersectCode intersectAsSegment(CircularArcUV that, out List<double> intersectionParams)
	{
		intersectionParams = null;

		double dist = Center.distance(that.Center);
		double radius1 = Radius;
		double radius2 = that.Radius;

		// Centers further apart than the radii sum, or closer than their difference so one circle
		// lies inside the other, cannot meet; concentric circles of unequal radius leave here too.
		if (dist > (radius1 + radius2))
		{
			return SegmentIntersectCode.DoNotInsect;
		}
		if (dist < System.Math.Abs(radius1 - radius2))
		{
			return SegmentIntersectCode.DoNotInsect;
		}
		if ((dist <= 1e-06) && (System.Math.Abs(radius1 - radius2) <= 1e-06))
		{
			return SegmentIntersectCode.Coradial; // circles are centered at one other, and have same radius
		}
		List<PointUV> intersectionPoints = new List<PointUV>();

		// Distance from this center to the chord midpoint along the center line: r1 = r2 = 5 with
		// centers (0,0) and (8,0) give (25 − 25 + 64) / 16 = 4, so the half chord squared is 25 −
		// 16 = 9.
		double centroidToHit = (radius1 * radius1 - radius2 * radius2 + dist * dist) / (2 * dist);
		double halfIntersect = radius1 * radius1 - centroidToHit * centroidToHit;
		double halfIntersectLength = 0;
		// A non-positive value means the circles touch at one point, so only the chord midpoint is
		// reported.
		if (halfIntersect > 0)
		{
			halfIntersectLength = System.Math.Sqrt(halfIntersect);
		}

		//	Find intersects in the form of Po + t(u)
		//	Po = the centroid between the circles
		//	t = the signed length between Po and one or both intersects
		//	u = the normal of the chord between circles.

		VectorUV centerToCenterCen20Cen1UNit = that.Center.subtract(Center).asVector().scale(1 / dist);

		PointUV points = Center.asVector().add(centerToCenterCen20Cen1UNit.scale(centroidToHit)).asPoint();

		if (halfIntersectLength == 0)
		{
			intersectionPoints.Add(points);
		}
		else
		{
			//	add one or both intersections to the result array

			VectorUV normal = new VectorUV(centerToCenterCen20Cen1UNit.v, -centerToCenterCen20Cen1UNit.u);
			PointUV left = (points.asVector().add(normal.scale(halfIntersectLength))).asPoint();
			intersectionPoints.Add(left);

			left = (points.asVector().add(normal.scale(-halfIntersectLength))).asPoint();
			intersectionPoints.Add(left);

		}

		List<PointUV> intersections = new List<PointUV>();

		//	take visibility of segment into account
		foreach (PointUV p1234 in intersectionPoints)
		{
			if ((isCirleLocationOnVisibleSegment(p1234)) && (that.isCirleLocationOnVisibleSegment(p1234)))
			{
				intersections.Add(p1234);
			}
		}

		if (intersections.Count == 0)
		{
			return SegmentIntersectCode.DoNotInsect;
		}

		intersectionParams = new List<double>();

		//	add one or both intersections to the result array
		foreach (PointUV p in intersections)
		{
			intersectionParams.Add(getParameterAtPoint(p));
		}

		return SegmentIntersectCode.DoIntersect;
	}
}
