using System;



namespace com.renvonix.geometry
{
	/// <summary>
	/// Ellipse in 3D, defined in its base plane. Meshes are computed in that plane's uv space and
	/// then mapped to xyz.
	/// </summary>
	public class EllipseXYZ : EllipticalFigureXYZ
	{
		public EllipseXYZ(PointXYZ centerPt, PointXYZ majorAxisPt, PointXYZ minorAxisPt):base(centerPt,majorAxisPt, minorAxisPt)
		{
		}
		
		public EllipseXYZ(PlaneXYZ basePlane, PointXYZ center, double majorRadius, double minorRadis):base(basePlane,center,majorRadius,minorRadis)
		{
		}

		public override FigureXYZ copy()
		{
			EllipseXYZ result = new EllipseXYZ(Center,MajorRadiusPoint,MinorRadiusPoint);
			// The constructor from three points does not carry the base plane across, so it is set
			// here; without it, a copy could map to a different plane.
			result.setBasePlane(getBasePlane());
			
			return result;
		}
		
		// EllipticalFigureXyz overrides (FigureXyz overrides)
		
		public override com.objectspace.jgl.Sequence ClosedFigures
		{
			get
			{
				return new com.objectspace.jgl.Array(1, this);
			}
		}
		
		public override void generateMeshData()
		{
			double theta = 0;
			
			double deltaTheta = (2 * System.Math.PI) / getSegmentCount();
			
			double x, y, h, t1;
		
			PlaneXYZ basePlane = getBasePlane();
			
			// The center is taken into plane uv so the same planar generator used by EllipseUV
			// applies.
			PointUV centerUV = basePlane.mapXYZtoUV(Center);
			
			double rMajor = MajorRadius;
			double rMinor = MinorRadius;
			double phi = MajorAxisAngle.Radians;
			
			// number of output points
			
			int numPoints = getSegmentCount() + 1;
			
			float[] meshPoints = new float[numPoints * 3]; // 3 values per point
			
			int i = 0;
			
			int vertexIndex = 0;
			
			while (i < numPoints)
			{
				// Here we implement an ellipse generator that is very similar to that in
				// EllipticalArcUV.generateMeshData (see that code for meaningful comments).
				
				// Initial point, perfectly symmetrical. Rotated to reflect major axis angle. 
				
				double tempX = centerUV.u + System.Math.Cos(theta) * rMajor;
				double tempY = centerUV.v + System.Math.Sin(theta) * rMinor;

				// Same polar-angle reconstruction as in EllipseUV, done in doubles, without
				// passing through the float array.
				x = tempX - centerUV.u;
				y = tempY - centerUV.v;
				
				h = System.Math.Sqrt(x * x + y * y);
				
				if (x != 0.0)
				{
					t1 = System.Math.Atan(y / x);
				}
				else if (y >= 0)
				{
					t1 = 1.570796327;
				}
				else
				{
					t1 = 4.71238898;
				}
				
				if (x < 0)
				{
					t1 = t1 + System.Math.PI;
				}
				else if (y < 0.0)
				{
					t1 = t1 + (2 * System.Math.PI);
				}
				

				// Rotate proportionately around center as in the usual Mesh Equation. 
				
				tempX = centerUV.u + System.Math.Cos(t1 + phi) * h;
				tempY = centerUV.v + System.Math.Sin(t1 + phi) * h;
				
				PointUV tempUV = new PointUV(tempX, tempY);
				// Each point is mapped back to xyz only after the rotation in uv.
				PointXYZ pointXyz = basePlane.mapUVtoXYZ(tempUV);

				
				
				meshPoints[vertexIndex++] = (float) pointXyz.x;
				meshPoints[vertexIndex++] = (float) pointXyz.y;
				meshPoints[vertexIndex++] = (float) pointXyz.z;
				
				theta = theta + deltaTheta;
				
				++i;
			}
			
			buildSingleFaceMesh(meshPoints);
		}
	}
}
