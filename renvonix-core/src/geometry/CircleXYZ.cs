/*
 * Represents a circle lying in a 3D plane, kept as a base plane and a radius, with its center set
 * separately. Its outline mesh is traced in the plane's UV coordinates starting from angle zero
 * and mapped back to XYZ point by point. get2DFigure returns the matching CircleUV in that plane.
 */
namespace com.renvonix.geometry
{
	using Array = com.objectspace.jgl.Array;
	using Sequence = com.objectspace.jgl.Sequence;
	
	public class CircleXYZ:CircularFigureXYZ
	{
		public override Sequence ClosedFigures
		{
			get
			{
				return (Sequence) new Array(1, this);
			}
			
		}
		
		public CircleXYZ(PlaneXYZ basePlane, double radius) : base(basePlane, radius)
		{
		}
		
		/// <summary>
		/// The center is assigned after construction so that the copy has this circle's center.
		/// </summary>
		public override FigureXYZ copy()
		{
			CircleXYZ retVal = new CircleXYZ(getBasePlane(), Radius);
			retVal.Center = Center;
			return retVal;
		}
		
		public override void  generateMeshData()
		{
			// The segment count plus one points make the last point repeat the first, which closes
			// the ring.
			int nSegmentPoints = getSegmentCount() + 1;
			float[] segmentPoints = new float[nSegmentPoints * 3];
			PlaneXYZ basePlane = getBasePlane();
			PointUV pt = basePlane.mapXYZtoUV(Center);
			double radius = Radius;
			
			AngleUV startAngle = AngleUV.ZERO;
			AngleUV angleDelta = AngleUV.TWO_PI.divideBy(getSegmentCount()); // in radian;
			
			int nPoints = 0;
			int arrayIndex = 0;
			while (nPoints < nSegmentPoints)
			{
				PointUV pointUV = new PointUV(pt.u + (startAngle.Cosine * radius), pt.v + (startAngle.Sine * radius));
				PointXYZ pointXYZ = basePlane.mapUVtoXYZ(pointUV);
				
				segmentPoints[arrayIndex++] = (float) pointXYZ.x;
				segmentPoints[arrayIndex++] = (float) pointXYZ.y;
				segmentPoints[arrayIndex++] = (float) pointXYZ.z;
				
				startAngle = startAngle.add(angleDelta);
				nPoints++;
			}
			
			buildSingleFaceMesh(segmentPoints);
		}
		
		/// <summary>
		/// Start and end are the same point because the circle is closed. The start lies one radius
		/// from the center along the base plane's U vector.
		/// </summary>
		public override PointXYZ getEnd()
		{
			return getStart();
		}
		
		public override PointXYZ getStart()
		{
			PointXYZ center = Center;
			PlaneXYZ basePlane = getBasePlane();
			double radius = Radius;
			VectorXYZ yCompVector = basePlane.Uvector.normalize().scale(radius);
			return center.add(yCompVector.asPoint());
		}
		
		public override double Length
		{
			get
			{
				return Radius * 2.0 * System.Math.PI;
			}
			
		}
		
		public override bool IsRightHanded
		{
			get
			{
				return true;
			}
		}
		
		public override void  get2DFigure(out CircularFigureUV circularFigureUV, out PlaneXYZ figurePlane)
		{
			figurePlane = getBasePlane();
			circularFigureUV = new CircleUV(figurePlane.mapXYZtoUV(Center), Radius);
		}
	}
}
