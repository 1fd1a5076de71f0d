namespace com.renvonix.geometry

{
	/// <summary> This class represents a simple, linear line in 3-space.  A Line is represented by a pair
	/// of points in 3-space.
	/// 
	/// </summary>
	using System;
	using com.objectspace.jgl;
	using Array = com.objectspace.jgl.Array;
	/// <summary>
	/// A straight segment in 3-space. Each end point lives in its own owned holder, so changing a
	/// point through a holder makes that holder ask this line to reset its cached data.
	/// </summary>
	public class LineXYZ:PathXYZ, IDataAlongPathXYZ
	{
		override public PointXYZ Centroid
		{
			get
			{
				PointXYZ start = getStart();
				PointXYZ end = getEnd();
				// The centroid is the midpoint. For example, a start of (0,0,0) and an end of
				// (2,4,6) give (1,2,3).
				return new PointXYZ((start.x + end.x)/2.0, (start.y + end.y)/2.0, (start.z + end.z)/2.0);
			}
			
		}
		override public AxisXYZ EndTangent
		{
			get
			{
				// A line has one direction everywhere. The start and end tangents share the
				// normalized start-to-end vector and differ only in the point they are anchored
				// at.
				return new AxisXYZ(getEnd(), getEnd().subtract(getStart()).asVector().normalize());
			}
			
		}
		override public AxisXYZ StartTangent
		{
			get
			{
				return new AxisXYZ(getStart(), getEnd().subtract(getStart()).asVector().normalize());
			}
			
		}
		/// <summary> This method returs a vector indicating the direction of a Line.  This vector has a tail on this
		/// Line's start point and a head on the Line's end point.
		/// 
		/// </summary>
		/// <returns> a VectorXYZ representing the direction this Line is pointing
		/// </returns>
		virtual public VectorXYZ LineDirection
		{
			get
			{
				PointXYZ start = getStart();
				PointXYZ end = getEnd();
				// This vector is not normalized, so its length equals the segment length. For
				// example, going from (1,1,0) to (4,5,0) gives (3,4,0), whose length is 5.
				return new VectorXYZ(end.x - start.x, end.y - start.y, end.z - start.z);
			}
			
		}
		override public Sequence OpenFigures
		{
			get
			{
				// A line counts as exactly one open figure, so the sequence holds only this line.
				return new Array(1, this);
			}
			
		}
		/// <summary> This method is a property getter for obtaining the length of this line.  This line's length is a combination
		/// of the distance between this line's start and end points.
		/// 
		/// </summary>
		/// <returns> A double value representing the distance between this line's endpoints, or
		/// 0.0 if the end points are undefined.
		/// </returns>
		virtual public double Length
		{
			get
			{
				// This reads the holders directly and returns 0.0 when either end point is null,
				// instead of measuring.
				PointXYZ s = startHolder.getPoint(), e = endHolder.getPoint();
				if (s != null && e != null)
					return s.distance(e);
				else
					return 0.0;
			}
			
		}
		
		private OwnedPointHolderXYZ startHolder;
		private OwnedPointHolderXYZ endHolder;
		
		/// <summary>
		/// The end is the start moved by the direction, so the direction's magnitude becomes the
		/// segment length.
		/// </summary>
		public LineXYZ(PointXYZ start, VectorXYZ direction):this(start, start.add(direction.asPoint()))
		{
		}
		
		public LineXYZ(PointXYZ start, PointXYZ end)
		{
			// The holders must exist before modifyLine stores points in them.
			InitBlock();
			modifyLine(start, end);
		}
		
		private void  InitBlock()
		{
			startHolder = new OwnedPointHolderXYZ(this);
			endHolder = new OwnedPointHolderXYZ(this);
		}
		
		// ==== Utility Methods ================================
		
		/// <summary> This nethod is called to ask this Line to apply a passed-in TransformXYZ to itself.
		/// 
		/// </summary>
		/// <param name="transform">a TransformXYZ instance that is to be applied to this Line
		/// </param>
		override public void  applyTransform(TransformXYZ transform)
		{
			// Each setter stores through its holder, which resets cached data, so one transform
			// triggers two resets.
			setStart(transform.transform(getStart()));
			setEnd(transform.transform(getEnd()));
		}
		
		/// <summary> This any given time, a Line can be represented by an Axis.  An Axis is a vector-like object
		/// in 3-space with an origin and a direction.  This method returns a new Axis object representation of
		/// this Line.  The coordinates of the
		/// Axis generated from this method are in the coordinate space of this Line's points.
		/// 
		/// </summary>
		virtual public AxisXYZ asAxis()
		{
			return new AxisXYZ(getStart(), getEnd());
		}
		
		/// <summary>  This method creates a copy of this Line with the passed-in TransformXYZ applied to its
		/// start and end points.  A null transform is treated as the identity transform.
		/// </summary>
		public override FigureXYZ copyTransform(TransformXYZ transform)
		{
			PointXYZ start = getStart();
			PointXYZ end = getEnd();
			// A null transform is replaced by the identity, so the result is a plain copy.
			if (transform == null)
				transform = TransformXYZ.IDENTITY_TRANSFORM;
			return new LineXYZ(transform.transform(start), transform.transform(end));
		}
		
		public override FigureXYZ copy()
		{
			// The copy gets new holders owned by the new line. Only the point references are
			// passed along.
			return new LineXYZ(startHolder.getPoint(), endHolder.getPoint());
		}
		
		public override System.Object Clone()
		{
			return copy();
		}
		
		public LineUV get2DLine()
		{
			return new LineUV(getStart().get2DPoint(), getEnd().get2DPoint());
		}
		
		/// <summary> This method returns the end point of this linear object.  This method returns the last point
		/// by which this line is defined.
		/// 
		/// </summary>
		/// <returns> a PointXYZ object defining the end of this line's domain
		/// </returns>
		public override PointXYZ getEnd()
		{
			return endHolder.getPoint();
		}
		
		public override IPointHolderXYZ getEndHolder()
		{
			return endHolder;
		}
		
		public override PointXYZ getParametricPoint(double param)
		{
			PointXYZ s, e, p;
			// Parameters outside the range 0 to 1 give null instead of extrapolating past the end
			// points.
			if (param < 0 || param > 1)
				return null;
			s = startHolder.getPoint();
			e = endHolder.getPoint();
			// This is linear interpolation. For example, a param of 0.25 from (0,0,0) to (4,0,0)
			// gives (1,0,0).
			p = new PointXYZ((1 - param) * s.x + param * e.x, (1 - param) * s.y + param * e.y, (1 - param) * s.z + param * e.z);
			return p;
		}
		
		/// <summary> This method is a property setter for redefining the geometric properties of this Line. This Line will
		/// be redefined to have a start point in 3-space and an end point in 3-space as returned by the passed-in objects.
		/// 
		/// </summary>
		/// <param name="start">a PointXYZ object specifying the new start point for this Line
		/// </param>
		/// <param name="end">a PointXYZ object specifying the new end point for this Line
		/// </param>
		virtual public void  modifyLine(PointXYZ start, PointXYZ end)
		{
			setStart(start);
			setEnd(end);
			// This runs once more after both points are stored, beyond the reset each holder
			// already triggered.
			resetCachedData();
		}
		
		/// <summary>  This method is a property setter for defining the geometric properties of this Line.  This Line will maintain
		/// and be solely defined by its end point in 3-space.
		/// </summary>
		virtual public void  setEnd(PointXYZ end)
		{
			endHolder.setPoint(end);
		}
		
		override public PointXYZ getStart()
		{
			return startHolder.getPoint();
		}
		
		override public IPointHolderXYZ getStartHolder()
		{
			return startHolder;
		}
		
		/// <summary>  This method is a property setter for defining the geometric properties of this Line.  This Line will maintain
		/// and be solely defined by its start point in 3-space.
		/// </summary>
		virtual public void  setStart(PointXYZ start)
		{
			startHolder.setPoint(start);
		}
		
		public override void  reverse()
		{
			// Swapping the holders reverses the direction without touching the points. Both
			// holders keep this line as their owner. No cache reset is called here.
			OwnedPointHolderXYZ temp = startHolder;
			startHolder = endHolder;
			endHolder = temp;
		}
		
		/// <summary> This method tests whether or or not another LineXYZ is parallel to this LineXYZ.
		/// 
		/// If this LineXYZ is not parallel to the passed-in line, this method returns false.
		/// </summary>
		/// <param name="that">a LineXYZ representing the line that this methods user wants to check parallelness on
		/// </param>
		/// <returns>  a boolean indicating the parallelness of the passed-in line to this one
		/// </returns>
		virtual public bool isParallel(LineXYZ that)
		{
			PointXYZ spt = startHolder.getPoint();
			VectorXYZ vertex1;
			PointXYZ ept = endHolder.getPoint();
			VectorXYZ vector = new VectorXYZ(spt, ept);
			vertex1 = new VectorXYZ(that.getStart(), that.getEnd());
			bool retValue = false;
			
			VectorXYZ cross = vector.crossProduct(vertex1);
			
			// The line counts as parallel when the cross product of the two direction vectors is
			// shorter than 1e-06. The cross length grows with both segment lengths, so this
			// absolute threshold is tighter for long lines. A zero-length line passes for any
			// other line.
			if (cross.Length < 1e-06)
				retValue = true;
			return retValue;
		}
		
		/// <summary> This method tests a passed-in PointXYZ to determine if it lies on this LineXYZ.  If the point
		/// is the same as this LineXYZ's end point or start point, the method will return true.
		/// 
		/// Note that this method compares the inputed point to determine if it is really on the line.
		/// </summary>
		/// <param name="point">a PointXYZ object representing a point that may or may not lie on this LineXYZ
		/// </param>
		/// <returns> a boolean indicating the percieved truth that the passed-in PointXYZ object does indeed
		/// lie on this LineXYZ
		/// </returns>
		virtual public bool isPointOnSegment(PointXYZ point)
		{
			// calculate the length as a sum of the two distances
			// from the given point to the endpoints.
			// if this length is equal to the line length then the
			// point is on this line.
			double distance1 = System.Math.Abs(getStart().distance(point));
			double distance2 = System.Math.Abs(getEnd().distance(point));
			// By the triangle inequality, the two distances add up to the length only for points
			// on the segment. For example, on a line of length 10, a point 3 from the start and 7
			// from the end sums to 10 and passes.
			if (System.Math.Abs(Length - (distance1 + distance2)) < 1e-06)
				return true;
			else
				return false;
		}
		
		/// <summary> this method finds the intersection between any two given LineXYZ objects
		/// 
		/// </summary>
		/// <param name="that">a LineXYZ object that this LineXYZ will be checking for intersections with
		/// </param>
		/// <returns> a PointXYZ object representing the intersection between this LineXYZ and the that LineXYZ
		/// </returns>
		virtual public PointXYZ findIntersection(LineXYZ that)
		{
			AxisXYZ thisAxis = new AxisXYZ(getStart(), getEnd());
			AxisXYZ thatAxis = new AxisXYZ(that.getStart(), that.getEnd());
			
			// This intersects the infinite axes through both lines, so the point found may lie
			// outside either segment. insideIntersectionPoint adds the segment checks.
			return thisAxis.getIntersection(thatAxis);
		}
		
		/// <summary> This method computes and returns the projection of a passed-in point onto the
		/// infinite line running through this line's start and end points.
		/// </summary>
		/// <param name="dst">the PointXYZ to be projected onto this line
		/// </param>
		/// <returns> A PointXYZ object representing the projection of the passed-in point onto this line.
		/// </returns>
		virtual public PointXYZ getProjection(PointXYZ dst)
		{
			AxisXYZ thatAxis = asAxis();
			VectorXYZ dstMinusOrigin = new VectorXYZ(thatAxis.origin, dst);
			// u is the scalar position along the axis direction. Dividing by direction·direction
			// lets the direction have any nonzero length.
			double u = dstMinusOrigin.dotProduct(thatAxis.direction)/thatAxis.direction.dotProduct(thatAxis.direction);
			
			return thatAxis.origin.add(thatAxis.direction.scale(u).asPoint());
		}
		
		public override void  generateMeshData()
		{
			PointXYZ start = getStart();
			PointXYZ end = getEnd();
			
			// Rendering data structures
			float[] vertexData = new float[2 * 3];
			vertexData[0] = (float) start.x;
			vertexData[1] = (float) start.y;
			vertexData[2] = (float) start.z;
			vertexData[3] = (float) end.x;
			vertexData[4] = (float) end.y;
			vertexData[5] = (float) end.z;
			
			buildSingleFaceMesh(vertexData);
		}
		
		public PointXYZ insideIntersectionPoint(LineXYZ otherLine)
		{
			// A point is returned only when the axes meet and the point lies on both segments.
			// Otherwise the result is null.
			PointXYZ isectPoint = this.asAxis().getIntersection(otherLine.asAxis());
			if (isectPoint != null)    // axis intersect somewhere
			{
				if (this.isPointOnSegment(isectPoint) && otherLine.isPointOnSegment(isectPoint))
					return isectPoint;
			}
			
			return null;
		}
		
		public PointXYZ getIntersectionInside(AxisXYZ axis)
		{
			// Only this line's segment bounds the result. The passed-in axis is treated as
			// infinite.
			PointXYZ isectPoint = this.asAxis().getIntersection(axis);
			if (isectPoint != null)   // intersection exists
			{
				if (this.isPointOnSegment(isectPoint))
					return isectPoint;
			}
			
			return null;
		}
		
		public virtual bool evaluateAtPercentAlong(double percentAlong, out double paramAt, out PointXYZ pointAt, out VectorXYZ tangentAt, out bool? bIsAtTerminalPoint)

		{
			bIsAtTerminalPoint = false;
			
			// check for input out of bounds and clamp
			percentAlong = (percentAlong > 100.0) ? 100.0 : percentAlong;
			percentAlong = (percentAlong < 0.0) ? 0.0 : percentAlong;
			
			// compute the two return values
			paramAt = percentAlong / 100.0;
			pointAt = this.getParametricPoint(paramAt);
			
			// get tangentAt and angle
			tangentAt = this.getEnd().subtract(this.getStart()).asVector().normalize();
			
			// Below 50 percent only the start is tested. From 50 percent on, only the end is
			// tested. A point within 1e-06 is replaced by the exact end point object and flagged
			// as terminal.
			if (percentAlong < 50.0)
			{
				// use the dist functions so we don't have to go to epsilon use
				if (pointAt.distance(this.getStart()) < 1e-06)
				{
					pointAt = this.getStart();
					bIsAtTerminalPoint = true;
				}
			}
			else
			{
				// use the dist so we don't have to go to epsilon use
				if (pointAt.distance(this.getEnd()) < 1e-06)
				{
					pointAt = this.getEnd();
					bIsAtTerminalPoint = true;
				}
			}
			
			// This always returns true, because clamping leaves no out-of-range input.
			return true;

		}
		
		public double TotalLength
		{
			get
			{
				// For a single line, the total length along the path equals its own length.
				return Length;
			}
			
		}
	}
}
