/*
 * Represents a circular arc in 3D by a center and radius from the base circular figure, owned
 * start and end point holders, a base plane and a right-hand-rule flag. Angles are measured by
 * mapping the center and endpoints into the base plane's UV coordinates, so each one depends on
 * how that plane orients its UV axes. Tangents, length, midpoint and mesh vertices derive on
 * demand from those angles and the flag. Each constructor runs InitBlock, then modifyCircularArc,
 * then setBasePlane, and get2DFigure gives the matching UV arc together with its plane.
 */
namespace com.renvonix.geometry;

using System;
using com.objectspace.jgl;

public sealed class CircularArcXYZ : CircularFigureXYZ, IHandedness
{
	private OwnedPointHolderXYZ startHolder;
	private OwnedPointHolderXYZ endHolder;

	public override Sequence ClosedFigures
	{
		get
		{
			Sequence seq = new com.objectspace.jgl.Array();

			if (getIncludedAngle().Equals(AngleUV.TWO_PI))
			{
				seq.add(this);
			}

			return seq;
		}
	}

	public AngleUV EndAngle
	{
		get
		{
			PlaneXYZ plane = getBasePlane();
			PointUV center = plane.mapXYZtoUV(Center);
			PointUV end = plane.mapXYZtoUV(getEnd());
			return center.findAngle(end);
		}
	}

	public override AxisXYZ EndTangent
	{
		get
		{
			VectorXYZ normal = getBasePlane().normal;
			VectorXYZ R2 = getEnd().subtract(Center).asVector();
			VectorXYZ tangent = normal.crossProduct(R2).normalize();
			if (!rightHandRule)
			{
				tangent = tangent.negate();
			}
			return new AxisXYZ(getEnd(), tangent);
		}
	}

	public override double Length
	{
		get
		{
			double startAngle = rightHandRule ? StartAngle.Radians : EndAngle.Radians;
			double endAngle = rightHandRule ? EndAngle.Radians : StartAngle.Radians;
			// The end angle is wrapped by a full turn so that the sweep runs from the start angle
			// upward. For a clockwise sweep the two angles are swapped first.
			if (startAngle >= endAngle)
			{
				// Start 1.5π and end 0.5π wrap to 2.5π, a sweep of π; equal angles also wrap, so
				// they count as a full turn.
				endAngle += Math.PI + Math.PI;
			}


			return (endAngle - startAngle) * Radius;
		}
	}

	public PointXYZ Midpoint
	{
		get
		{
			// Found in the base plane's UV coordinates at the start angle plus half the included
			// angle, then mapped back into 3D.
			AngleUV angle = getIncludedAngle().divideBy(2.0).add(StartAngle);
			PlaneXYZ plane = getBasePlane();
			PointUV center = plane.mapXYZtoUV(Center);
			PointUV point = new PointUV(center.u + angle.Cosine * Radius, center.v + angle.Sine * Radius);
			return plane.mapUVtoXYZ(point);
		}
	}

	public override Sequence OpenFigures
	{
		get
		{
			Sequence seq = new com.objectspace.jgl.Array();

			if (!getIncludedAngle().Equals(AngleUV.TWO_PI))
			{
				seq.add(this);
			}

			return seq;
		}
	}

	public override Sequence PointHolders
	{
		get
		{
			Sequence seq = base.PointHolders;
			seq.add(startHolder);
			seq.add(endHolder);
			return seq;
		}
	}

	public Sequence ReferencePoints
	{
		get
		{
			com.objectspace.jgl.Array seq = new com.objectspace.jgl.Array();
			seq.add(getStart());
			seq.add(getEnd());
			seq.add(Center);
			return seq;
		}
	}

	public override AxisXYZ StartTangent
	{
		get
		{
			VectorXYZ normal = getBasePlane().normal;
			VectorXYZ R1 = getStart().subtract(Center).asVector();
			// The plane normal crossed with the radius points counterclockwise about the normal; a
			// left-hand arc negates it, and EndTangent does the same at the end point.
			VectorXYZ tangent = normal.crossProduct(R1).normalize();
			if (!rightHandRule)
			{
				tangent = tangent.negate();
			}
			return new AxisXYZ(getStart(), tangent);
		}
	}

	public AngleUV StartAngle
	{
		get
		{
			PlaneXYZ plane = getBasePlane();
			PointUV center = plane.mapXYZtoUV(Center);
			PointUV start = plane.mapXYZtoUV(getStart());
			return center.findAngle(start);
		}
	}

	private bool rightHandRule = true;

	private void InitBlock()
	{
		startHolder = new OwnedPointHolderXYZ(this);
		endHolder = new OwnedPointHolderXYZ(this);
	}

	/// <summary>
	/// The normal is start radius × end radius, oriented so the end lies counterclockwise of the
	/// start by less than half a turn whatever the flag says; collinear center, start and end give
	/// the zero vector, while the overloads taking a normal or a plane supply the orientation
	/// directly.
	/// </summary>
	public CircularArcXYZ(PointXYZ center, PointXYZ start, PointXYZ end, bool rightHandRule) // infer basePlane
	{
		InitBlock();
		VectorXYZ vectorRadius1 = start.subtract(center).asVector();
		VectorXYZ vectorRadius2 = end.subtract(center).asVector();
		VectorXYZ normal = vectorRadius1.crossProduct(vectorRadius2);

		modifyCircularArc(center, start, end, rightHandRule);
		setBasePlane(new PlaneXYZ(center, normal));
	}

	public CircularArcXYZ(PointXYZ center, PointXYZ start, PointXYZ end, VectorXYZ normal, bool rightHandRule)
	{
		InitBlock();
		modifyCircularArc(center, start, end, rightHandRule);
		setBasePlane(new PlaneXYZ(center, normal));
	}

	public CircularArcXYZ(PointXYZ center, PointXYZ start, PointXYZ end, PlaneXYZ basePlane, bool rightHandRule)
	{
		InitBlock();
		modifyCircularArc(center, start, end, rightHandRule);
		// The plane is wrapped in a new PlaneXYZ rather than stored as the passed instance.
		setBasePlane(new PlaneXYZ(basePlane));
	}

	public bool isRightHandRule()
	{
		return rightHandRule;
	}

	public void setRightHandRule(bool direction)
	{
		rightHandRule = direction;
	}

	/// <summary>
	/// Builds a new arc from the mirrored plane and points and leaves this one unchanged; the flag
	/// carries over as is.
	/// </summary>
	public override FigureXYZ mirror(PlaneXYZ plane)
	{
		PlaneXYZ figurePlane = getBasePlane().mirror(plane);
		TransformXYZ transform = plane.mirrorAbout();
		return new CircularArcXYZ(transform.transform(Center), transform.transform(getStart()), transform.transform(getEnd()), figurePlane, isRightHandRule());
	}

	public override void applyTransform(TransformXYZ transform)
	{
		// The plane is transformed before the points, and the handedness flag is kept whatever the
		// transform.
		setBasePlane(transform.transform(getBasePlane()));
		modifyCircularArc(transform.transform(Center), transform.transform(getStart()), transform.transform(getEnd()), isRightHandRule());
	}

	public CircleXYZ asCircle()
	{
		return new CircleXYZ(getBasePlane(), Radius);
	}

	public override FigureXYZ copy()
	{
		return new CircularArcXYZ(Center, getStart(), getEnd(), getBasePlane(), rightHandRule);
	}

	public void dump()
	{
		Console.WriteLine("CircularArcXYZ.dump()");
		Console.WriteLine("====================");
		Console.WriteLine("      rightHandRule = " + rightHandRule);
		Console.WriteLine("      startHolder.getPoint() = " + startHolder.getPoint());
		Console.WriteLine("      endHolder.getPoint()   = " + endHolder.getPoint());
		Console.WriteLine("      getCenterHolder().getPoint() = " + getCenterHolder().getPoint());
		Console.WriteLine("      getRadiusHolder().getValue() = " + getRadiusHolder().getValue());
	}

	public override bool IsRightHanded
	{
		get
		{
			return isRightHandRule();
		}
	}

	public override void get2DFigure(out CircularFigureUV circularFigureUV, out PlaneXYZ figurePlane)
	{
		// Hands back the base plane itself together with a UV arc built from the points mapped
		// into it, keeping the flag.
		figurePlane = getBasePlane();
		circularFigureUV = new CircularArcUV(figurePlane.mapXYZtoUV(Center), figurePlane.mapXYZtoUV(getStart()), figurePlane.mapXYZtoUV(getEnd()), rightHandRule);
	}

	public override PointXYZ getEnd()
	{
		return endHolder.getPoint();
	}

	public override IPointHolderXYZ getEndHolder()
	{
		return endHolder;
	}

	/// <summary>
	/// Same computation as the static overload below, which takes every input explicitly and needs
	/// no arc instance.
	/// </summary>
	public AngleUV getIncludedAngle()
	{
		PlaneXYZ plane = getBasePlane();
		PointUV start = plane.mapXYZtoUV(getStart());
		PointUV end = plane.mapXYZtoUV(getEnd());
		PointUV center = plane.mapXYZtoUV(Center);
		AngleUV endAngle = center.findAngle(end);
		AngleUV startAngle = center.findAngle(start);
		if (rightHandRule)
		{
			return endAngle.subtract(startAngle).add(AngleUV.TWO_PI);
		}
		else
		{
			return endAngle.subtract(startAngle).subtract(AngleUV.TWO_PI);
		}
	}

	public static AngleUV getIncludedAngle(PlaneXYZ basePlane, PointXYZ startPoint, PointXYZ endPoint, PointXYZ centerPoint, bool rightHandRule)
	{
		PointUV start = basePlane.mapXYZtoUV(startPoint);
		PointUV end = basePlane.mapXYZtoUV(endPoint);
		PointUV center = basePlane.mapXYZtoUV(centerPoint);
		AngleUV endAngle = center.findAngle(end);
		AngleUV startAngle = center.findAngle(start);
		if (rightHandRule)
		{
			return endAngle.subtract(startAngle).add(AngleUV.TWO_PI);
		}
		else
		{
			return endAngle.subtract(startAngle).subtract(AngleUV.TWO_PI);
		}
	}

	public override PointXYZ getStart()
	{
		return startHolder.getPoint();
	}

	public override IPointHolderXYZ getStartHolder()
	{
		return startHolder;
	}

	public bool hasMidpoint()
	{
		return true;
	}

	public bool isPointOnArc(PointXYZ point)
	{
		PointXYZ start = getStart();
		PointXYZ end = getEnd();
		VectorXYZ itemVector = point.subtract(start).asVector();
		VectorXYZ arcVector = end.subtract(start).asVector();

		double cross = 0;

		if (rightHandRule)
		{
			return cross > 0.0;
		}
		else
		{
			return cross < 0.0;
		}
	}

	public void modifyCircularArc(PointXYZ center, PointXYZ start, PointXYZ end, bool rightHandRule)
	{
		// Only the center and start go to the base figure; the end is stored as given and the flag
		// is overwritten.
		modifyCircularFigure(center, start);
		getStartHolder().setPoint(start);
		getEndHolder().setPoint(end);
		this.rightHandRule = rightHandRule;
	}


	/// <summary>
	/// Traverses the same points from the old end to the old start by swapping holders and
	/// inverting the flag.
	/// </summary>
	public override void reverse()
	{
		OwnedPointHolderXYZ temp = startHolder;
		startHolder = endHolder;
		endHolder = temp;
		rightHandRule = !rightHandRule;
	}

	/// <summary>
	/// Makes this arc the holder's owner and clears cached data.
	/// </summary>
	public void setEndHolder(OwnedPointHolderXYZ endHolder)
	{
		this.endHolder = endHolder;
		endHolder.Owner = this;
		resetCachedData();
	}

	public void setStartHolder(OwnedPointHolderXYZ startHolder)
	{
		this.startHolder = startHolder;
		startHolder.Owner = this;
		resetCachedData();
	}

	public override void generateMeshData()
	{
		// Vertices are stepped in the plane's UV coordinates from the start angle by the included
		// angle over the segment count, each mapped to 3D; 4 segments give 5 vertices and 15
		// floats.
		int vertexCount = getSegmentCount() + 1;
		float[] vertexData = new float[vertexCount * 3];

		PlaneXYZ plane = getBasePlane();
		PointUV center = plane.mapXYZtoUV(Center);
		PointUV start = plane.mapXYZtoUV(getStart());
		double magnitude = center.distance(start);
		AngleUV rangeBegin = center.findAngle(start);
		AngleUV increment = AngleUV.fromRadians(getIncludedAngle().Radians / getSegmentCount());

		int vertex = 0, address = 0;
		while (vertex < vertexCount)
		{
			PointUV pointUV = new PointUV(center.u + rangeBegin.Cosine * magnitude, center.v + rangeBegin.Sine * magnitude);
			PointXYZ pointXYZ = plane.mapUVtoXYZ(pointUV);
			vertexData[address++] = (float)pointXYZ.x;
			vertexData[address++] = (float)pointXYZ.y;
			vertexData[address++] = (float)pointXYZ.z;

			rangeBegin = rangeBegin.add(increment);
			vertex++;
		}

		buildSingleFaceMesh(vertexData);
	}
}
