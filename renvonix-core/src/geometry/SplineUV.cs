namespace com.renvonix.geometry
{
	using System;

	/// <summary> A spline polygon based on <code>PointUV</code>. There are two
	/// abilities for the spline, mesh and display interval.
	/// The mesh points are points on the spline curve. The mesh data
	/// is calculated and stored in this instance for the performance
	/// consideration.
	/// The display interval is that only portion of curves between
	/// two points will be displayed.
	/// </summary>
	public class SplineUV:PolyPointUV
	{
		/// <summary> Gets the point which is resposible for determining
		/// the geometry, context - sensitive points, and is considered
		/// the primary point for the figure.
		/// 
		/// </summary>
		/// <returns> the <code>PointUV</code> the reference point.
		/// </returns>
		override public PointUV ReferencePoint
		{
			get
			{
                // The first point holder anchors the figure; modifyFigure places every other point
                // by its offset from this one.
                return ((OwnedPointHolderUV)getPointHolders().front()).getPoint();
            }
			
		}
		/// <summary> Sets the mesh points.
		/// 
		/// </summary>
		/// <param name="points">the points are points on the spline curve.
		/// </param>
		virtual public com.objectspace.jgl.Sequence MeshPoints
		{
			get
			{
				// A clone is returned so callers cannot change the stored mesh points; the setter
				// stores the given sequence itself, not a copy.
				return (com.objectspace.jgl.Sequence) meshPoints.Clone();
			}
			
			set
			{
				meshPoints = value;
				// Cached coefficients belong to the old mesh points, so they are dropped here.
				resetCachedData();
			}
			
		}
		/// <summary> A less accurate segment line apporach to find the param on the spline at 
		/// a given point on the spline.
		/// </summary>
		private readonly double POINT_INSERT_INTERVAL = 0.0618;

		// cached data
		// generated cached - spline like figures
		[NonSerialized]
		private double[] aX;
		[NonSerialized]
		private double[] aY;

		[NonSerialized]
		private double[] bX;
		[NonSerialized]
		private double[] bY;

		[NonSerialized]
		private double[] cX;
		[NonSerialized]
		private double[] cY;

		[NonSerialized]
		private double[] k;
		[NonSerialized]
		private double[][] matrix;

		// use internally to generate the figure's display points
		private com.objectspace.jgl.Sequence meshPoints = new com.objectspace.jgl.Array();

		// clip display
		private DisplayInterval displayInterval = new DisplayInterval();
		
		public SplineUV():base()
		{
		}
		
		public SplineUV(com.objectspace.jgl.Sequence points):base(points)
		{
		}
		
		public SplineUV(PointUV[] points):base(points)
		{
		}
		
		/// <returns> 0
		/// </returns>
		public override double getLength()
		{
			return 0;
		}
		
		public virtual void calculateSpline1stDerivative(int i, double t, out double u, out double v)
		{
			if (aX == null)
			{
				// calculate A, B and C coefficients
				generateSpline();
			}
			
			// These are the derivatives of the position weights: for example C1 = 6t - 6t², the
			// derivative of t²(3 - 2t). At t = 0 only C2 is 1, so the slope at the segment start
			// is bX[i].
			double C1 = 6.0f * t - 6.0f * t * t;
			double C2 = 3.0f * t * t - 4.0f * t + 1.0f;
			double C3 = 3.0f * t * t - 2.0f * t;
			
			// get point (x, y, z) on spline for a given t in segment determined
			// by i index
			
			u = (float) (aX[i] * C1 + bX[i] * C2 + cX[i] * C3);
			v = (float) (aY[i] * C1 + bY[i] * C2 + cY[i] * C3);
		}
		public virtual void calculateSpline2ndDerivative(int i, double t, out double u, out double v)
		{
			if (aX == null)
			{
				// calculate A, B and C coefficients
				generateSpline();
			}
			
			// These are the derivatives of the first-derivative weights; for example C1 at t = 0.5
			// is 6 - 6 = 0.
			double C1 = 6.0f - 12.0f * t;
			double C2 = 6.0f * t - 4.0f;
			double C3 = 6.0f * t - 2.0f;
			
			// get point (x, y, z) on spline for a given t in segment determined
			// by i index
			
			u = (float) (aX[i] * C1 + bX[i] * C2 + cX[i] * C3);
			v = (float) (aY[i] * C1 + bY[i] * C2 + cY[i] * C3);
		}
		
		public override PointUV getParametricPoint(double param)
		{
			// The integer part of param selects the segment and the fraction is the local t; param
			// 2.25 gives segment 2 at t = 0.25.
			double roundDouble = System.Math.Round(System.Math.Floor(param));
			int i = (int) ((long) roundDouble);
			double t = param - i;
			
			// calculate the point at t
			double u, v;
			calculateSplinePosition(i, t, out u, out v);
			return new PointUV(u, v);
		}
		
		public virtual void calculateSplinePosition(int i, double t, out double u, out double v)
		{
			// Coefficients are built lazily on first use; every evaluator here checks aX the same
			// way.
			if (aX == null)
				generateSpline();
			
			com.objectspace.jgl.Sequence points = getPointHolders();
			// These are Hermite-style weights: at t = 0 all three are 0, giving the segment start
			// point; at t = 1 C1 is 1 and C2 and C3 are 0, giving the start plus aX[i], which is
			// the next point.
			double C1 = t * t * (3 - 2 * t);
			double C2 = t * (t - 1) * (t - 1);
			double C3 = t * t * (t - 1);
			
			// get point (x, y, z) on spline for a given t in segment determined
			// by i index
			
			u = (float) (((PointUV) meshPoints.at(i)).u + aX[i] * C1 + bX[i] * C2 + cX[i] * C3);
			v = (float) (((PointUV) meshPoints.at(i)).v + aY[i] * C1 + bY[i] * C2 + cY[i] * C3);
        }

		
		public override Object Clone()
		{
			return copy();
		}
		
		public override FigureUV copy()
		{
			
			// Only the points are copied; the display interval and cached mesh data are not
			// carried over.
			return new SplineUV(asPoints());
		}
		
		public override bool isEquivalent(FigureUV figure)
		{
			if (!(figure is SplineUV))
			{
				return false;
			}
			
			SplineUV s = (SplineUV) figure;
			PointUV[] thisPoints = asPoints();
			PointUV[] figurePoints = s.asPoints();
			int thisSize = thisPoints.Length;
			int start = 0;
			int end = thisSize - 1;
			bool thisMatches = true;
			bool thatMatches = true;
			
			if (thisSize != figurePoints.Length)
			{
				return false;
			}
			
			// A single pass checks two things at once: a match in the same order, and a match with
			// the other figure reversed. start walks forward while end walks backward.
			while (start < thisSize)
			{
				PointUV thisPoint = thisPoints[start];
				PointUV thatPoint = figurePoints[start];
				PointUV thatPoint2 = figurePoints[end];
				
				if (thisPoint.Equals(thatPoint) == false)
				{
					thisMatches = false;
				}
				if (thisPoint.Equals(thatPoint2) == false)
				{
					thatMatches = false;
				}
				
				start++;
				end--;
			}
			
			// The two figures are equivalent if either the forward or the reversed order matches
			// completely.
			return thisMatches | thatMatches;
		}
		
		/// <returns> the instance of class <code>DisplayInterval</code>
		/// for this spline.
		/// </returns>
		/// <seealso cref="DisplayInterval">
		/// </seealso>
		public virtual DisplayInterval getDisplayInterval()
		{
			return displayInterval;
		}
		
		
		/// <summary> Gets the index of the segment in which the point is located or very 
		/// close to the segment.
		/// 
		/// </summary>
		/// <param name="point">the point to be checked.
		/// </param>
		/// <returns> the index of the segment in which the point is located.
		/// </returns>
		public virtual int getLocationIndex(PointUV point)
		{
			com.objectspace.jgl.Sequence meshPoints = MeshPoints;
			// Each segment is sampled at t = 0, 0.0618, 0.1236 and so on, up to 17 samples below
			// 1.
			for (int i = 0; i < meshPoints.size() - 1; i++)
			{
				// get segment points based on the distance to the point
				com.objectspace.jgl.Array pts = new com.objectspace.jgl.Array();
				for (double t = 0; t < 1.0; t += POINT_INSERT_INTERVAL)
				{
					double u, v;
					calculateSplinePosition(i, t, out u, out v);
					pts.add(new PointUV(u, v));
				}
				
				// go thru the segment points check each segment if the point is in it
				for (int j = 0; j < pts.size() - 1; j++)
				{
					PointUV p0 = (PointUV) pts.at(j);
					PointUV p1 = (PointUV) pts.at(j + 1);
					PointUV c0 = point.subtract(p0);
					PointUV c1 = point.subtract(p1);
					// The dot product is negative only when the point lies between p0 and p1, so
					// the projection falls inside that short chord.
					if (c0.dotProduct(c1) < 0)
					{
						return i;
					}
				}
			}
			// -1 is returned when no sampled chord brackets the point.
			return - 1;
		}
		
		public override double getParameterAtPoint(PointUV candidatePoint)
		{
			return getLocationParameter(candidatePoint);
		}
		
		public virtual double getLocationParameter(PointUV point)
		{
			double param = 0;
			com.objectspace.jgl.Sequence meshPoints = MeshPoints;
			// The whole curve is scanned and param is overwritten on each hit, so the last
			// bracketing chord wins. The result is 0 when no chord brackets the point.
			for (int i = 0; i < meshPoints.size() - 1; i++)
			{
				// get segment points based on the distance to the point
				com.objectspace.jgl.Array pts = new com.objectspace.jgl.Array();
				for (double t = 0; t < 1.0; t += POINT_INSERT_INTERVAL)
				{
					double u, v;
					calculateSplinePosition(i, t, out u, out v);
					pts.add(new PointUV(u, v));
				}
				for (int j = 0; j < pts.size() - 1; j++)
				{
					PointUV p0 = (PointUV) pts.at(j);
					PointUV p1 = (PointUV) pts.at(j + 1);
					PointUV c0 = point.subtract(p0);
					PointUV c1 = point.subtract(p1);
					if (c0.dotProduct(c1) < 0)
					{
						// This gives an approximate parameter on the grid: segment 1, chord 3
						// gives 1 + 3 × 0.0618 = 1.1854.
						param = POINT_INSERT_INTERVAL * j + i;
					}
				}
			}
			return param;
		}
		
		/// <summary> Gets a polygon containing the point specified by the given segemnt index.
		/// 
		/// </summary>
		/// <param name="index">the index of the segment.
		/// </param>
		/// <param name="number">the number of points to compose the polygon.
		/// </param>
		/// <param name="param1">the start of the curve.
		/// </param>
		/// <param name="param2">the end of the curve.
		/// </param>
		/// <returns> a <code>Sequence</code> containing points defined the polygon.
		/// </returns>
		public virtual com.objectspace.jgl.Sequence getLocalPolygon(int index, int number, double param1, double param2)
		{
			com.objectspace.jgl.Array points = new com.objectspace.jgl.Array();
			// null is returned for a zero point count or an out-of-range segment index; number + 1
			// points are produced, including both ends.
			if (number == 0 || index < 0 || index > meshPoints.size() - 2)
			{
				return null;
			}
			
			for (int i = 0; i <= number; i++)
			{
				// For example, number 4 with params 0.2 and 0.6 samples t = 0.2, 0.3, 0.4, 0.5 and
				// 0.6.
				double increment = i *(param2 - param1) / number;
				double t = param1 + increment;
				
				double u, v;
				calculateSplinePosition(index, t, out u, out v);
				
				PointUV renderPoint = new PointUV(u, v);
				
				points.add(renderPoint);
			}
			
			return (com.objectspace.jgl.Sequence) points.Clone();
        }

		
		public override FigureXYZ mapToFigureXYZ(PlaneXYZ figurePlane)
		{
			return null;
		}
		
		public override void  modifyFigure(PointUV referencePoint)
		{
			com.objectspace.jgl.Sequence newPoints = new com.objectspace.jgl.Array();
			com.objectspace.jgl.Sequence figurePoints = getPointHolders();
			for (int i = 0; i < figurePoints.size(); i++)
			{
				PointUV point = ((OwnedPointHolderUV) figurePoints.at(i)).getPoint();
				// The offset of each point from the first point is kept, so the whole figure moves
				// rigidly to referencePoint.
				VectorUV offsetVector = new VectorUV(((OwnedPointHolderUV) figurePoints.front()).getPoint(), point);
				OwnedPointHolderUV opu = new OwnedPointHolderUV();
				opu.setPoint(referencePoint.offset(offsetVector));
				newPoints.add(opu);
			}
			setPointHolders(newPoints);
		}
		
		public virtual void setDisplayInterval(int index0, PointUV point0, int index1, PointUV point1)
		{
			displayInterval.setDisplayInterval(index0, point0, index1, point1);
		}
		
		public override void  generateMeshData()
		{
			generateSpline();
			prepareMesh();
		}

		// generic spline generator used prior to prepareMesh
		private void generateSpline()
		{
			double hold, delta;
			com.objectspace.jgl.Sequence points = getPointHolders();
			
			// create coefficients if we don't already have them

			if (points.size() > 1)
			{
				// The arrays are sized from the raw point count; after de-duplication only the
				// first meshPoints.size() entries are used.
				aX = new double[points.size() - 1];
				aY = new double[points.size() - 1];

				bX = new double[points.size()];
				bY = new double[points.size()];

				cX = new double[points.size() - 1];
				cY = new double[points.size() - 1];

				k = new double[points.size() - 1];

				double[][] m = new double[points.size()][];
				for (int i = 0; i < points.size(); i++)
				{
					m[i] = new double[3];
				}
				matrix = m;
			}

			// Mesh points are rebuilt here from the current points, dropping consecutive
			// duplicates.
			meshPoints.clear();

			// duplicate points are not allowed, this code looks for duplicate
			// points and skips them
			PointUV last = null;
			com.objectspace.jgl.ForwardIterator curPoint = points.start();
			while (!curPoint.atEnd())
			{
				PointUV currentPoint = null;
				Object currObj = curPoint.@get();
				if (currObj is PointUV)
				{
					// Raw points are copied so mesh points never share an instance with the stored
					// point.
					currentPoint = new PointUV(((PointUV)currObj).u, ((PointUV)currObj).v);
				}
				else
				{
					currentPoint = ((OwnedPointHolderUV) currObj).getPoint();
				}
				
				// Only adjacent equal points are skipped. A zero-length segment would make delta 0
				// and k infinite.
				if (!currentPoint.Equals(last))
				{
					meshPoints.add(currentPoint);
					last = currentPoint;
				}
				curPoint.advance();
			}

			// after duplicate check, there be points?
            int pnts = meshPoints.size();
			if (pnts > 1)
			{
				// set up Matrix for Spline ( solved using Gauss Sidel Iteration )

				// get difference vector for each segment
				PointUV point = (PointUV) meshPoints.at(0);
				for (int i = 0; i <= pnts - 2; i++)
				{
					PointUV nextPoint = (PointUV) meshPoints.at(i + 1);
					aX[i] = nextPoint.u - point.u;
				    aY[i] = nextPoint.v - point.v;
					point = nextPoint;
				}
				
				// hold carries the previous segment length. For lengths 3 and 6, k[0] = 0.5.
				hold = (double) System.Math.Sqrt(aX[0] * aX[0] + aY[0] * aY[0]);
				// k[i] == length(i)/length(i+1)
				for (int i = 0; i <= meshPoints.size() - 3; i++)
				{
					delta = (double) System.Math.Sqrt(aX[i + 1]*aX[i + 1] + 
					                                  aY[i + 1]*aY[i + 1]);
					k[i] = hold / delta;
					hold = delta;
				}
				// The last ratio is fixed at 1 because no segment follows it.
				k[meshPoints.size() - 2] = 1;
				
				// set Spline equation: determine coefficients using B = AC
				// Note: A is defined using Neougebauer's inversion
				//     each B is therefore a local spline calculation based on k and p
				for (int i = 1; i <= pnts - 2; i++)
				{
					matrix[i][0] = 1;
					matrix[i][1] = 2 * k[(i - 1)] * (1 + k[(i - 1)]);
					matrix[i][2] = k[(i - 1)] * k[(i - 1)] * k[i];
				}
				// The end rows have only two nonzero entries, making the system tridiagonal.
				matrix[0][1] = 2;
				matrix[0][2] = k[0];
				matrix[pnts - 1][0] = 1;
				matrix[pnts - 1][1] = 2 * k[pnts - 2];
				
				for (int i = 1; i <= pnts - 2; i++)
				{
					bX[i] = 3 * (aX[i - 1] + k[i - 1] * k[i - 1] * aX[i]);
					bY[i] = 3 * (aY[i - 1] + k[i - 1] * k[i - 1] * aY[i]);
				}
				bX[0] = 3 * aX[0];
				bY[0] = 3 * aY[0];
				bX[pnts - 1] = 3 * aX[pnts - 2];
				bY[pnts - 1] = 3 * aY[pnts - 2];
				
				// On return, bX and bY hold solved slopes, not the right-hand side.
				matrixSolve(bX);
				matrixSolve(bY);
				for (int i = 0; i <= pnts - 2; i++)
				{
					// The end tangent of segment i is the next point's slope scaled by k[i].
					cX[i] = k[i] * bX[i + 1];
					cY[i] = k[i] * bY[i + 1];
				}
			}
		}

		// generator
		private void  matrixSolve(double[] B)
		{
			int n = meshPoints.size();
			double[] Xk = new double[n];
			double[] Yk = new double[n];
			for (int i = 0; i <= n - 1; i++)
			{
				// Dividing by the diagonal gives the starting guess.
				Xk[i] = B[i] / matrix[i][1];
				Yk[i] = Xk[i];
			}
			// Ten fixed Jacobi-style sweeps are run with no convergence test. Every new value is
			// computed from the previous sweep's Yk.
			for (int k = 0; k < 10; k++)
			{
				Xk[0] = (B[0] - matrix[0][2] * Yk[1]) / matrix[0][1];
				for (int i = 1; i < n - 1; i++)
				{
					Xk[i] = (B[i] - matrix[i][0] * Yk[i - 1] - matrix[i][2] * Yk[i + 1]) / matrix[i][1];
				}
				Xk[n - 1] = (B[n - 1] - matrix[n - 1][0] * Yk[n - 2]) / matrix[n - 1][1];
				for (int i = 0; i <= n - 1; i++)
				{
					Yk[i] = Xk[i];
				}
			}
			for (int i = 0; i <= n - 1; i++)
			{
				B[i] = Xk[i];
			}
		}

		// generator
		private void  prepareMesh()
		{
			float[] meshData;
			// only display specified points
			if (displayInterval.hasDisplayInterval())
			{
				com.objectspace.jgl.Array meshDataList = new com.objectspace.jgl.Array();

				// The clipped mesh samples twice as densely as the full mesh.
				int segments = 2 * getSegmentCount();
				int toPointIndex = displayInterval.EndIndex;
				int fromPointIndex = displayInterval.StartIndex;
				int pointInterval = toPointIndex - fromPointIndex + 1;
				// per = 1/(segments-1), so j runs over t from 0 up to 1 inclusive.
				double per = 1.0 / (segments - 1);
				for (int i = fromPointIndex; i < fromPointIndex + pointInterval; i++)
				{
					PointUV currentPointUV = (PointUV) meshPoints.at(i);
					PointUV lastPointUV = currentPointUV;
					bool pastStart = false;
					for (int j = 0; j < segments; j++)
					{
						double t = per * j;
						
						double C1 = t * t * (3 - 2 * t);
						double C2 = t * (t - 1) * (t - 1);
						double C3 = t * t * (t - 1);
						
						double u = (float) (currentPointUV.u + aX[i] * C1 + bX[i] * C2 + cX[i] * C3);
						double v = (float) (currentPointUV.v + aY[i] * C1 + bY[i] * C2 + cY[i] * C3);
						PointUV p = new PointUV(u, v);
						
						double v0 = 1;
						double v1 = 1;
						
						PointUV c0 = displayInterval.StartPoint.subtract(p);
						PointUV d0 = displayInterval.StartPoint.subtract(lastPointUV);
						// v0 falls to 0 or below once the chord from the last sample to p reaches
						// or passes the start point.
						v0 = c0.dotProduct(d0);
						
						PointUV c1 = displayInterval.EndPoint.subtract(p);
						PointUV d1 = displayInterval.EndPoint.subtract(lastPointUV);
						v1 = c1.dotProduct(d1);
						
						// display bounds
						if (i == fromPointIndex)
						{
							// start point
							if (v0 < 0 || System.Math.Abs(v0) < 0.000001)
							{
								// The exact start point is emitted first, and samples are added
								// from then on.
								meshDataList.add(displayInterval.StartPoint);
								pastStart = true;
							}
							
							if (pastStart)
							{
								if (i == toPointIndex)
								{
									// end point
									if (v1 < 0 || System.Math.Abs(v1) < 0.000001)
									{
										// When start and end fall in the same segment, sampling
										// stops at the end point. The end point itself is not
										// added on this path.
										break;
									}
								}
								
								meshDataList.add(p);
							}
						}
						else
						{
							if (i == toPointIndex && fromPointIndex != toPointIndex)
							{
								// end point
								if (v1 < 0 || System.Math.Abs(v1) < 0.000001)
								{
									// The exact end point closes the clipped mesh.
									meshDataList.add(displayInterval.EndPoint);
									break;
								}
								
								meshDataList.add(p);
							}
							else
							{
								// other points
								meshDataList.add(p);
							}
						}
						
						lastPointUV = new PointUV(p.u, p.v);
					}
				}
				
				meshData = new float[meshDataList.size() * 3];
				int index = 0;
				com.objectspace.jgl.ForwardIterator curPoint = meshDataList.start();
				while (!curPoint.atEnd())
				{
					PointUV prm = (PointUV) curPoint.@get();
					meshData[index++] = (float) prm.u;
					meshData[index++] = (float) prm.v;
					// The mesh is flat, so z is always 0.
					meshData[index++] = 0;
					curPoint.advance();
				}
			}
			else
			{
				if (meshPoints.size() <= 0)
				{
					meshData = new float[0];
				}
				else if (meshPoints.size() == 1)
				{
					// A single point becomes a degenerate two-vertex line so the mesh is never one
					// vertex.
					meshData = new float[6];
					meshData[0] = meshData[3] = (float) ((PointUV) meshPoints.at(0)).u;
					meshData[1] = meshData[4] = (float) ((PointUV) meshPoints.at(0)).v;
					meshData[2] = meshData[5] = 0;
				}
				else
				{
					// setup meshData array
					meshData = new float[(getSegmentCount() * (meshPoints.size() - 1) - (meshPoints.size() - 2)) * 3];
					int index = 0;
					// first element
					meshData[index++] = (float) ((PointUV) meshPoints.at(0)).u;
					meshData[index++] = (float) ((PointUV) meshPoints.at(0)).v;
					meshData[index++] = 0;

					// walk the spline, generate segment points, fill mesh
					double per = 1.0 / (getSegmentCount() - 1);
					
					for (int i = 0; i < meshPoints.size() - 1; i++)
					{
						// for each segment produce segment number of mesh points
						// skip i = 0 points, they are repeated from last segment
						for (int j = 1; j < getSegmentCount(); j++)
						{
							double param = per * j;

							double C1 = param * param * (3 - 2 * param);
							double C2 = param * (param - 1) * (param - 1);
							double C3 = param * param * (param - 1);

							meshData[index++] = (float) (((PointUV) meshPoints.at(i)).u + aX[i] * C1 + bX[i] * C2 + cX[i] * C3);
							meshData[index++] = (float) (((PointUV) meshPoints.at(i)).v + aY[i] * C1 + bY[i] * C2 + cY[i] * C3);
							meshData[index++] = 0;
						}
					}
				}
			}
			
			// set the return with the new mesh data, All Done Yea!
			buildSingleFaceMesh(meshData);
		}
		
		
		
		/// <summary> 
		/// A scope is the portion of a spline between two given points.
		/// This class defines a spline's display scope.
		/// </summary>
		/// <seealso cref="SplineUV">
		/// </seealso>
		[Serializable]
		public class DisplayInterval
		{
			/// <summary> Gets the start index value of the point sequence in the spline curve.
			///   
			/// </summary>
			/// <returns> the start point's index value.
			/// </returns>
			virtual public int StartIndex
			{
				get
				{
					// Index of the segment where the visible part begins.
					return index0;
				}
				
			}
			/// <summary> Gets the end index value of the point sequence in the spline curve.
			///   
			/// </summary>
			/// <returns> the end point's index value.
			/// </returns>
			virtual public int EndIndex
			{
				get
				{
					return index1;
				}
				
			}
			/// <summary> Gets the start point of the curve.
			///   
			/// </summary>
			/// <returns> the start point.
			/// </returns>
			virtual public PointUV StartPoint
			{
				get
				{
					return point0;
				}
				
			}
			/// <summary> Gets the end point of the curve.
			/// 
			/// </summary>
			/// <returns> the end point.
			/// </returns>
			virtual public PointUV EndPoint
			{
				get
				{
					return point1;
				}
				
			}
			private bool hasDisplayIntervalValue = false;
			private int index0;
			private int index1;
			private PointUV point0;
			private PointUV point1;

			/// <returns> true if this instance has display interval,
			/// otherwise false.
			/// </returns>
			public virtual bool hasDisplayInterval()
			{
				return hasDisplayIntervalValue;
			}
			
			/// <summary> Sets the display interval. This spline will display only one 
			/// segment between <b>index1</b> and <b>index0</b>.
			/// 
			/// </summary>
			/// <param name="index0">the <b><code>PointUV</code></b> index.
			/// </param>
			/// <param name="point0">the point coordinate.
			/// </param>
			/// <param name="index1">the <b><code>PointUV</code></b> index.
			/// </param>
			/// <param name="point1">the point coordinate  .
			/// </param>
			public virtual void setDisplayInterval(int index0, PointUV point0, int index1, PointUV point1)
			{
				this.index0 = index0;
				this.index1 = index1;
				this.point0 = point0;
				this.point1 = point1;
				// Once set, the interval stays active; nothing here clears it.
				hasDisplayIntervalValue = true;
			}
		}
	}
}
