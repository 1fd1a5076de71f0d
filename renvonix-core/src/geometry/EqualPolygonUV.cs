using com.renvonix.utils;
using com.objectspace.jgl;

using System;
using Array = com.objectspace.jgl.Array;

namespace com.renvonix.geometry
{
	/// <summary> Constructs a regular polygon in the UV space.  A regular polygon is 
	/// referred to here as a figure which all points are the same distance 
	/// from a center point, and all points in sequence form straight 
	/// segments with equal lengths.
    /// </summary>
	public sealed class EqualPolygonUV : CircularFigureUV
	{
		private void  InitBlock()
		{
			startHolder = new OwnedPointHolderUV(this);
		}
		/// <value> the center point of this figure as computed as the midpoint
		/// between extents min and max points. 
		/// </value>
		public override PointUV Centroid
		{
			get
			{
				return Center;
			}
			
		}
		/// <value> the closed figures of this open child figure. If the child figure
		/// is closed, the returned list will be itself as the only element in the
		/// list. If the child figure is not closed, the list return will contain
		/// the closed figures in it's parent (all the parents closed figures). 
		/// </value>
		public override Sequence ClosedFigures
		{
			get
			{
				return new Array(1, this);
			}
			
		}
		/// <value> the extents in this figure as computed by combining the
		/// extents in each member figure.
		/// </value>
		public override ExtentUV Extents
		{
			get
			{
				PointUV center = Center;
				double radius = Radius;
				return new ExtentUV(center.u - radius, center.v - radius, center.u + radius, center.v + radius);
			}
			
		}
		/// <value> an ordered list of reference points in this figure
		/// from the original reference points in each member figure.
		/// </value>
		public override Sequence ReferencePoints
		{
			get
			{
				Array points = new Array();
				points.add(Center);
				float[] vertexData = VertexData.get();
				// The vertex data is packed as u,v,z triples, so only the first two values of each
				// triple are read. Index 0 of the result is the centre, and the perimeter vertices
				// start at index 1.
				for (int vertexIndex = 0; vertexIndex < vertexData.Length; vertexIndex += Constants.THREE)
				{
					points.add(new PointUV(vertexData[vertexIndex], vertexData[vertexIndex + Constants.ONE]));
				}
				return points;
			}
			
		}
		public override PointUV Start
		{
			get
			{
				return startHolder.getPoint();
			}
			
		}
		public override double Area
		{
			get
			{
				double circumference = getLength();
				// The apothem is the radius times the cosine of half the central angle, and the
				// area is half the apothem times the perimeter. For a hexagon of radius 1: apothem
				// ≈ 0.866, perimeter 6, area ≈ 2.598.
				double apothem = AngleUV.TWO_PI.divideBy(getSegmentCount() * Constants.TWO).Cosine * Radius;
				return Constants.HALF * apothem * circumference;
			}
			
		}
		
		/// <summary> Builds a composite figure made of the line segments that
		/// form the perimeter of the polygon.
		/// </summary>
		/// <returns> CompositeFigureUV the polygon as connected lines
		/// </returns>
		public CompositeFigureUV asCompositeFigureUV()
		{
			CompositeFigureUV composite = new CompositeFigureUV();
			Sequence points = ReferencePoints;
			// This starts at index 1 to skip the centre, and a final segment closes the loop back
			// to the first vertex. If the vertex data repeats its start point at the end, that
			// joining segment has zero length.
			for (int pointIndex = 1; pointIndex < points.size() - 1; pointIndex++)
			{
				composite.addFigure(new LineUV((PointUV) points.at(pointIndex), (PointUV) points.at(pointIndex + 1)));
			}
			composite.addFigure(new LineUV((PointUV) points.at(points.size() - 1), (PointUV) points.at(1)));
			return composite;
		}
		
		private int sides = 6;
		
		/// <summary>Default Constructor will create a hexagon with center point at
		/// the origin and a 1 unit Radius, rotated at the default angle.
		/// </summary>
		public EqualPolygonUV():base()
		{
			InitBlock();
		}
		
		/// <summary> Constructs a regular polygon using the specified center point and
		/// start point to define the radius and initial angle of the polygon.
		/// </summary>
		/// <param name="center">The center point of the polygon
		/// </param>
		/// <param name="start">The start point on the perimeter of the polygon used to
		/// define the polygon's radius and initial angle.
		/// </param>
		/// <param name="sides">The number of sides or vertices on the perimeter of the
		/// polygon.  Must be greater than 3.
		/// </param>
		public EqualPolygonUV(PointUV center, PointUV start, int sides):base()
		{
			InitBlock();
			modifyPolygon(center, start, sides, false);
		}
		
		/// <summary> Constructs a regular polygon using the specified center point and
		/// start point to define the radius and initial angle of the polygon.
		/// </summary>
		/// <param name="center">The center point of the polygon
		/// </param>
		/// <param name="start">The start point of the perimeter of the polygon used to
		/// define the polygon's radius and initial angle.  If the polygon is inscribed
		/// then this point will be the middle of edge at this point.
		/// </param>
		/// <param name="sides">The number of sides or vertices on the perimeter of the
		/// polygon.  Must be greater than 3.
		/// </param>
		/// <param name="inscribed">Create an inscribed polygon.
		/// </param>
		public EqualPolygonUV(PointUV center, PointUV start, int sides, bool inscribed):base()
		{
			InitBlock();
			modifyPolygon(center, start, sides, inscribed);
		}

		/// <summary> copy - Creates a copy of this figure</summary>
		/// <returns> FigurePointHolderUV a copy of this figure
		/// </returns>
		public override FigureUV copy()
		{
			// The copy is not inscribed; it reuses the already adjusted start point so the shape
			// stays the same.
			return new EqualPolygonUV(Center, Start, sides);
		}
		
		public override Object Clone()
		{
			return copy();
		}
		
		public override void  applyTransform(TransformUV transform)
		{
			modifyPolygon(transform.transform(Center), transform.transform(Start), sides, false);
		}
		
    	public override void debugDump(System.String prefix) {
    		if (prefix == null)
    			prefix = "";
    		System.Console.WriteLine(prefix + "EqualPolygonUV.debugDump(" + ApplicationContext.getShortClassNameAndHash(this) + ")");
    		prefix += "   ";
    		System.Console.WriteLine(prefix + "sides = " + sides);
    		System.Console.WriteLine(prefix + "getCenterHolder() = " + ApplicationContext.getShortClassNameAndHash(getCenterHolder()) + ", getCenterHolder().getPoint() = " + getCenterHolder().getPoint()?.ToString());
    		System.Console.WriteLine(prefix + "getRadiusHolder() = " + ApplicationContext.getShortClassNameAndHash(getRadiusHolder()) + ", getRadiusHolder().getValue() = " + getRadiusHolder().getValue());
    	}
    	
		/// <summary> Returns an offset figure. If the figure is closed, the offset
		/// figure is also closed. The offset figure is a polyline.
        /// </summary>
		/// <param name="distance">double the distance between the offset figure and
		/// this figure
        /// </param>
		/// <param name="isOutside">boolean <code>true</code> if the offset figure
		/// should be computed outside this figure; otherwise, if 
		/// <code>false</code> the distance should be computed inside the
		/// figure.
        /// </param>
		public override FigureUV getOffsetFigure(double distance, bool isOutside)
		{
			PointUV center = Center;
			PointUV start = Start;
			if (!isOutside)
				distance = - distance;
			// The offset is divided by the cosine of half the central angle and applied along the
			// centre-to-vertex direction, so the edges move by the given distance. A negative inner
			// distance larger than the apothem flips the start point across the centre.
			distance = distance / AngleUV.TWO_PI.divideBy(sides * Constants.TWO).Cosine + center.distance(start);
			
			AngleUV angle = center.findAngle(start);
			double deltaU = distance * angle.Cosine;
			double deltaV = distance * angle.Sine;
			
			return new EqualPolygonUV(center, new PointUV(center.u + deltaU, center.v + deltaV), sides);
		}
		
		/// <summary> Modifies the polygon.</summary>
		/// <param name="center">The center point of the polygon
		/// </param>
		/// <param name="start">The start point on the perimeter of the polygon used to
		/// define the polygon's radius and initial angle.
		/// </param>
		/// <param name="sides">The number of sides or vertices on the perimeter of the
		/// polygon.  Must be greater than 2.
		/// </param>
		/// <param name="inscribed">Create an inscribed polygon.
		/// </param>
		public void  modifyPolygon(PointUV center, PointUV start, int sides, bool inscribed)
		{
			// The side count is stored before the circular figure is modified, so any data derived
			// from the new start point sees the new count.
			this.sides = sides;
			
			// Check if a polygon is being created that circumscribes the circle.
		if (inscribed)
			{
				double radius = start.distance(center);
				AngleUV radiusAngle = center.findAngle(start);
				
				AngleUV angle = AngleUV.TWO_PI.divideBy(sides).divideBy(2.0);
				// When inscribed, the start point is taken as the midpoint of an edge. The vertex
				// lies half a sector further round, at radius divided by cos(half angle). For a
				// hexagon with radius 1: 1/cos(30°) ≈ 1.155.
				double hypotenuse = radius / angle.Cosine;
				start = center.getRadialPoint(angle.add(radiusAngle), hypotenuse);
			}
			
			startHolder.setPoint(start);
			modifyCircularFigure(center, start);
		}
		
		/// <summary> Computes the length of the polygon
		/// </summary>
		/// <returns> double the length of the polygon
		/// </returns>
		public override double getLength()
		{
			PointUV start = Start;
			PointUV center = Center;
			double radius = Radius;
			
			// Compute the length of a single segment of the polygon to find the total length of the polygon.
			
			AngleUV radiusAngle = center.findAngle(start);
			AngleUV segmentAngle = AngleUV.TWO_PI.divideBy(getSegmentCount());
			AngleUV segmentEndAngle = radiusAngle.add(segmentAngle);
			
			PointUV segmentEnd = new PointUV(center.u + (segmentEndAngle.Cosine * radius), center.v + (segmentEndAngle.Sine * radius));
			
			// All edges are equal, so the perimeter is one chord times the side count. For a
			// hexagon of radius 1 that is 1 × 6 = 6.
			return segmentEnd.distance(start) * sides;
		}
		
		/// <summary> Computes and returns the number of sides (or segments) in the polygon.
        /// This value is greater than three.
        /// </summary>
		/// <returns> int the number of sides in the polygon
        /// </returns>
		public override int getSegmentCount()
		{
			return sides;
		}
		
		/// <summary> Generates the wire frame mesh data (vertices, normals,
		/// and edge visibilities) for this figure and stores it in this
		/// figure
        /// </summary>
		public override void  generateMeshData()
		{
			// Get vars
			PointUV center = Center;
			PointUV start = Start;
			double radius = Radius;
			
			// Get angles
			AngleUV currentAngle = center.findAngle(start);
			AngleUV deltaAngle = AngleUV.TWO_PI.divideBy(getSegmentCount());
			
			// This holds one more vertex than the number of sides, and the last one repeats the
			// first, which closes the outline.
			float[] vertices = new float[(getSegmentCount() + 1) * 3];
			int numVertices = getSegmentCount() + 1;
			// Given below is the end point (which is the start point)
			
			int i = 0, j = 0;
			for (; i < numVertices; i++)
			{
				vertices[j++] = (float) (center.u + (float) currentAngle.Cosine * radius);
				vertices[j++] = (float) (center.v + (float) currentAngle.Sine * radius);
				vertices[j++] = (float) 0;
				currentAngle = currentAngle.add(deltaAngle);
			}
			
			buildSingleFaceMesh(vertices);
		}
		
		/// <summary> Generates the solid mesh data (vertex coordinates, normals,
		/// and edge visibilities) and stores it in this figure
        /// </summary>
		protected internal override void  generateSolidMeshData()
		{
			// We need circumferencial points + center
			PointUV center = Center;
			PointUV start = Start;
			double radius = Radius;
			double startAngle = System.Math.Atan2(start.v - center.v, start.u - center.u);
			double deltaAngle = (2.0 * System.Math.PI) / getSegmentCount();
			// The vertex count is the centre, plus every perimeter vertex, plus a repeat of the
			// first so the last triangle can close the fan.
			int numVertices = getSegmentCount() + 2;
			
			float[] vertices = new float[numVertices * 3];
			int i = 0;
			vertices[i++] = (float) center.u;
			vertices[i++] = (float) center.v;
			vertices[i++] = 0;
			
			for (int j = 1; j < numVertices; j++)
			{
				vertices[i++] = (float) (center.u + (float) System.Math.Cos(startAngle) * radius);
				vertices[i++] = (float) (center.v + (float) System.Math.Sin(startAngle) * radius);
				vertices[i++] = 0;
				startAngle += deltaAngle;
			}
			
			int[] edgeVisibility;
			
			// Triangulate the shape
			edgeVisibility = new int[((numVertices - 1) * 7) + 1];
			int e = 0;
			for (int j = 1; j < numVertices - 1; j++)
			{
				edgeVisibility[e++] = 3;
				edgeVisibility[e++] = 0;
				edgeVisibility[e++] = 0;
				edgeVisibility[e++] = j;
				edgeVisibility[e++] = j;
				edgeVisibility[e++] = j + 1;
				edgeVisibility[e++] = j + 1;
			}
			edgeVisibility[(numVertices - 1) * 7] = 0;
			
			float[] vertexNormals = new float[vertices.Length];
			for (int j = 0; j < vertices.Length; j++)
			{
                // Every normal is (0,0,1), since only each z slot is set to 1.
                vertexNormals[j] = (j + 1) % 3 == 0 ? 1: 0;
			}
			
			setSolidMeshData(vertices, vertexNormals, edgeVisibility);
		}
		
		/// <summary> Checks if the specified point is on the polygon's area</summary>
		protected internal override bool isPointInFigure(PointUV point, bool isClosed, ExtentUV extents)
		{
			if (!isClosed)
				return false;
			
			// If point is not close to area of the figure, return false immediately.
			double radius = Radius;
			VectorUV center2Point = new VectorUV(point, Center);
			// Comparing squared lengths avoids a square root. This tests against the circumscribed
			// circle, so a point just outside an edge but inside that circle still counts as
			// inside.
			if (center2Point.LengthSquared > radius * radius)

				return false;

			return true;
		}

		public override FigureXYZ mapToFigureXYZ(PlaneXYZ figurePlane) {
			return null;
		}
		
		private OwnedPointHolderUV startHolder;
	}
}
