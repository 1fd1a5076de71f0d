namespace com.renvonix.geometry
{
	using System;
	using com.objectspace.jgl;
	using com.renvonix.utils;
	
	//
	// AxisXYZ Object v1.10 - geometrical axis in the 3D space
	//
	// This object represents an axis in the 3D space. The axis line
	// consists of an origin point, which serves as the first point on the line,
	// and a direction vector which shows us where we need to go from the 1st point 
	// to find 2nd one.
	//
	[Serializable()]
	public sealed class AxisXYZ: IGeometryXYZ
	{
        public static readonly AxisXYZ AXIS_X = new AxisXYZ(PointXYZ.ORIGIN_XYZ, PlaneXYZ.UNIT_NORMAL_X);
        public static readonly AxisXYZ AXIS_Y = new AxisXYZ(PointXYZ.ORIGIN_XYZ, PlaneXYZ.UNIT_NORMAL_Y);
        public static readonly AxisXYZ AXIS_Z = new AxisXYZ(PointXYZ.ORIGIN_XYZ, PlaneXYZ.UNIT_NORMAL_Z);

        private static readonly double AXIS_EXPAND_RATIO = 1.15;

        public readonly PointXYZ	origin;
		public readonly VectorXYZ	direction;
		
		// Constructors
		public AxisXYZ(PointXYZ start, PointXYZ end): this(start, end.subtract(start).asVector())
		{
		}

		public AxisXYZ(PointXYZ origin, VectorXYZ direction)
		{
			this.origin = origin;
			this.direction = direction;
		}

		public AxisXYZ(RayXYZ ray)
		{
			this.origin = ray.start;
			this.direction = ray.Vector;
		}

		// Return line that goes on the axis.
		public LineXYZ asLine()
		{
			return new LineXYZ(origin,direction);
		}

		// Create new axis object from existing one
		public AxisXYZ copy()
		{
			return new AxisXYZ(origin, direction);
		}

		public override Boolean Equals(System.Object obj)
		{
			// If parameter is null return false.
			if (!(obj is AxisXYZ))
			{
				return false;
			}
			
			AxisXYZ p = (AxisXYZ)obj;

			// Return true if the fields match:
			return origin.Equals(p.origin) && direction.Equals(p.direction);
		}
		
		// Creates new axis for the same line for opposite direction.
		public AxisXYZ getReverse()
		{
			return new AxisXYZ(origin, direction.negate());
		}

        // We have to find a value of L1 (Length) to compute which returns
        // the intersection point between the 2 axes
        public PointXYZ getIntersection(AxisXYZ that)
        {
            if (this.direction.isParallel(that.direction))
            {
                return null;
            }

            // test to see if co-planar
            if (!this.isPlanarWith(that))
            {
                return null;
            }

            VectorXYZ cpDCD0 = this.direction.crossProduct(new VectorXYZ(that.origin, this.origin));
            VectorXYZ cpDCL = this.direction.crossProduct(that.direction);

            // A zero cross product means the directions are parallel, which the isParallel test
            // above already rejects, so this branch only catches a tolerance gap between the two
            // checks.
            if (cpDCL.Length < 0.0000000001)
            {
                return PointXYZ.ORIGIN_XYZ; // zero vector
            }

            // This solves the intersection along "that" by projecting onto the common normal. For
            // example, this along X from (0,0,0) and that along Y from (1,-2,0): cpDCD0 = (0,0,2),
            // cpDCL = (0,0,1), so length = 2 and the result is (1,0,0).
            double length = cpDCD0.dotProduct(cpDCL) / cpDCL.dotProduct(cpDCL);

            // The offset is measured in units of that.direction, so a non-unit direction still
            // lands on the correct point.
            return that.origin.add(that.direction.scale(length).asPoint());
        }
		
		// Compute a point on the axis by the given linear offset from the its origin
		public PointXYZ getPointAtOffset(double offset)
		{
			return direction.scale(offset).asPoint().add(origin);
		}
		
		// Compute an axis projection of the axis into a specified plane.
		public AxisXYZ getProjectedAxis(PlaneXYZ plane)
		{
			return plane.getProjectedAxis(this);
		}
		
		// Compute an intersection point of the axis and a projection ray of the specified point.
		public PointXYZ getPointProjection(PointXYZ point)
		{
			PointXYZ p = point.subtract(this.origin);
			PointXYZ axisDir = this.direction.normalize().asPoint();
			return new PointXYZ(origin.add(axisDir.scale(axisDir.dotProduct(p))));
		}

		// Compute the scaling factor applied to this axis if an 3-D object is being scaled by 1.5 
		// in the specified directionVector.
		// the direction vector should be parallel to the axis.
		public Sequence getScaleFactor(VectorXYZ positiveDirVector, VectorXYZ negativeDirVector)
		{
			Sequence scaleFactors = new com.objectspace.jgl.Array();

			// this is a normalized axis, positive/negativeDirVector are basically Scale*DirVector
			// so fix them to go back to DirVector
            double positiveVal = Math.Abs(this.direction.dotProduct(positiveDirVector) * AXIS_EXPAND_RATIO);
            double negativeVal = Math.Abs(this.direction.dotProduct(negativeDirVector) * AXIS_EXPAND_RATIO);
            // NOTE: there is no 'likely' case where both are both 0, only occurs during unmanaged axis offsetting
            // where mesh width/height/thickness are all 0
            if (Math.Abs(positiveVal) < 0.000001 && Math.Abs(negativeVal) < 0.000001)
            {
                // find all possible entity axes against supplied axes - note zero ptr vectors are accounted for!
                int divisor = 0;

                double positveValX = Math.Abs(AXIS_X.direction.dotProduct(positiveDirVector) * AXIS_EXPAND_RATIO);
                double negativeValX = Math.Abs(AXIS_X.direction.dotProduct(negativeDirVector) * AXIS_EXPAND_RATIO);
                // An axis counts towards the divisor only when one of its components is exactly
                // nonzero, so tiny float residues still count.
                if (positveValX != 0.0 || negativeValX != 0.0) { ++divisor; }

                double positveValY = Math.Abs(AXIS_Y.direction.dotProduct(positiveDirVector) * AXIS_EXPAND_RATIO);
                double negativeValY = Math.Abs(AXIS_Y.direction.dotProduct(negativeDirVector) * AXIS_EXPAND_RATIO);
                if (positveValY != 0.0 || negativeValY != 0.0) { ++divisor; }

                double positveValZ = Math.Abs(AXIS_Z.direction.dotProduct(positiveDirVector) * AXIS_EXPAND_RATIO);
                double negativeValZ = Math.Abs(AXIS_Z.direction.dotProduct(negativeDirVector) * AXIS_EXPAND_RATIO);
                if (positveValZ != 0.0 || negativeValZ != 0.0) { ++divisor; }

                // apply average
                if (divisor != 0) { positiveVal = (positveValX + positveValY + positveValZ) / divisor; }
                // If all world components are zero, divisor stays 0 and both values keep their
                // near-zero values.
                if (divisor != 0) { negativeVal = (negativeValX + negativeValY + negativeValZ) / divisor; }
            }

			// The list order is fixed: the positive value goes in index 0 and the negative value
			// in index 1.
			scaleFactors.add(positiveVal);
			scaleFactors.add(negativeVal);
			
			return scaleFactors;
		}
		
		// Compute the shortest distance of a point from the axis line, as well as the point	
		// on the axis closest to the point.
		public double getShortestDistance(PointXYZ point, PointXYZ[] pointOnAxis)
		{
			double vDotV = this.direction.dotProduct(this.direction);

			// A zero-length direction returns 0 without writing pointOnAxis[0], so callers must
			// not rely on that slot in this case.
			if (vDotV < 0.000000000001)
			{
				return 0;
			}

			VectorXYZ w = point.subtract(this.origin).asVector();
			double wDotV = w.dotProduct(this.direction);
			double t = wDotV / vDotV;

			PointXYZ temp = this.direction.scale(t).asPoint();
			PointXYZ	Bpoint = this.origin.add(temp);
			// The caller must pass an array with at least one element. The closest point goes into
			// slot 0.
			pointOnAxis[0] = Bpoint;

			// This is |w|² minus the squared projected length. Rounding can make it slightly
			// negative, so the result is clamped to 0 below.
			double distSqr = w.dotProduct(w) - t * wDotV;

			return (distSqr > 0) ? Math.Sqrt(distSqr) : 0;
		}

		// Return the closest point on the axis to the specified axis
		// returns null for parallel axes since there isn't a unique intersection point for parallel lines
		public PointXYZ getClosestPoint(AxisXYZ that)
		{
			if (this.isParallel(that))
			{
				return null;
			}

			VectorXYZ A0 = this.direction;
			VectorXYZ B0 = that.direction;
			VectorXYZ w0 = this.origin.subtract(that.origin).asVector();

			double a, b, c, d, e;

			a = A0.dotProduct(A0);
			b = A0.dotProduct(B0);
			c = B0.dotProduct(B0);
			d = A0.dotProduct(w0);
			e = B0.dotProduct(w0);

			// This is the standard closest-points solution for two lines. The denominator a*c -
			// b*b is zero only for parallel directions, which the check above excludes.
			double tA = (b * e - c * d) / (a * c - b * b);

			// The result lies on this axis, not on "that". The matching point on "that" must be
			// found separately.
			return this.origin.add(A0.scale(tA).asPoint());
		}
		
		// Check whether the axis is on the given plane.
		// 
		// Plane - A plane to check with out axis.
		// 
		// this function defines an axis to be on a plane only if
		// the origin of the axis is on that plane, and
		// the point space_point(position(direction), position(origin))
		// is on that plane
		public Boolean isOnPlane(PlaneXYZ plane)
		{
			// The direction is tested as a point offset from the origin, so a zero direction
			// reduces to the origin test alone.
			return origin.isOnPlane(plane) &&
				   (direction.asPoint().add(origin).isOnPlane(plane));
		}
		
		// Check whether the axis is parallel to another one.
		public Boolean isParallel(AxisXYZ that)
		{
			return this.direction.isParallel(that.direction);
		}

        // Check whether the axis is collinear to another one.
        public Boolean isCollinear(AxisXYZ that, Boolean bUseImprovedFormulation = false)
		{
            // test to see if parallel...
            if (!isParallel(that))
            {
                return false;
            }

            // ...then test dists
            if (!bUseImprovedFormulation)
            {
                return origin.isOnAxis(that); // original code
            }
            else
            {
                // This projects onto the other axis with a fixed absolute tolerance of 1e-6,
                // instead of using isOnAxis.
                PointXYZ intxPnt = that.getPointProjection(origin);

                Double distFromAxisOrigin = origin.distance(intxPnt);
                return (distFromAxisOrigin <= 0.000001);
            }
		}
		
		
		// Check whether the axis is parallel to a given plane
		public Boolean isParallel(PlaneXYZ plane)
		{
			return plane.isParallel(this);
		}

		// Check whether the axis is perpendicular to a given plane
		public Boolean isPerpendicular(PlaneXYZ plane)
		{
			return direction.isParallel(plane.normal);
		}

        // checks to see if passed in axis is planar (i.e. co-planar) to this axis
        public Boolean isPlanarWith(AxisXYZ that)
        {
            // specials for equal cases
            if (this.direction.Equals(that.direction) || this.origin.Equals(that.origin))
            {
                return true;
            }
            // check if origin and direction pts coincide, i.e. specials for straddled cases
            PointXYZ[] ptOnClosestAxis = new PointXYZ[1];
            // If either origin lies on the other line, the two lines share a point and are
            // coplanar.
            if (this.getShortestDistance(that.origin, ptOnClosestAxis) <= 0.000001)
            {
                return true;
            }
            if (that.getShortestDistance(this.origin, ptOnClosestAxis) <= 0.000001)
            {
                return true;
            }

            // Strategy: if line lengths are 'unit' (i.e. 1.0) it allows us to cross both with "this" and return "n^" above.
            //           set up a temp unit-length axis from the origins
            // 
            AxisXYZ tempAxis = null;
            // create new axis by taking origin to origin.direction for both axes
            PointXYZ thisOriginPtDir = this.origin.add(this.direction.asPoint());
            PointXYZ thatOriginPtDir = that.origin.add(that.direction.asPoint());
            // pick the pair that sits further apart
            if (this.origin.distance(that.origin) > thisOriginPtDir.distance(thatOriginPtDir))
            {
                tempAxis = new AxisXYZ(this.origin, that.origin);
            }
            else
            {
                tempAxis = new AxisXYZ(thisOriginPtDir, thatOriginPtDir);
            }

            VectorXYZ crossDir_0 = tempAxis.direction.crossProduct(that.direction);
            VectorXYZ crossDir_1 = tempAxis.direction.crossProduct(this.direction);

            // The lines are coplanar when the connecting line forms the same plane normal with
            // each direction.
            return crossDir_0.isParallel(crossDir_1);
        }

		// Provide the orientation of and two axes with respect to each other
		// NOTE: two exported implementations:
		//       1: AxisXYZ.GetPairOrientation(AxisXYZ firstAxis, AxisXYZ secondAxis) { ... }
		//       2: AxisXYZ.GetPairOrientation(AxisXYZ firstAxis, AxisXYZ secondAxis, out AxisXYZ perpendicularAxis, out PointXYZ perpendicularAxisStartPnt, out PointXYZ perpendicularAxisEndPnt, out AxisXYZ orientationAxis) { ... }
		//
		public enum AxisPairOrientation
		{ 
			  ParallelNonColinear = 0
			  , ParallelColinear = 1
              , NonParallelIntersect = 2
              , NonParallelNonIntersect = 3
              , Unkown
		}
		
		public static AxisPairOrientation GetPairOrientation(AxisXYZ firstAxis, AxisXYZ secondAxis)
		{
            AxisPairOrientation orientationResult = AxisPairOrientation.Unkown;
			PointXYZ closestPntToSecondAxis = firstAxis.getClosestPoint(secondAxis);
            if (closestPntToSecondAxis == null)
            {   // parallel cases
                // The parallel branch uses isOnAxis, so its tolerance differs from the
                // six-argument overload, which passes true.
                orientationResult = (firstAxis.isCollinear(secondAxis, false))
                    ? AxisPairOrientation.ParallelColinear
                    : AxisPairOrientation.ParallelNonColinear; // NOTE: ignoring 'offset' distance tolerances
            }
            else
            {   // non-parallel cases
                PointXYZ temp = secondAxis.getPointProjection(closestPntToSecondAxis);
                // This is an absolute tolerance of 1e-6 in world units, regardless of model size.
                orientationResult = (closestPntToSecondAxis.distance(temp) < 0.000001)
                    ? AxisPairOrientation.NonParallelIntersect  // NOTE: there are no 'offset' distance tolerances
                    : AxisPairOrientation.NonParallelNonIntersect;
            }
			return orientationResult;
		}
		
		// 
		// Similar to the function that finds the orientation, but also returns 2 points that 
		// can be used to manifest the orientation.
		// NOTE: this function is used to compute bending.
		//
		// firstAxis and secondAxis - axes providing the orientation information.<br>
		// returns:
		// perpendicularAxis - A perpendicular axis between the axes <br>
		// perpendicularAxisStartPnt - A initial point of the perpendicular axis. <br>
		// perpendicularAxisEndPnt - A terminal point of the perpendicular axis. <br>
		// orientationAxis - An axis that shows the direction of the orientation of axes.
		//                   This axis is set to Null, if axes intersect.<br>
		//
		public static AxisPairOrientation GetPairOrientation(AxisXYZ firstAxis, AxisXYZ secondAxis, out AxisXYZ perpendicularAxis, out PointXYZ perpendicularAxisStartPnt, out PointXYZ perpendicularAxisEndPnt, out AxisXYZ orientationAxis)
		{
			AxisXYZ.AxisPairOrientation orientationResult = AxisPairOrientation.Unkown;
            PointXYZ closestPntToSecondAxis = firstAxis.getClosestPoint(secondAxis);

            if (closestPntToSecondAxis == null)
            {   // parallel cases
                if (!firstAxis.isCollinear(secondAxis, true))
                {   // NOTE: uses improved formulation of 'offset' distance tolerances
                    orientationResult = AxisPairOrientation.ParallelNonColinear;      
                    // The orientation axis is built from two equal points, so its direction is the
                    // zero vector. This acts as the "no orientation" value.
                    orientationAxis = new AxisXYZ(new PointXYZ(0, 0, 0), new PointXYZ(0, 0, 0));
                    PointXYZ temp = secondAxis.getPointProjection(firstAxis.origin);  
                    perpendicularAxis = new AxisXYZ(firstAxis.origin, temp);
                    // note that it can be more than a single point
                    perpendicularAxisStartPnt = new PointXYZ(firstAxis.origin);       
                    perpendicularAxisEndPnt = new PointXYZ(temp);
                }
                else
                {   // NOTE: there are no 'offset' distance tolerances
                    orientationResult = AxisPairOrientation.ParallelColinear;         
                    // create a temp. axis that is perpendicular to 
                    // x, y, and z axis to use as an orientation axis
                    VectorXYZ axisX = new VectorXYZ(1, 0, 0);
                    VectorXYZ axisY = new VectorXYZ(0, 1, 0);
                    VectorXYZ axisZ = new VectorXYZ(0, 0, 1);
                    // find which axis the first axis is closest to
                    double valX = Math.Abs(axisX.dotProduct(firstAxis.direction));
                    double valY = Math.Abs(axisY.dotProduct(firstAxis.direction));
                    double valZ = Math.Abs(axisZ.dotProduct(firstAxis.direction));
                    // This picks the world axis least aligned with the first axis, so the cross
                    // product below has the largest possible magnitude. On ties, X is preferred
                    // over Y, and Y over Z.
                    if ((valX <= valY) && (valX <= valZ))
                    {
                        orientationAxis = new AxisXYZ(new PointXYZ(0, 0, 0), axisX);
                    }
                    else if ((valY <= valX) && (valY <= valZ))
                    {
                        orientationAxis = new AxisXYZ(new PointXYZ(0, 0, 0), axisY);
                    }
                    else
                    {
                        orientationAxis = new AxisXYZ(new PointXYZ(0, 0, 0), axisZ);
                    }
                    VectorXYZ temp = firstAxis.direction.crossProduct(orientationAxis.direction);
                    perpendicularAxis = new AxisXYZ(firstAxis.origin, temp);
                    // note that it can be more than a single point
                    perpendicularAxisStartPnt = new PointXYZ(firstAxis.origin); 
                    // Start and end are the same point here, so the perpendicular segment has zero
                    // length.
                    perpendicularAxisEndPnt = new PointXYZ(firstAxis.origin);
                }
            }
            else
            {   // non-parallel cases
                // initialize to zero
                orientationAxis = new AxisXYZ(new PointXYZ(0, 0, 0), new PointXYZ(0, 0, 0)); 
                PointXYZ temp = secondAxis.getPointProjection(closestPntToSecondAxis);
                if (closestPntToSecondAxis.distance(temp) < 0.000001)
                {   // NOTE: uses no 'offset' distance tolerances
                    orientationResult = AxisPairOrientation.NonParallelIntersect; 
                    // compute perpendicular axis
                    VectorXYZ crossResult = firstAxis.direction.crossProduct(secondAxis.direction);
                    // At an intersection, the perpendicular axis runs along the common normal
                    // through the shared point.
                    perpendicularAxis = new AxisXYZ(closestPntToSecondAxis, crossResult); 
                    // note that it can be more than a single point
                    perpendicularAxisStartPnt = new PointXYZ(closestPntToSecondAxis); 
                    perpendicularAxisEndPnt = new PointXYZ(closestPntToSecondAxis);
                }
                else
                {   // NOTE: no 'offset' distance tolerances, but this is a fix for a floating pt. problem.
                    orientationResult = AxisPairOrientation.NonParallelNonIntersect;
                    perpendicularAxis = new AxisXYZ(closestPntToSecondAxis, temp);
                    perpendicularAxisStartPnt = new PointXYZ(closestPntToSecondAxis);
                    perpendicularAxisEndPnt = new PointXYZ(temp);
                }
            }
            return orientationResult;
		}

		// Checks if the AxisXYZ is valid
		public Boolean Valid
		{
			get
			{
				if (origin == null || direction == null)
					return false;

				return true;
			}
		}
		
		// Support for HashTable
	    public override int GetHashCode()
	    {
	        // Equal axes have equal origins and directions, so their hashes also match, consistent
	        // with Equals.
	        return origin.GetHashCode() + direction.GetHashCode();
	    }
		
		/// <summary>
		/// The stream layout is six doubles: origin x, y, z followed by direction x, y, z.
		/// ReadFromStream depends on this exact order.
		/// </summary>
		public void writeToStream(RenvonixMemoryStream dataStream)
		{
			// Write x, y, z
			dataStream.WriteDouble(origin.x);
			dataStream.WriteDouble(origin.y);
			dataStream.WriteDouble(origin.z);
			// Write x1, y1, z1
			dataStream.WriteDouble(direction.x);
			dataStream.WriteDouble(direction.y);
			dataStream.WriteDouble(direction.z);
		}
		
		static public AxisXYZ ReadFromStream(RenvonixMemoryStream dataStream)
		{
			// Origin
			double x = dataStream.ReadDouble();
			double y = dataStream.ReadDouble();
			double z = dataStream.ReadDouble();
			// Direction
			double dx = dataStream.ReadDouble();
			double dy = dataStream.ReadDouble();
			double dz = dataStream.ReadDouble();
			
			PointXYZ origin = new PointXYZ(x, y, z);
			VectorXYZ direction = new VectorXYZ(dx, dy, dz);
			
			return new AxisXYZ(origin, direction);
		}

		// Returns a string representation of the AxisXYZ
		public override String ToString()
		{
			// The null-conditional operators keep ToString usable on an axis whose Valid is false.
			return "AxisXYZ :\n"
				+ "   origin = "+origin?.ToString()+"\n"
				+ "   direction = "+direction?.ToString();
		}
		
		// Standard diagnostic information.
		public void debugDump(String prefix, int valueWidth, int behindDecimal)
		{
			if (prefix == null) prefix = "";
			Console.WriteLine(prefix+ApplicationContext.getShortClassNameAndHash(this));
			prefix += "   ";
			// Unlike ToString, this dereferences origin and direction without null checks.
			Console.WriteLine(prefix+"origin     = "+origin.toString(valueWidth, behindDecimal));
			Console.WriteLine(prefix+"direction  = "+direction.toString(valueWidth, behindDecimal));
		}
	}	
}
