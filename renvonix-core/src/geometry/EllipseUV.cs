/*
 * Models a full ellipse in the UV plane, built from a center with radii and a major-axis angle or
 * from a center and two axis points. It keeps a reversal flag that reverse toggles and that copy
 * and scaleAbout carry into their results. generateMeshData samples the axis-aligned ellipse,
 * rotates each sample by the major-axis angle and hands the flat coordinate array to
 * buildSingleFaceMesh.
 */
using System;

namespace com.renvonix.geometry
{
	public class EllipseUV : EllipticalFigureUV
	{
		/// <summary>
		/// Toggled by reverse and read by isReversed; the constructors leave it false, so copies
		/// set it explicitly.
		/// </summary>
		private bool bIsReversed = false;
	
		public EllipseUV()
		{
		}
		
		
		public EllipseUV(PointUV center, double majorRadius, double minorRadius, AngleUV majorAxisAngle)
		{
			modifyEllipticalFigure(center, majorRadius, minorRadius, majorAxisAngle);
		}
		
		public EllipseUV(PointUV center, PointUV majorAxisPoint, PointUV minorAxisPoint)
		{
			modifyEllipticalFigure(center, majorAxisPoint, minorAxisPoint);
		}

		public override FigureUV copy()
		{
			EllipseUV result = new EllipseUV(Center, MajorRadiusPoint, MinorRadiusPoint);
			result.bIsReversed = bIsReversed;
			return result;
		}
		
		
		/// <summary>
		/// Returns a new ellipse and leaves this one unchanged; all three defining points are
		/// scaled about scaleCenter, so the center and both axis points move together.
		/// </summary>
		public EllipseUV scaleAbout(PointUV scaleCenter, double scaleFactor)
		{
			PointUV center = Center.scaleAbout(scaleCenter, scaleFactor);
			PointUV majorPoint = MajorRadiusPoint.scaleAbout(scaleCenter, scaleFactor);
			PointUV minorPoint = MinorRadiusPoint.scaleAbout(scaleCenter, scaleFactor);
			
			
			EllipseUV result = new EllipseUV(center, majorPoint, minorPoint);
			result.bIsReversed = bIsReversed;

			return result;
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


		
		public override com.objectspace.jgl.Sequence ClosedFigures
		{
			get
			{
				return new com.objectspace.jgl.Array(1, this);
			}
		}
		public override com.objectspace.jgl.Sequence ReferencePoints
		{
			get
			{
				return new com.objectspace.jgl.Array(1, Center);
			}
		}
		/// <summary>
		/// A full ellipse has no natural start, so the major radius point serves as one.
		/// </summary>
		public override PointUV Start
		{
			get
			{
				return MajorRadiusPoint;
			}
		}
		
		public override double Area
		{
			get
			{
				// Uses pi times the two radii; radii 3 and 2 give 6 pi, about 18.85.
				return MajorRadius * MinorRadius * System.Math.PI;
			}
		}

		
		
		public override ExtentUV ExtentsFromAnalyticalData
		{
			get
			{
				return new ExtentUV(getBoundingPoints());
			}
		}
		
		
		public override double getLength()
		{
			return getLength(0, 2 * System.Math.PI);
		}
		
		public override void generateMeshData()
		{
			double theta = 0;
			
			// The point count is one more than the segment count, so the last sample lands at 2 pi
			// and repeats the first. With 4 segments, theta takes 0, pi/2, pi, 3pi/2 and 2pi,
			// giving 15 floats.
			double deltaTheta = (2 * System.Math.PI) / getSegmentCount();
			
			double x, y, h, t1;
		
			PointUV center = Center;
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
				
				meshPoints[vertexIndex++] = (float) (center.u + System.Math.Cos(theta) * rMajor);
				// The first pass writes the unrotated point, with the major radius along u and the
				// minor radius along v.
				meshPoints[vertexIndex++] = (float) (center.v + System.Math.Sin(theta) * rMinor);
				
				meshPoints[vertexIndex++] = (float) 0.0;
				
				// The offsets are read back from the float array, so they carry float rounding.
				x = meshPoints[vertexIndex - 3] - center.u;
				y = meshPoints[vertexIndex - 2] - center.v;
				
				h = System.Math.Sqrt(x * x + y * y);
				
				// Recovers the polar angle of the offset. Atan only covers -pi/2 to pi/2, so x<0
				// adds pi; for x=-1, y=1, atan gives -pi/4 and the result is 3pi/4. The x=0 cases
				// use fixed quarter and three-quarter turns, and any whole turn added later leaves
				// cos and sin unchanged.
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
				

				meshPoints[vertexIndex - 3] = (float) (center.u + System.Math.Cos(t1 + phi) * h);
				// Adding phi rotates the sample about the center by the major-axis angle while
				// keeping its distance h; z stays 0.
				meshPoints[vertexIndex - 2] = (float) (center.v + System.Math.Sin(t1 + phi) * h);
				
				theta += deltaTheta;
				
				++i;
			}
			
			buildSingleFaceMesh(meshPoints);
		}

		
		
		/// <summary> return this figure as a 'figureXyz' based on a given plane</summary>
		public override FigureXYZ mapToFigureXYZ(PlaneXYZ figurePlane)
		{
			PointXYZ centerXyz = figurePlane.mapUVtoXYZ(Center);
			PointXYZ majorRadiusXyz = figurePlane.mapUVtoXYZ(getMajorRadiusHolder().getPoint());
			PointXYZ minorRadiusXyz = figurePlane.mapUVtoXYZ(getMinorRadiusHolder().getPoint());
			return new EllipseXYZ(centerXyz, majorRadiusXyz, minorRadiusXyz);
		}
		
		
		public override void  modifyFigure(PointUV referencePoint)
		{
			// Moves the ellipse so its center lands on referencePoint, keeping both axis offsets.
			// Center (1,1) with major point (4,1) and reference (0,0) puts the major point at
			// (3,0).
			VectorUV major = new VectorUV(Center, MajorRadiusPoint);
			VectorUV minor = new VectorUV(Center, MinorRadiusPoint);
			
			modifyEllipticalFigure(referencePoint, referencePoint.offset(major), referencePoint.offset(minor));
		}

		public override void reverse()
		{
			// Only the flag changes; the geometry and the mesh inputs stay the same.
			bIsReversed = !bIsReversed;
		}

		public override bool isReversed()
		{
			return bIsReversed;
		}
		
		public override void  debugDump(System.String prefix)
		{
			// A null prefix is treated as empty, and the nested debug lines are indented by three
			// more spaces.
			if (prefix == null)
			{
				prefix = "";
			}

			
			System.Console.WriteLine(prefix + com.renvonix.utils.ApplicationContext.getShortClassNameAndHash(this));
			prefix = prefix + "   ";
			debug(prefix);
		}
	}
}
