/*
 * Presents a bare plane as a figure: its centroid, start and end are all the base plane's origin.
 * Setting Normal builds a new plane around that same origin, and every plane change goes through
 * the holder, which asks the owner to reset its cached data.
 */
using com.renvonix.geometry;

namespace com.renvonix.geometry
{
	/// <summary> This class represents a 3-space figure that is a plane served in a 3-space geometry.
	/// 
	/// </summary>
	public class PlaneFigureXYZ:PlanarFigureXYZ
	{
		override public PointXYZ Centroid
		{
			get
			{
				return getBasePlane().origin;
			}
			
		}
		override public VectorXYZ Normal
		{
			
			get
			{
				return basePlaneHolder.getPlane().normal;
			}
			
			set
			{
				// Only the normal changes; the origin is carried over from the current plane.
				setBasePlane(new PlaneXYZ(getBasePlane().origin, value));
			}
			
		}
		public PlaneFigureXYZ(PlaneXYZ plane):base(plane)
		{
		}
		
		public override PointXYZ getEnd()
		{
			return Centroid;
		}
		
		public override PointXYZ getStart()
		{
			return Centroid;
		}
		
		public override void  setBasePlane(PlaneXYZ basePlane)
		{
			basePlaneHolder.setPlane(basePlane);
		}
		
		public override void  generateMeshData()
		{
			// The mesh has no vertices or normals and holds one face entry of zero.
			float[] vertexData = new float[0];
			float[] normalData = new float[0];
			int[] faceData = new int[1];
			
			setMeshData(vertexData, normalData, faceData);
		}
	}
}
