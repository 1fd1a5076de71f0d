namespace com.renvonix.geometry
{
	using System;
	using System.Collections;
	
	public class SplineXYZ:PolyPointXYZ
	{
		override public PointXYZ Centroid
		{
			get
			{
				// This is the plain average of the control points, not the centre of the curve.
				// With no points, the divisions give NaN.
				double x = 0;
				double y = 0;
				double z = 0;
				com.objectspace.jgl.Sequence points = Points;
				for (int i = 0; i < points.size(); i++)
				{
					x += ((PointXYZ) points.at(i)).x;
					y += ((PointXYZ) points.at(i)).y;
					z += ((PointXYZ) points.at(i)).z;
				}
				
				// average point
				double xAvg = x / points.size();
				double yAvg = y / points.size();
				double zAvg = z / points.size();
				
				return new PointXYZ(xAvg, yAvg, zAvg);
			}
			
		}
		
		[NonSerialized]
		private double[] aX;
		[NonSerialized]
		private double[] aY;
		[NonSerialized]
		private double[] aZ;
		
		[NonSerialized]
		private double[] bX;
		[NonSerialized]
		private double[] bY;
		[NonSerialized]
		private double[] bZ;
		
		[NonSerialized]
		private double[] cX;
		[NonSerialized]
		private double[] cY;
		[NonSerialized]
		private double[] cZ;
		
		[NonSerialized]
		private double[] k;
		[NonSerialized]
		private double[][] matrix;
		
		public SplineXYZ()
		{
		}
		
		public SplineXYZ(com.objectspace.jgl.Sequence points):base(points)
		{
		}
		
		/// <summary>
		/// The coefficients must exist, so generateMeshData must have run with at least two points.
		/// Results are written to element 0 of each array.
		/// </summary>
		public virtual void  calculateSpline1stDerivative(int i, double t, double[] x, double[] y, double[] z)
		{
			
			double C1 = 6.0f * t - 6.0f * t * t;
			double C2 = 3.0f * t * t - 4.0f * t + 1.0f;
			double C3 = 3.0f * t * t - 2.0f * t;
			
			// get point (x, y, z) on spline for a given t in segment determined
			// by i index
			
			x[0] = (float) (aX[i] * C1 + bX[i] * C2 + cX[i] * C3);
			y[0] = (float) (aY[i] * C1 + bY[i] * C2 + cY[i] * C3);
			z[0] = (float) (aZ[i] * C1 + bZ[i] * C2 + cZ[i] * C3);
		}
		
		public virtual void  calculateSpline2ndDerivative(int i, double t, double[] x, double[] y, double[] z)
		{
			
			double C1 = 6.0f - 12.0f * t;
			double C2 = 6.0f * t - 4.0f;
			double C3 = 6.0f * t - 2.0f;
			
			// get point (x, y, z) on spline for a given t in segment determined
			// by i index
			
			x[0] = (float) (aX[i] * C1 + bX[i] * C2 + cX[i] * C3);
			y[0] = (float) (aY[i] * C1 + bY[i] * C2 + cY[i] * C3);
			z[0] = (float) (aZ[i] * C1 + bZ[i] * C2 + cZ[i] * C3);
		}
		
		/// <summary>
		/// Unlike SplineUV, this reads Points directly, with no removal of duplicates, so a
		/// repeated point gives a zero delta in generateSpline.
		/// </summary>
		public virtual void  calculateSplinePosition(int i, double t, double[] x, double[] y, double[] z)
		{
			
			// get the points associated with the spline
			com.objectspace.jgl.Sequence points = Points;
			double C1 = t * t * (3 - 2 * t);
			double C2 = t * (t - 1) * (t - 1);
			double C3 = t * t * (t - 1);
			
			// get point (x, y, z) on spline for a given t in segment determined
			// by i index
			
			x[0] = (float) (((PointXYZ) points.at(i)).x + aX[i] * C1 + bX[i] * C2 + cX[i] * C3);
			y[0] = (float) (((PointXYZ) points.at(i)).y + aY[i] * C1 + bY[i] * C2 + cY[i] * C3);
			z[0] = (float) (((PointXYZ) points.at(i)).z + aZ[i] * C1 + bZ[i] * C2 + cZ[i] * C3);
		}
		
		/// Spline copies
		public override FigureXYZ copy()
		{
			com.objectspace.jgl.Sequence points = Points;
			com.objectspace.jgl.Sequence copiedPoints = new com.objectspace.jgl.Array();
			for (int i = 0; i < points.size(); i++)
			{
				// The same point instances are added to the new sequence; the points themselves
				// are not cloned here.
				copiedPoints.add((PointXYZ) points.at(i));
			}
			return new SplineXYZ(copiedPoints);
		}
		
		public override System.Object Clone()
		{
			return copy();
		}
		
		public override FigureXYZ copyTransform(TransformXYZ transform)
		{
			if (transform == null)
			{
				// A null transform means the identity, so this then behaves as a plain copy.
				transform = TransformXYZ.IDENTITY_TRANSFORM;
			}
			SplineXYZ copy = new SplineXYZ();
			
			IEnumerator myEnum = Points.elements();
			while (myEnum.MoveNext())
			{
				PointXYZ point = (PointXYZ) myEnum.Current;
				copy.addTail(transform.transform(point));
			}
			
			return copy;
		}
		
		public override void generateMeshData()
		{
			com.objectspace.jgl.Sequence points = Points;
			// With fewer than two points, nothing is built and the previous mesh, if any, stays as
			// it was.
			if (points.size() > 1)
			{
				aX = new double[points.size() - 1];
				aY = new double[points.size() - 1];
				aZ = new double[points.size() - 1];
				
				bX = new double[points.size()];
				bY = new double[points.size()];
				bZ = new double[points.size()];
				
				cX = new double[points.size() - 1];
				cY = new double[points.size() - 1];
				cZ = new double[points.size() - 1];
				
				k = new double[points.size() - 1];

				double[][] m = new double[points.size()][];
				for (int i = 0; i < points.size(); i++)
				{
					m[i] = new double[3];
				}
				matrix = m;
				
				
				// Arrays are allocated before generateSpline, which indexes into them without
				// checking.
				generateSpline();
				prepareMesh();
			}
		}
		
		private void  generateSpline()
		{
			double hold, delta;
			com.objectspace.jgl.Sequence points = Points;
			
			// get difference vector for each segment
			for (int i = 0; i <= points.size() - 2; i++)
			{
				aX[i] = ((PointXYZ)points.at(i + 1)).x - ((PointXYZ) points.at(i)).x;
				aY[i] = ((PointXYZ)points.at(i + 1)).y - ((PointXYZ) points.at(i)).y;
				aZ[i] = ((PointXYZ)points.at(i + 1)).z - ((PointXYZ) points.at(i)).z;
			}
			
			hold = (double) System.Math.Sqrt(aX[0]*aX[0] + aY[0]*aY[0] + aZ[0]*aZ[0]);
			// k[i] == length(i)/length(i+1)
			for (int i = 0; i <= points.size() - 3; i++)
			{
				delta = (double) System.Math.Sqrt(aX[i + 1]*aX[i + 1] + aY[i + 1]*aY[i + 1] + aZ[i + 1]*aZ[i + 1]);
				k[i] = hold / delta;
				hold = delta;
			}
			// The final ratio is fixed at 1 because there is no following segment.
			k[points.size() - 2] = 1;
			
			// set Spline equation: determine coefficients using B = AC
			// Note: A is defined using Neougebauer's inversion
			//     each B is therefore a local spline calculation based on k and p
			for (int i = 1; i <= points.size() - 2; i++)
			{
				matrix[i][0] = 1;
				matrix[i][1] = 2 * k[(i - 1)] * (1 + k[(i - 1)]);
				matrix[i][2] = k[(i - 1)] * k[(i - 1)] * k[i];
			}
			matrix[0][1] = 2;
			matrix[0][2] = k[0];
			matrix[points.size() - 1][0] = 1;
			matrix[points.size()- 1][1] = 2 * k[points.size() - 2];
			
			for (int i = 1; i <= points.size() - 2; i++)
			{
				bX[i] = 3 * (aX[i-1] + k[i - 1]*k[i-1]*aX[i]);
				bY[i] = 3 * (aY[i-1] + k[i - 1]*k[i-1]*aY[i]);
				bZ[i] = 3 * (aZ[i-1] + k[i - 1]*k[i-1]*aZ[i]);
			}
			bX[0] = 3 * aX[0];
			bY[0] = 3 * aY[0];
			bZ[0] = 3 * aZ[0];
			bX[points.size() - 1] = 3 * aX[points.size() - 2];
			bY[points.size() - 1] = 3 * aY[points.size() - 2];
			bZ[points.size() - 1] = 3 * aZ[points.size() - 2];
			
			matrixSolve(bX);

			matrixSolve(bY);

			matrixSolve(bZ);

			for (int i = 0; i <= points.size() - 2; i++)
			{
				cX[i] = k[i] * bX[i + 1];
				cY[i] = k[i] * bY[i + 1];
				cZ[i] = k[i] * bZ[i + 1];
			}
		}

		private void  matrixSolve(double[] B)
		{
			com.objectspace.jgl.Sequence points = Points;

			double[] Xk = new double[points.size()];
			double[] Yk = new double[points.size()];
			for (int i = 0; i <= points.size() - 1; i++)
			{
				Xk[i] = B[i] / matrix[i][1];
				Yk[i] = Xk[i];
			}
			// Ten fixed sweeps are run, as in the plane version; accuracy depends on the matrix
			// being diagonally dominant.
			for (int k = 0; k < 10; k++)
			{
				Xk[0] = (B[0] - matrix[0][2] * Yk[1]) / matrix[0][1];
				for (int i = 1; i < points.size() - 1; i++)
				{
					Xk[i] = (B[i] - matrix[i][0] * Yk[i - 1] - matrix[i][2] * Yk[i + 1]) / matrix[i][1];
				}
				
				Xk[points.size() - 1] = (B[points.size() - 1] - matrix[points.size() - 1][0] * Yk[points.size() - 2]) / matrix[points.size() - 1][1];
				for (int i = 0; i <= points.size() - 1; i++)
				{
					Yk[i] = Xk[i];
				}
			}
			for (int i = 0; i <= points.size() - 1; i++)
			{
				B[i] = Xk[i];
			}
		}
		
		private void  prepareMesh()
		{
			// get the points associated with the spline
			com.objectspace.jgl.Sequence points = Points;
			
			// setup meshData array
			float[] meshData = new float[(getSegmentCount()*(points.size() - 1) - (points.size() - 2)) * 3];
			int index = 0;
			// first element
			meshData[index++] = (float) ((PointXYZ) points.at(0)).x;
			meshData[index++] = (float) ((PointXYZ) points.at(0)).y;
			meshData[index++] = (float) ((PointXYZ) points.at(0)).z;

			// walk the spline, generate segment points, fill the local array
			// with data that will be used
			double per = 1.0 / (getSegmentCount() - 1);
			
			// loop thru the points to create a path
			for (int i = 0; i < points.size() - 1; i++)
			{
				// for each segment produce get data, skip first and rely on
				// previous segment to provide its last point
				for (int j = 1; j < getSegmentCount(); j++)
				{
					double param = per * j;
					
					double C1 = param * param * (3 - 2 * param);
					double C2 = param * (param - 1) * (param - 1);
					double C3 = param * param * (param - 1);
					
					meshData[index++] = (float) (((PointXYZ) points.at(i)).x + aX[i] * C1 + bX[i] * C2 + cX[i] * C3);
					meshData[index++] = (float) (((PointXYZ) points.at(i)).y + aY[i] * C1 + bY[i] * C2 + cY[i] * C3);
					meshData[index++] = (float) (((PointXYZ) points.at(i)).z + aZ[i] * C1 + bZ[i] * C2 + cZ[i] * C3);
				}
			}
			
			// set the return with the new mesh data
			buildSingleFaceMesh(meshData);
		}
	}
}
