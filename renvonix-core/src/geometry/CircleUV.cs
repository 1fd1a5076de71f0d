/*
 * Represents a circle in the UV plane, set through the shared circular base from a center and
 * either a point on the circle or a radius. Besides the geometry queries, it builds two meshes: an
 * outline ring and a filled triangle fan. The reversal flag records direction only. Copies and
 * scaled circles carry it over, but the mesh code does not read it.
 */
using System;
using ApplicationContext = com.renvonix.utils.ApplicationContext;
using Array = com.objectspace.jgl.Array;
using Sequence = com.objectspace.jgl.Sequence;

namespace com.renvonix.geometry
{
	
    public sealed class CircleUV : CircularFigureUV
    {
		/// <summary>
		/// Only the constructor and the modifyCircle overload that take a start point update this
		/// field. The radius forms leave the previous value, which is null for a new circle.
		/// </summary>
		private PointUV startReferencePt;
		private bool bIsReversed  = false;
		
		public CircleUV()
		{
		}
		
		public CircleUV(PointUV center, PointUV start)
		{
			modifyCircle(center, start);
		}
		
		public CircleUV(PointUV center, double radius)
		{
			modifyCircle(center, radius);
		}
		
		/// <summary>
		/// The copy is rebuilt from the center and the current radius point, so its
		/// StartReferencePt becomes that radius point.
		/// </summary>
		public override FigureUV copy()
		{
			CircleUV temp = new CircleUV(this.Center, Start);
			temp.bIsReversed = bIsReversed; // VB-32197
			return temp;
		}

        public  CircleUV scaleAbout(PointUV scaleCenter, double scaleFactor)
        {
            var newCenterPt = this.Center.scaleAbout(scaleCenter, scaleFactor);
            var newStartPt = this.Start.scaleAbout(scaleCenter, scaleFactor);
            var newCircle = new CircleUV(newCenterPt, newStartPt);
            newCircle.bIsReversed = this.bIsReversed;
            return newCircle;
        }

        public override System.Object Clone()
		{
			return copy();
		}
		
		public override PointUV Centroid
		{
			get
			{
				return Center;
			}
			
		}
		
		public override Sequence ClosedFigures
		{
			get
			{
				return (Sequence) new Array(1, this);
			}
			
		}
		
		/// <summary>
		/// Returns the axis-aligned box around the circle. For example, center (2, 3) with radius 1
		/// gives (1, 2) to (3, 4).
		/// </summary>
		public override ExtentUV Extents
		{
			get
			{
				PointUV center = Center;
				double radius = Radius;
				double maxU = center.u + radius;
				double maxV = center.v + radius;
				double minU = center.u - radius;
				double minV = center.v - radius;
				return new ExtentUV(minU, minV, maxU, maxV);
			}
			
		}
		
		public override ExtentUV ExtentsFromAnalyticalData
		{
			get
			{
				return Extents;
			}
			
		}
		
		public override Sequence ReferencePoints
		{
			get
			{
				return (Sequence) new Array(1, Center);
			}
			
		}
		
		public override PointUV Start
		{
			get
			{
				return RadiusPoint;
			}
			
		}
		
		public PointUV StartReferencePt
		{
			get
			{
				return startReferencePt;
			}
		}

		public override double Area
		{
			get
			{
				double radius = Radius;
				return (Math.PI * radius * radius);
			}
			
		}
		
        public override void debugDump(String prefix)
		{
			if (prefix == null)
			{
				prefix = "";
			}
			
			Console.WriteLine(prefix + "CircleUV.debugDump(" + ApplicationContext.getShortClassNameAndHash(this) + ")");
			prefix = prefix + "   ";
			
			Console.WriteLine(prefix + "getCenterHolder() = " + ApplicationContext.getShortClassNameAndHash(getCenterHolder()) +
							  ", getCenterHolder().getPoint() = " + getCenterHolder().getPoint()?.ToString());
			
			Console.WriteLine(prefix + "getRadiusHolder() = " + ApplicationContext.getShortClassNameAndHash(getRadiusHolder()) +
							  ", getRadiusHolder().getValue() = " + getRadiusHolder().getValue());
		}
		
		/// <summary>
		/// The radius grows by the distance for an outside offset and shrinks by it for an inside
		/// one, keeping the start direction. Example: radius 5 with distance 2 inside gives a
		/// radius point 3 from the center. A distance larger than the radius puts that point on the
		/// opposite side of the center.
		/// </summary>
		public override FigureUV getOffsetFigure(double distance, bool isOutside)
		{
			PointUV center = Center;
			PointUV start = Start;
			if (isOutside == false)
			{
				distance *= - 1;
			}
			distance = distance + center.distance(start);
			
			AngleUV slope = center.findAngle(start);
			
			double deltaU = distance * slope.Cosine;
			double deltaV = distance * slope.Sine;
			
			CircleUV retVal = new CircleUV(center, new PointUV(center.u + deltaU, center.v + deltaV));
			
			return retVal;
		}
		
		public override FigureXYZ mapToFigureXYZ(PlaneXYZ figurePlane)
		{
			PointXYZ center = figurePlane.mapUVtoXYZ(Center);
			return new CircleXYZ(new PlaneXYZ(center, figurePlane.normal), Radius);
		}
		
		public  void  modifyCircle(PointUV center, PointUV start)
		{
			this.startReferencePt = start;
			modifyCircularFigure(center, start);
		}
		
		public  void  modifyCircle(PointUV center, double radius)
		{
			modifyCircularFigure(center, radius);
		}
		
		/// <summary>
		/// Moves the center to the reference point and keeps the radius.
		/// </summary>
		public override void  modifyFigure(PointUV referencePoint)
		{
			modifyCircle(referencePoint, Radius);
		}
		
		public override double getLength()
		{
			return 2 * Math.PI * Radius;
		}
		
		/// <summary>
		/// Atan of the slope returns an angle between -π/2 and π/2. A start point left of the
		/// center therefore begins the ring at the opposite point, and a start straight above or
		/// below gives an infinite quotient and ±π/2. In every case the ring covers the full
		/// circle, and one extra point repeats the first so the outline closes.
		/// </summary>
		public override void generateMeshData()
		{
			PointUV center = Center;
			PointUV start = Start;
			double radius = Radius;
			
			double startAngle = Math.Atan((start.v - center.v) / (start.u - center.u));
			double angleDelta = 2.0 * Math.PI / (double) getSegmentCount();// in radian;
			
			int nSegmentPoints = getSegmentCount() + 1;
			float[] segmentPoints = new float[nSegmentPoints * 3];
			int nPoints = 0;
			int arrayIndex = 0;
			while (nPoints < nSegmentPoints)
			{
				segmentPoints[arrayIndex++] = (float) (center.u + ((float) Math.Cos(startAngle) * radius)); // x
				segmentPoints[arrayIndex++] = (float) (center.v + ((float) Math.Sin(startAngle) * radius)); // y
				segmentPoints[arrayIndex++] = 0; // z
				startAngle += angleDelta;
				nPoints++;
			}
			
			buildSingleFaceMesh(segmentPoints);
		}
		
		/// <summary>
		/// Point 0 is the center, followed by the segment count plus one rim points, with the last
		/// repeating the first. Each triangle record is the count 3 followed by indices 0, i and
		/// i+1, each written twice, and a single 0 ends the array. Example: 4 segments give 6
		/// points, triangles (0,1,2) to (0,4,5) and 29 entries. Every normal is (0, 0, 1).
		/// </summary>
		protected internal override void  generateSolidMeshData()
		{
			PointUV center = Center;
			PointUV start = Start;
			double radius = Radius;
			
			double startAngle = Math.Atan((start.v - center.v) / (start.u - center.u));
			double angleDelta = 2.0 * Math.PI / (double) getSegmentCount();// in radian;
			int nSegmentPoints = getSegmentCount() + 2;
			float[] segmentPoints = new float[nSegmentPoints * 3];
			int arrayIndex = 0;
			segmentPoints[arrayIndex++] = (float)center.u;
			segmentPoints[arrayIndex++] = (float)center.v;
			segmentPoints[arrayIndex++] = 0;
			for (int i = 1; i < nSegmentPoints; i++)
			{
				 segmentPoints[arrayIndex++] = (float) (center.u + ((float) Math.Cos(startAngle) * radius)); // x
				 segmentPoints[arrayIndex++] = (float) (center.v + ((float) Math.Sin(startAngle) * radius)); // y
				 segmentPoints[arrayIndex++] = 0; // z
				startAngle += angleDelta;
			}
			
			int[] connectivity = new int[(nSegmentPoints - 1) * 7 + 1];
			int index = 0;
			for (int i = 1; i < (nSegmentPoints - 1); i++)
			{
				connectivity[index++] = 3;
				connectivity[index++] = 0;
				connectivity[index++] = 0;
				connectivity[index++] = i;
				connectivity[index++] = i;
				connectivity[index++] = (i + 1);
				connectivity[index++] = (i + 1);
			}
			
			connectivity[(nSegmentPoints - 1)*7] = 0;
			
			float[] normals = new float[segmentPoints.Length];
			for (int i = 0; i < segmentPoints.Length; i++)
			{
				normals[i] = ((i+1) % 3 == 0)?1:0;
			}
			
			setSolidMeshData(segmentPoints, normals, connectivity);
        }
		
		/// <summary>
		/// Open figures never contain a point. For closed ones the squared-distance test counts
		/// points on the circle as inside.
		/// </summary>
		protected internal override bool isPointInFigure(PointUV point, bool isClosed, ExtentUV extents)
		{
			if (!isClosed)
			{
				return false;
			}
			
			double radius = Radius;
			VectorUV distVec = new VectorUV(point, Center);
			if (distVec.LengthSquared <= (radius * radius))
			{
				return true;
			}
			
			return false;
		}
		
		public override bool isReversed()
		{
			return bIsReversed;
		}
		
		public override void  reverse()
		{
			bIsReversed = !bIsReversed;
		}
		
		
    }
}
