using System;
using System.Collections;
using com.renvonix.executive.locale;
using com.renvonix.utils;
using com.objectspace.jgl;
using com.objectspace.jgl.adapters;
using com.objectspace.jgl.algorithms;
using Array = com.objectspace.jgl.Array;

namespace com.renvonix.geometry
{
	/// <summary>
	///    This abstract class defines a planar parametric curve, and its associated control points. 
	/// </summary>
	public abstract class FigureUV : Figure, ISolidDataMeshProducer
	{
		public static int NONE = 0;
		public static int RECTANGLE = 1;
		public static int CIRCLE = 2;
		public static int TRIANGLE = 3;
		public static int PENTAGON = 4;
		public static int HEXAGON = 5;
		public static int DIAMOND = 6;
		public static int FLAG_THREE_SIDED = 7;
		public static int FLAG_FIVE_SIDED = 8;


		public class DistanceSortPredicate : BinaryPredicate
		{
			private PointUV rootPoint;

			public DistanceSortPredicate(PointUV rootPoint)
			{
				this.rootPoint = rootPoint;
			}

			public virtual bool execute(Object object1, Object object2)
			{
				PointUV upper = (PointUV)object1;
				PointUV lower = (PointUV)object2;
				// Orders points by their distance from rootPoint, with nearer points first.
				return upper.distance(this.rootPoint) < lower.distance(this.rootPoint);
			}
		}

		/// <summary> Sorts pairs by their parameter value.</summary>
		public class ParameterSortPredicate : BinaryPredicate
		{
			public bool execute(Object object1, Object object2)
			{
				Pair pair1 = (Pair) object1;
				Pair pair2 = (Pair) object2;
				double para1 = (double) pair1.first;
				double para2 = (double) pair2.first;
				// Uses <=, so equal parameters count as ordered either way.
				return (para1 <= para2);
			}
		}

		[NonSerialized] private ExtentUV meshExtents;
		[NonSerialized] private PointUV centroid;
		[NonSerialized] private double area;
		[NonSerialized] private bool isClockwiseValue = true;
		[NonSerialized] private bool arePolygonPropertiesReady;
		[NonSerialized] private float[] solidNormalData = new float[0];
		[NonSerialized] private float[] solidVertexData;
		[NonSerialized] private int[] solidFaceData;

		public abstract string Signature { set; get; }

        /// <summary>
        /// Reports the centroid of the figure.
        /// </summary>
        /// <returns> the centroid of the figure. </returns>
        public abstract PointUV Centroid { get;}

		public virtual double Area
		{
			get
			{
				updatePolygonProperties();
				return area;
			}
		}

        /// <summary>
        /// Extents of the VertexData points, computed from the mesh vertices and cached
        /// until the cached data is reset.
        /// </summary>
		public virtual ExtentUV Extents
		{
			get
			{
				if (meshExtents == null)
				{
					int index, p;
					int vc = VertexCount;

					float[] vdata = VertexData.get();
					// Fewer than two floats cannot hold a point, so the empty extents are returned
					// without caching them.
					if (vdata.Length < 2)
					{
						return ExtentUV.EMPTY_UV;
					}
					// initialize extremes to first vertex data 
					double left, right, top, bottom;
					left = right = vdata[0];
					top = bottom = vdata[1];

					// analyze 
					for (index = 1; index < vc; index++)
					{
						// Index 0 seeds the extremes above, so the loop starts at the second
						// vertex.
						p = index * 3;
						left = double.IsNaN(left) ? vdata[p] : min(vdata[p], left);
						right = double.IsNaN(right) ? vdata[p] : max(vdata[p], right);
						top = double.IsNaN(top) ? vdata[p + 1] : max(vdata[p + 1], top);
						bottom = double.IsNaN(bottom) ? vdata[p + 1] : min(vdata[p + 1], bottom);
					}

					// Any NaN left after the loop makes the extents empty.
					if (double.IsNaN(left) || double.IsNaN(right) || double.IsNaN(top) || double.IsNaN(bottom))
					{
						meshExtents = ExtentUV.EMPTY_UV;

					}
					else
					{
						meshExtents = new ExtentUV(left, bottom, right, top);
					}
				}
				return meshExtents;
			}
		}

		public abstract bool Degenerate { get;}

        
        /// <summary>
        /// The included angle of this figure if one is defined, otherwise null.
        /// </summary>
		public virtual AngleUV IncludedAngle
		{
			get { return null; }
		}

        /// <summary>
        /// Reports whether the vertices of this closed figure run clockwise.
        /// </summary>
        /// <returns>  true if this figure is clockwise. </returns>
		public virtual bool Clockwise
		{
			get
			{
				updatePolygonProperties();
				return isClockwiseValue;
			}
		}

		public abstract void applyTransform(TransformUV transform);

		public abstract double getLength();

        /// <summary>
        /// List of Figures within this figure that are closed; empty by default.
        /// </summary>
		public virtual Sequence ClosedFigures
		{
			get { return new Array(); }
		}

        /// <summary>
        /// List of the holders of any double values used to construct this figure; null by default.
        /// </summary>
		public virtual Sequence DoubleValueHolders
		{
			get { return null; }
		}

		public virtual double[] ParametricRange
		{
			get { return null; }
		}

		/// <summary>
		/// The centroid of the closed polygon described by the vertex data.
		/// </summary>
		public virtual PointUV PolygonCentroid
		{
			get
			{
				updatePolygonProperties();
				return centroid;
			}
		}

		public virtual PointUV ReferencePoint
		{
			get { return null; }
		}

		public virtual Sequence ReferencePoints
		{
			get { return null; }
		}

		/// <summary>
		/// Points where segments of the vertex data cross each other.
		/// </summary>
		public virtual Sequence SelfIntersections
		{
			get
			{
				Sequence intersections = new Array();
				LineUV firstSegment = new LineUV(PointUV.ORIGIN_UV, PointUV.ORIGIN_UV);
				LineUV secondSegment = new LineUV(PointUV.ORIGIN_UV, PointUV.ORIGIN_UV);
				float[] vertexData = VertexData.get();
				int lastIndex = vertexData.Length - 3;

				// Each segment is compared only with later segments, so each pair is tested once.
				// Adjacent segments are included and may report their shared vertex.
				for (int first = 0; first < lastIndex; first += 3)
				{
					double firstLeft = min(vertexData[first], vertexData[first + 3]);
					double firstRight = max(vertexData[first], vertexData[first + 3]);
					double firstTop = max(vertexData[first + 1], vertexData[first + 3 + 1]);
					double firstBottom = min(vertexData[first + 1], vertexData[first + 3 + 1]);

					for (int second = first + 3; second < lastIndex; second += 3)
					{
						double secondLeft = min(vertexData[second], vertexData[second + 3]);
						double secondRight = max(vertexData[second], vertexData[second + 3]);
						double secondTop = max(vertexData[second + 1], vertexData[second + 3 + 1]);
						double secondBottom = min(vertexData[second + 1], vertexData[second + 3 + 1]);

						// The boxes must overlap, identical boxes included. Boxes that only touch,
						// as those of two segments meeting at a corner do, fail this prefilter and
						// are not tested for crossing.
						bool overlapsU = firstLeft < secondRight && secondLeft < firstRight;
						if (!overlapsU)
							continue;

						bool overlapsV = firstBottom < secondTop && secondBottom < firstTop;
						if (!overlapsV)
							continue;

						firstSegment.modifyLine(new PointUV(vertexData[first], vertexData[first + 1]),
							new PointUV(vertexData[first + 3], vertexData[first + 3 + 1]));
						secondSegment.modifyLine(new PointUV(vertexData[second], vertexData[second + 1]),
							new PointUV(vertexData[second + 3], vertexData[second + 3 + 1]));

						PointUV crossing = firstSegment.findSegmentIntersection(secondSegment);
						if (crossing != null)
						{
							intersections.add(crossing);
						}
					}
				}
				return intersections;
			}
		}

		public virtual IntArray SolidFaceData
		{
			get
			{
				checkSolidMeshData();
				return new IntArray(solidFaceData);
			}
		}

		protected int[] SolidFaceDataInternal
		{
			get { return solidFaceData; }
			set { solidFaceData = value; }
		}

		public virtual int SolidFaceDataSize
		{
			get
			{
				checkSolidMeshData();
				return solidFaceData.Length;
			}
		}

		public virtual int SolidNormalCount
		{
			get
			{
				checkSolidMeshData();
				return solidNormalData.Length / 3;
			}
		}

		public virtual FloatArray SolidNormalData
		{
			get
			{
				checkSolidMeshData();
				return new FloatArray(solidNormalData);
			}
		}

		protected float[] SolidNormalDataInternal
		{
			get { return solidNormalData; }
			set { solidNormalData = value; }
		}

		public virtual int SolidVertexCount
		{
			get
			{
				checkSolidMeshData();
				return solidVertexData.Length / 3;
			}
		}

		public virtual FloatArray SolidVertexData
		{
			get
			{
				checkSolidMeshData();
				return new FloatArray(solidVertexData);
			}
		}

		public virtual float[] SolidVertexDataInternal
		{
			get { return solidVertexData; }
			set { solidVertexData = value; }
		}

		/// <summary>
		/// Extents computed from the analytical description of the figure, or null if
		/// the figure has none.
		/// </summary>
		public virtual ExtentUV ExtentsFromAnalyticalData
		{
			get { return null; }
		}

		public virtual bool DoubleSided
		{
			get { return true; }
		}

		public virtual bool Open
		{
			get { return !isClosed(); }
		}

		public virtual bool Polygon
		{
			// More than three vertices, for example a closed triangle with its repeated end
			// vertex.
			get { return VertexCount > 3; }
		}

		public virtual bool BSpline
		{
			get { return this is BSplineCurveUV; }
		}

        /// <summary>
        /// Returns an equivalent CircularFigureUV of this curve -- if it exists.
        /// </summary>
        /// <returns> The CircularFigureUV of this curve -- if it exists. Otherwise null.
        ///  </returns>
		public virtual CircularFigureUV getEquivalentCircularFigure()
		{
			try
			{
				CircularFigureUV circularFigureUV = null;
				PointUV start = this.Start;

				/* Open curves are sampled between their ends, closed curves up to
				*  about 2/3 of their parametric range */
				double par1;
				double par2;
				PointUV end;
				if (!isClosed())
				{
					par1 = getParameterAtPoint(this.Start);
					par2 = getParameterAtPoint(this.End);
					end = End;
				}
				else
				{
					double[] parametricRange = ParametricRange;
					par1 = parametricRange[0];
					// A closed curve starts and ends at the same point, so it is sampled only up
					// to about 2/3 of its range. This keeps the three points for the circle
					// distinct.
					par2 = 0.6666666 * parametricRange[1];
					end = getParametricPoint(par2);
				}

				PointUV middle = getParametricPoint(par1 + (par2 - par1)/2.0);
				// Fits a circle through start, middle and end. Four more samples at 1/5 steps must
				// then lie within 1e-3 of it before the circle is accepted.
				PointUV center = CircularFigureUV.getCenter(start, end, middle);
				if (center != null)
				{
					if (this is EllipticalArcUV || this is BSplineCurveUV)
					{
						bool isRightHand = CircularFigureUV.shouldUseRightHandRule(
							center, end, middle);
						circularFigureUV = new CircularArcUV(center, start, end, isRightHand);
					}
					else if (this is EllipseUV)
					{
						circularFigureUV = new CircleUV(center, start);
					}

					/* Now lets check another four sample points from the parametric
					*  range*/
					PointUV p1 = getParametricPoint(
						par1 + (par2 - par1)/5.0);
					PointUV p2 = getParametricPoint(
						par1 + (2.0*(par2 - par1))/5.0);
					PointUV p3 = getParametricPoint(
						par1 + (3.0*(par2 - par1))/5.0);
					PointUV p4 = getParametricPoint(
						par1 + (4.0*(par2 - par1))/5.0);

					if (p1.isWithinDistance(circularFigureUV, 1.0E-3) &&
						p2.isWithinDistance(circularFigureUV, 1.0E-3) &&
						p3.isWithinDistance(circularFigureUV, 1.0E-3) &&
						p4.isWithinDistance(circularFigureUV, 1.0E-3))
						return circularFigureUV;
					else
						return null;
				}
			}
			catch (Exception)
			{
				return null;
			}
			return null;
		}

        /// <summary>
        /// The holder of this figure's end point; null by default.
        /// </summary>
        /// <returns> This Holder for this figure's end pt
        ///  </returns>
		public virtual IPointHolderUV getEndHolder()
		{
			return null;
		}

		/// <summary>
		/// Reports the end points used to construct this Figure; null by default.
		/// </summary>
		public virtual Sequence EndPoints
		{
			get { return null; }
		}

        
		/// <summary>
		/// This returns the end of the figure. By default it is the start point.
		/// </summary>
		public virtual PointUV End
		{
			get { return this.Start; }
		}

		/// <summary>
		/// Collects the intersections of two figures. Intersections of the second figure's
		/// mesh segments with the first figure are gathered into PointCollectionUVs; points
		/// where segments only touch within tolerance go to the overlap collection.
		/// </summary>
		public static void analyzeIntersections(FigureUV firstFigure, FigureUV secondFigure,
			Sequence intersectionPointsCollection, Sequence overlapPointsCollection)
		{
			// Two lines are resolved directly. A collinear overlap is reported as its two end
			// points, and otherwise at most one crossing is reported.
			if (firstFigure is LineUV && secondFigure is LineUV)
			{
				LineUV overlap = ((LineUV) firstFigure).getOverlap((LineUV) secondFigure);
				if (overlap != null)
				{
					intersectionPointsCollection.add(new PointCollectionUV(overlap.Start, overlap.End));
					return;
				}
				PointUV crossing = ((LineUV) firstFigure).findSegmentIntersection((LineUV) secondFigure);
				if (crossing != null)
				{
					intersectionPointsCollection.add(new PointCollectionUV(crossing));
				}
				return;
			}

			ExtentUV extents = firstFigure.ExtentsFromAnalyticalData;
			if (extents == null)
			{
				extents = firstFigure.Extents;
			}
			double left = extents.lower.u;
			double right = extents.upper.u;
			double top = extents.upper.v;
			double bottom = extents.lower.v;

			float[] vertexData = secondFigure.VertexData.get();
			int lastIndex = vertexData.Length - 3;
			Sequence crossings = new Array();
			Sequence touchings = new Array();

			for (int index = 0; index < lastIndex; index += 3)
			{
				double segmentLeft = min(vertexData[index], vertexData[index + 3]);
				double segmentRight = max(vertexData[index], vertexData[index + 3]);

				// Bounding-box prefilter on u and then on v. Comparisons are inclusive, so boxes
				// that only touch still go on to the exact test.
				if ((left <= segmentRight && left >= segmentLeft)
					|| (right <= segmentRight && right >= segmentLeft)
					|| (segmentLeft <= right && segmentLeft >= left)
					|| (segmentRight <= right && segmentRight >= left))
				{
					double segmentTop = max(vertexData[index + 1], vertexData[index + 3 + 1]);
					double segmentBottom = min(vertexData[index + 1], vertexData[index + 3 + 1]);

					if ((bottom <= segmentTop && bottom >= segmentBottom)
						|| (top <= segmentTop && top >= segmentBottom)
						|| (segmentBottom <= top && segmentBottom >= bottom)
						|| (segmentTop <= top && segmentTop >= bottom))
					{
						PointUV segmentStart = new PointUV(vertexData[index], vertexData[index + 1]);
						PointUV segmentEnd = new PointUV(vertexData[index + 3], vertexData[index + 3 + 1]);
						LineUV segment = new LineUV(segmentStart, segmentEnd);

						Sequence segmentCrossings = new Array();
						Sequence segmentTouchings = new Array();
						analyzeFigureLineIntersections(firstFigure, segment, segmentCrossings, segmentTouchings);

						// Crossings from consecutive mesh segments build up into one collection. A
						// crossing discards pending touch points, because a crossing takes
						// precedence over a near-touch in the same run.
						if (!segmentCrossings.isEmpty())
						{
							IEnumerator it = segmentCrossings.elements();
							while (it.MoveNext())
							{
								PointUV point = (PointUV) it.Current;
								if (!crossings.contains(point))
								{
									crossings.add(point);
								}
							}
							touchings.clear();
						}
						else if (!segmentTouchings.isEmpty())
						{
							// A touch right after a run of crossings ends that run. Touch points
							// gather only when no crossings are pending.
							if (!crossings.isEmpty())
							{
								intersectionPointsCollection.add(new PointCollectionUV(crossings));
								crossings.clear();
							}
							else
							{
								IEnumerator it = segmentTouchings.elements();
								while (it.MoveNext())
								{
									PointUV point = (PointUV) it.Current;
									if (!touchings.contains(point))
									{
										touchings.add(point);
									}
								}
							}
						}
						else if (!crossings.isEmpty())
						{
							intersectionPointsCollection.add(new PointCollectionUV(crossings));
							crossings.clear();
						}
						else if (!touchings.isEmpty())
						{
							overlapPointsCollection.add(new PointCollectionUV(touchings));
							touchings.clear();
						}
					}
				}
				else if (!crossings.isEmpty())
				{
					intersectionPointsCollection.add(new PointCollectionUV(crossings));
					crossings.clear();
				}
				else if (!touchings.isEmpty())
				{
					overlapPointsCollection.add(new PointCollectionUV(touchings));
					touchings.clear();
				}
			}

			// Flushes whatever run is still open after the last segment. Pending crossings take
			// the place of pending touches.
			if (!crossings.isEmpty())
			{
				intersectionPointsCollection.add(new PointCollectionUV(crossings));
				crossings.clear();
				return;
			}
			if (!touchings.isEmpty())
			{
				overlapPointsCollection.add(new PointCollectionUV(touchings));
				touchings.clear();
			}
		}

		/// <summary>
		/// Intersects each mesh segment of the figure with the candidate segment. Segments that
		/// do not cross but come within 0.001 of the candidate contribute an overlap point.
		/// </summary>
		private static void analyzeFigureLineIntersections(FigureUV figure, LineUV candidateLine,
			Sequence intersectionPoints, Sequence overlapPoints)
		{
			double left = min(candidateLine.Start.u, candidateLine.End.u);
			double right = max(candidateLine.Start.u, candidateLine.End.u);
			double top = max(candidateLine.Start.v, candidateLine.End.v);
			double bottom = min(candidateLine.Start.v, candidateLine.End.v);

			float[] vertexData = figure.VertexData.get();
			int lastIndex = vertexData.Length - 3;

			for (int index = 0; index < lastIndex; index += 3)
			{
				double segmentLeft = min(vertexData[index], vertexData[index + 3]);
				double segmentRight = max(vertexData[index], vertexData[index + 3]);

				if ((left <= segmentRight && left >= segmentLeft)
					|| (right <= segmentRight && right >= segmentLeft)
					|| (segmentLeft <= right && segmentLeft >= left)
					|| (segmentRight <= right && segmentRight >= left))
				{
					double segmentTop = max(vertexData[index + 1], vertexData[index + 3 + 1]);
					double segmentBottom = min(vertexData[index + 1], vertexData[index + 3 + 1]);

					if ((bottom <= segmentTop && bottom >= segmentBottom)
						|| (top <= segmentTop && top >= segmentBottom)
						|| (segmentBottom <= top && segmentBottom >= bottom)
						|| (segmentTop <= top && segmentTop >= bottom))
					{
						PointUV segmentStart = new PointUV(vertexData[index], vertexData[index + 1]);
						PointUV segmentEnd = new PointUV(vertexData[index + 3], vertexData[index + 3 + 1]);
						LineUV segment = new LineUV(segmentStart, segmentEnd);

						PointUV crossing = candidateLine.findSegmentIntersection(segment);
						if (crossing != null)
						{
							intersectionPoints.add(crossing);
						}
						else
						{
							// Segments that just miss the candidate still count as touching when
							// their nearer end lies within 0.001 of it. The recorded point is
							// halfway between that end and its projection onto the candidate.
							double startDistance = Math.Abs(segment.Start.distance(candidateLine));
							double endDistance = Math.Abs(segment.End.distance(candidateLine));
							double nearestDistance = min(startDistance, endDistance);
							if (nearestDistance <= 0.001)
							{
								PointUV nearPoint = nearestDistance == startDistance ? segment.Start : segment.End;
								PointUV projection = candidateLine.getProjection(nearPoint);
								overlapPoints.add(PointUV.midPoint(nearPoint, projection));
							}
						}
					}
				}
			}
		}

        /// <summary>
        /// Computes the figures intersection with the input figure as a PointCollectionUV
        /// </summary>
		public virtual Sequence getIntersections(FigureUV that)
		{
			Sequence intersections = new Array();
			Sequence pointCollectionUVs = new Array();
			analyzeIntersections(this, that, pointCollectionUVs, new Array());
			ForwardIterator iterator = pointCollectionUVs.start();
			while (!iterator.atEnd())
			{
				Copying.copy(((PointCollectionUV) iterator.nextElement()).Points, intersections);
			}
			return intersections;
		}

        /// <summary>
		/// Computes locations where this extended infinite line intersects with this figure.
        /// </summary>
        /// <returns> List of intersection points (PointUV). If none, list is empty, never null. </returns>
		public virtual Sequence getInfiniteLineIntersections(LineUV targetLine, double tolerance)
		{
			Sequence innerIntersects = new Array();
			Sequence endPtIntersects = new Array();

			getInfiniteLineMeshIntersections(targetLine, tolerance, innerIntersects, endPtIntersects);

			/* Add the end points that lie on the line.
			 * */
			 if (!endPtIntersects.isEmpty())
			{
				IEnumerator it = endPtIntersects.elements();
				while (it.MoveNext())
				{
					Pair p = (Pair) it.Current;

					/* p's first value is a direction (-1 or 1) paired with a single
					 * end point, or 0 paired with both the start and the end point.
					 * */
					if ((int) p.first != 0)
					{
						PointUV newPoint = (PointUV) p.second;
						innerIntersects.add(newPoint);
					}
					else
					{
						Pair direction = (Pair) p.second;

						PointUV newPoint = (PointUV) direction.first;
						innerIntersects.add(newPoint);

						newPoint = (PointUV) direction.second;
						innerIntersects.add(newPoint);
					}
					
				}
			    
				
			}
			return innerIntersects;
		}

        /// <summary>
		/// Computes locations where the horizontal hatch line intersects with this figure.
        /// </summary>
        /// <returns> List of intersection points (PointUV). If none, list is empty, never null. </returns>
		public Sequence getHatchLineIntersections(LineUV hatchLine, double tolerance)
		{
			Sequence innerIntersects = new Array();
			Sequence endPtIntersects = new Array();

			getHatchLineMeshIntersections(hatchLine, tolerance, innerIntersects, endPtIntersects);

			if (!endPtIntersects.isEmpty())
			{
				IEnumerator it = endPtIntersects.elements();
				while (it.MoveNext())
				{
					Pair p = (Pair) it.Current;

					if ((int) p.first != 0)
					{
						PointUV newPoint = (PointUV) p.second;
						innerIntersects.add(newPoint);
					}
					else
					{
						Pair direction = (Pair) p.second;

						PointUV newPoint = (PointUV) direction.first;
						innerIntersects.add(newPoint);

						newPoint = (PointUV) direction.second;
						innerIntersects.add(newPoint);
					}
				}
			}
			return innerIntersects;
		}

		/// <summary>
		/// Computes locations where the horizontal hatch line crosses the mesh of this figure.
		/// Vertices lying on the hatch line only count when the mesh continues on the other
		/// side of the line; end points of open figures are reported separately, each paired
		/// with a direction.
		/// </summary>
		/// <param name="hatchLine"> the horizontal hatch line </param>
		/// <param name="innerIntersections"> receives the crossing points </param>
		/// <param name="endPointIntersections"> receives end point crossings paired with a direction </param>
		public void getHatchLineMeshIntersections(LineUV hatchLine, double tolerance, Sequence innerIntersections, Sequence endPointIntersections)
		{
			ExtentUV extents = ExtentsFromAnalyticalData;
			if (extents == null)
			{
				extents = Extents;
			}


			double extUpper = extents.upper.v;
			double extLower = extents.lower.v;
			double yHatch = hatchLine.Start.v;

			/* Check the Y Mesh Extent ... if the Figure doesn't reach the hatch line
			 * there are no intersections.
			 * */
			bool goes = false;
			// The figure must reach the hatch line within tolerance. Otherwise nothing is scanned.
			if (Math.Abs(extUpper - yHatch) <= tolerance)
				goes = true;
			else if (Math.Abs(extLower - yHatch) <= tolerance)
				goes = true;
			else if (extUpper > yHatch && extLower < yHatch)
				goes = true;

			if (!goes)
				return;



			float[] mesh = VertexData.get();

			PointUV start = new PointUV(mesh[0], mesh[1]);
			PointUV end = new PointUV(mesh[mesh.Length - 3], (mesh[mesh.Length - 3 + 1]));

			bool startEndTheSame = start.equals(end, tolerance);

			/* We will use this boolean to figure out if we need to continue and check
			 * for end point interesections
			 * */
			bool checkEndTrailers = true;

			int endIndex = mesh.Length - 3 - 3;
			// index of the last vertex
			int vertexCount = mesh.Length - 3;

			for (int i = 0; i <= endIndex; i += 3)
			{
				PointUV _this = new PointUV(mesh[i], mesh[i + 1]);
				PointUV end2 = new PointUV(mesh[i + 3], (mesh[i + 3 + 1]));

				// A vertex lying on the hatch line counts as a crossing only when the nearest
				// vertices off the line, before and after it, lie on opposite sides. Example: v
				// values 2, 0, -1 with the hatch at 0 count once. Values 2, 0, 3 only touch the
				// line and do not count.
				if (Math.Abs(_this.v - yHatch) <= tolerance)
				{
					int realIndex = i;

					/* The first point is the intersection ... we need to look for the
					 * next intersecting point
					 * */
					if (!startEndTheSame)
					{
						/* Go "back" to find out where the prevIndex is on
						 * a real different direction.
						 * */
						int newPreviousIndex = i - 3;


						int? prevDir = null;

						while (newPreviousIndex >= 0)
						{
							double oneYHatch = mesh[newPreviousIndex + 1];
							if (Math.Abs(oneYHatch - yHatch) <= tolerance)
							{
								newPreviousIndex -= 3;
								continue;
							}
							if (oneYHatch > yHatch)
								prevDir = 1;
							else
								prevDir = -1;
							break;
						}


						int newNextIndex = i + 3;

						int? nextDir = null;

						while (newNextIndex <= vertexCount)
						{
							double oneYHatch = mesh[newNextIndex + 1];
							if (Math.Abs(oneYHatch - yHatch) <= tolerance)
							{
								newNextIndex += 3;
								continue;
							}

							if (oneYHatch > yHatch)
								nextDir = 1;
							else
								nextDir = -1;

							/* Now we need to move the current index to the next
							 * index
							 * */
							i = newNextIndex - 3;
							break;
						}

						// The direction is +1 above the line and -1 below it. A direction stays
						// null when no off-line vertex exists on that side.
						if (nextDir != null && prevDir != null && nextDir.Value != prevDir.Value)
						{
							innerIntersections.add(_this);
							continue;
						}
						else if (nextDir == null && prevDir != null)
						{
							/* The rest of the mesh lies on the hatch line, so the
							 * end point is reported with the previous direction.
							 * */
							Pair dir = new Pair(prevDir, end);
							endPointIntersections.add(dir);
							checkEndTrailers = false;
							break;
						}
						else if (prevDir == null && nextDir != null)
						{
							Pair dir = new Pair(nextDir, start);

							endPointIntersections.add(dir);
						}
						else
						{
							Pair newDirs = new Pair(0, new Pair(start, end));

							endPointIntersections.add(newDirs);
							checkEndTrailers = false;
							break;

						}

					}
					else
					{
						/* This is the case where startEndTheSame is TRUE
						 * */

						/* Identify the next point off the hatch line */
						int nextIndex = realIndex + 3;
						int numVertices = mesh.Length - 3;
						// Guards the modulo against a divisor of zero when the mesh has only one
						// vertex.
						if (numVertices != 0) nextIndex = nextIndex % numVertices;

						int? nextDir = null;


						while (nextIndex != realIndex)
						{
							double oneYHatch = mesh[nextIndex + 1];
							if (Math.Abs(oneYHatch - yHatch) <= tolerance)
							{
								nextIndex = (nextIndex + 3) % numVertices;
								continue;
							}
							if (oneYHatch > yHatch) nextDir = 1;
							else nextDir = -1;
							/* Now we need to move the current index to the next
							 * index
							 * */
							i = nextIndex > realIndex ? nextIndex - 3 : endIndex;
							break;

						}

						/* Go "back" to find out where the prevIndex is on
						 * a real different direction.
						 * */
						int? prevDir = null;
						if (nextDir != null)
						{
							int newPreviousIndex = realIndex - 3;


							if (newPreviousIndex < 0) newPreviousIndex += mesh.Length;

							while (newPreviousIndex != realIndex)
							{
								double oneYHatch = mesh[newPreviousIndex + 1];

								if (Math.Abs(oneYHatch - yHatch) <= tolerance)
								{
									newPreviousIndex -= 3;
									if (newPreviousIndex < 0)
										newPreviousIndex += (mesh.Length - 3);
									continue;
								}
								if (oneYHatch > yHatch)
								{
									prevDir = 1;
									break;
								}
								prevDir = -1;
								break;
							}
						}

						// Every vertex lies on the line, so no crossing can be decided and the
						// scan stops.
						if (nextDir == null || prevDir == null)
						{
							checkEndTrailers = false;
							break;
						}

						if (nextDir != prevDir)
							innerIntersections.add(_this);


					}
				}
				else if (Math.Abs(end2.v - yHatch) <= tolerance)
				{
					/* We don't need to do anything here ... the next vertex will
					 * catch it.
					 * */
				}
				else
				{
					if ((_this.v > yHatch && end2.v < yHatch) || (_this.v < yHatch && end2.v > yHatch))
					{
						// Linear interpolation along the segment. Example: (0,1) to (4,-1) with
						// the hatch at v=0 gives ratio 0.5 and u=2.
						double ratio = (yHatch - _this.v)/(end2.v - _this.v);
						double xPoint = _this.u + ratio*(end2.u - _this.u);
						PointUV newAbs = new PointUV(xPoint, yHatch);
						innerIntersections.add(newAbs);
					}
				}
			}


			/* For an open figure whose end lies on the hatch line, report the end
			 * point with the direction of the last vertex off the line.
			 * */

			if (checkEndTrailers)
			{
				// Only open figures can end on the line without a following segment. Closed
				// figures are already handled by the wrap-around logic.
				if (!startEndTheSame)
				{
					if (Math.Abs(end.v - yHatch) <= tolerance)
					{
						/* Now we need to identify the previous value for this
						 * end Index 
						 * */
						int prevEndIndex = vertexCount - 3;
						int? prevDir = null;
						while (prevEndIndex >= 0)
						{
							double oneYHatch = mesh[prevEndIndex + 1];
							if (Math.Abs(oneYHatch - yHatch) <= tolerance)
							{
								prevEndIndex -= 3;
								continue;
							}
							if (oneYHatch > yHatch)
							{
								prevDir = 1;
							}
							else prevDir = -1;
							break;
						}
						if (prevDir != null)
						{
							Pair dir = new Pair(prevDir, end);
							endPointIntersections.add(dir);
						}
					}
				}
			}
		}

		/// <summary>
		/// The same scan as the hatch version, but for any line. The side of a vertex comes from
		/// the sign of its signed distance to the line, and zero or above counts as +1.
		/// </summary>
		public void getInfiniteLineMeshIntersections(LineUV targetLine, double tolerance, Sequence innerIntersections,
			Sequence endPointIntersections)
		{

			ExtentUV extents = ExtentsFromAnalyticalData;
			if (extents == null)
			{
				extents = Extents;
			}
			ExtentUV lineExtents = targetLine.Extents;
			if (!extents.overlaps(lineExtents))
			{
				return;
			}

			float[] meshData = VertexData.get();
			// At least two vertices (6 floats) are needed to form a segment.
			if (meshData.Length < 6)
			{
				return;
			}

			PointUV start = new PointUV(meshData[0], meshData[1]);
			PointUV end = new PointUV(meshData[meshData.Length - 3], meshData[meshData.Length - 3 + 1]);

			bool startEndTheSame = start.equals(end, tolerance);

			/* We will use this boolean to figure out if we need to continue and check
			 * for end point interesections
			 * */
			bool checkEndTrailers = true;

			int endIndex = meshData.Length - 3 - 3;
			// index of the last vertex
			int vertexCount = meshData.Length - 3;

			for (int i = 0; i <= endIndex; i += 3)
			{
				PointUV _this = new PointUV(meshData[i], meshData[i + 1]);
				PointUV end2 = new PointUV(meshData[i + 3], (meshData[i + 3 + 1]));

				if (Math.Abs(_this.distance(targetLine)) <= tolerance)
				{
					int realIndex = i;

					/* The first point is the intersection ... we need to look for the
					 * next intersecting point
					 * */
					if (!startEndTheSame)
					{

						/* Go "back" to find out where the prevIndex is on
						 * a real different direction.
						 * */
						int newPreviousIndex = i - 3;


						int? prevDir = null;

						while (newPreviousIndex >= 0)
						{

							double elemX = meshData[newPreviousIndex];
							double elemY = meshData[newPreviousIndex + 1];

							PointUV backwards = new PointUV(elemX, elemY);

							double dist = backwards.distance(targetLine);
							if (Math.Abs(dist) <= tolerance)
							{
								newPreviousIndex -= 3;
								continue;
							}
							if (dist >= 0)
								prevDir = 1;
							else
								prevDir = -1;
							break;
						}


						/* Go "forward" to find out where the nextIndex is on a real
						 * different direction.
						 * */
						int newNextIndex = i + 3;


						int? nextDir = null;

						while (newNextIndex <= vertexCount)
						{

							double elemX = meshData[newNextIndex];
							double elemY = meshData[newNextIndex + 1];

							PointUV forwards = new PointUV(elemX, elemY);

							double dist = forwards.distance(targetLine);
							if (Math.Abs(dist) <= tolerance)
							{
								newNextIndex += 3;
								continue;
							}

							if (dist >= 0)
								nextDir = 1;
							else
								nextDir = -1;
							/* Now we need to move the current index to the next
							 * index
							 * */
							i = newNextIndex - 3;
							break;
						}

						if ((nextDir != null && prevDir != null) && nextDir != prevDir)
						{
							innerIntersections.add(_this);
							continue;
						}
						else if (nextDir == null && prevDir != null)
						{
							/* The rest of the mesh lies on the line, so the
							 * end point is reported with the previous direction.
							 * */
							Pair dir = new Pair(prevDir, end);
							endPointIntersections.add(dir);
							checkEndTrailers = false;
							break;
						}
						else if (prevDir == null && nextDir != null)
						{
							Pair dir = new Pair(nextDir, start);

							endPointIntersections.add(dir);
						}
						else
						{
							Pair newDirs = new Pair(0, new Pair(start, end));

							endPointIntersections.add(newDirs);
							checkEndTrailers = false;
							break;

						}

					}
					else
					{
						/* This is the case where startEndTheSame is TRUE
						 * */

						/* Identify the next point off the line */
						int nextIndex = realIndex + 3;
						nextIndex = (nextIndex)%(meshData.Length - 3);

						int? nextDir = null;


						while (nextIndex != realIndex)
						{

							double elemX = meshData[nextIndex];
							double elemY = meshData[nextIndex + 1];

							PointUV forwards = new PointUV(elemX, elemY);

							double dist = forwards.distance(targetLine);
							if (Math.Abs(dist) <= tolerance)
							{
								nextIndex = (nextIndex + 3)%(meshData.Length - 3);
								continue;
							}
							if (dist >= 0) nextDir = 1;
							else nextDir = -1;
							/* Now we need to move the current index to the next
							 * index
							 * */
							i = nextIndex > realIndex ? nextIndex - 3 : endIndex;
							break;

						}

						/* Go "back" to find out where the prevIndex is on
						 * a real different direction.
						 * */
						int? prevDir = null;
						if (nextDir != null)
						{
							int newPreviousIndex = realIndex - 3;


							if (newPreviousIndex < 0) newPreviousIndex += meshData.Length;

							while (newPreviousIndex != realIndex)
							{

								double elemX = meshData[newPreviousIndex];
								double elemY = meshData[newPreviousIndex + 1];

								PointUV backwards = new PointUV(elemX, elemY);

								double dist = backwards.distance(targetLine);

								if (Math.Abs(dist) <= tolerance)
								{
									newPreviousIndex -= 3;
									if (newPreviousIndex < 0)
										newPreviousIndex += (meshData.Length - 3);
									continue;
								}
								if (dist >= 0)
								{
									prevDir = 1;
									break;
								}
								prevDir = -1;
								break;
							}
						}

						if (nextDir == null || prevDir == null)
						{
							checkEndTrailers = false;
							break;
						}

						if (nextDir != prevDir)
							innerIntersections.add(_this);

					}
				}
				else if (Math.Abs(end2.distance(targetLine)) <= tolerance)
				{
					/* We don't need to do anything here ... the next vertex will
					 * catch it.
					 * */
				}
				else
				{
					LineUV newLine = new LineUV(_this, end2);

					PointUV point = targetLine.findIntersection(newLine);
					// findIntersection treats the lines as unbounded, so the point must also lie
					// within the mesh segment.
					if ((point != null) && point.isWithinLine(newLine))
					{
						innerIntersections.add(point);
					}
				}
			}

			if (checkEndTrailers)
			{
				if (!startEndTheSame)
				{
					if (Math.Abs(end.distance(targetLine)) <= tolerance)
					{
						/* Now we need to identify the previous value for this
						 * end Index 
						 * */
						int prevEndIndex = vertexCount - 3;
						int? prevDir = null;
						while (prevEndIndex >= 0)
						{

							double elemX = meshData[prevEndIndex];
							double elemY = meshData[prevEndIndex + 1];

							PointUV prev = new PointUV(elemX, elemY);

							double dist = prev.distance(targetLine);
							if (Math.Abs(dist) <= tolerance)
							{
								prevEndIndex -= 3;
								continue;
							}
							if (dist >= 0)
							{
								prevDir = 1;
							}
							else prevDir = -1;
							break;
						}
						if (prevDir != null)
						{
							Pair dir = new Pair(prevDir, end);
							endPointIntersections.add(dir);
						}
					}
				}
			}
		}

		/// <summary>
		/// Intersects this Figure with the given line and optionally sorts the results by
		/// their distance from the start of the line.
		/// </summary>
		/// <param name="line"> the line with which to intersect this Figure.
		/// </param>
		/// <returns> a Sequence of points on this Figure that are intersections with the line. </returns>

		public virtual Sequence getIntersectionsWithLine(LineUV line, bool sort)
		{
			Sequence points = new Array();
			Sequence pointCollectionUVs = new Array();
			analyzeIntersections(this, line, pointCollectionUVs, new Array());
			ForwardIterator iterator = pointCollectionUVs.start();
			while (!iterator.atEnd())
			{
				Copying.copy(((PointCollectionUV) iterator.nextElement()).Points, points);
			}

			if (sort)
				Sorting.sort(points, new DistanceSortPredicate(line.Start));
			return points;
		}

        /// <summary>
        /// Finds the "Major Radius" point.
        /// </summary>
        /// <returns> the point of the major radius. </returns>
		public virtual PointUV MajorRadiusPoint
		{
			get { return null; }
		}

		public virtual PointUV getMidpoint()
		{
			return null;
		}

        /// <summary>
        /// Finds the "Minor Radius" point.
        /// </summary>
        /// <returns> the point of the minor radius. </returns>
		public virtual PointUV MinorRadiusPoint
		{
			get { return null; }
		}

		public virtual IPointHolderUV getNearestEndHolder(PointUV testPoint)
		{
			IPointHolderUV startHolder = getStartHolder();
			IPointHolderUV endHolder = getEndHolder();

			if (startHolder == null)
			{
				return null;
			}
			if (endHolder == null)
			{
				return null;
			}

			if (testPoint.distance(startHolder.getPoint())
				< testPoint.distance(endHolder.getPoint()))
			{
				return startHolder;
			}
			else
			{
				return endHolder;
			}
		}
		
		/// <param name="distance"> the distance to create the offset from this figure
		///  </param>
		/// <param name="isOutside"> is the offset created from the outer contour of this figure </param>
		/// <returns> a new polyline offset from this figure's mesh by the given distance. </returns>
		
		public virtual FigureUV getOffsetFigure(double distance, bool isOutside)
		{
			float[] vertexData = VertexData.get();

			PolyLineUV polyl = new PolyLineUV();

			/* Offset to the other side when not outside
			*/
			if (!isOutside)
				distance = - distance;

			/*
			* We need to fake out the prevLine, otherwise the if-statement in the
			* loop will fail, since it will be a null object.
			* */
			LineUV prevLine = new LineUV(PointUV.ORIGIN_UV, PointUV.ORIGIN_UV);
			LineUV firstLine = prevLine;

			bool first = true;

			double length;

			int endIndex = vertexData.Length - 3;

			PointUV prevEnd = new PointUV(vertexData[0], vertexData[1]);
			for (int i = 3; i <= endIndex; i += 3)
			{
				PointUV end = new PointUV(vertexData[i], vertexData[i + 1]);

				length = prevEnd.distance(end);

				if (length > Double.MinValue)
				{

					AngleUV angle = prevEnd.findAngle(end);

					// Subtracting a right angle from the segment direction gives the normal that a
					// positive distance offsets along.
					angle = angle.subtract(AngleUV.HALF_PI);

					double xdelta = distance * angle.Cosine;
					double ydelta = distance * angle.Sine;

					PointUV firstStart_new = new PointUV(prevEnd.u + xdelta, prevEnd.v + ydelta);
					PointUV firstEnd_new = new PointUV(end.u + xdelta, end.v + ydelta);

					LineUV newLine = new LineUV(firstStart_new, firstEnd_new);

					prevEnd = end;

					if (first)
					{
						firstLine = newLine;
						first = false;
					}
					else
					{
						// Consecutive offset lines are joined where they intersect. Parallel lines
						// have no intersection, so the new line's start is used instead.
						PointUV intersection = newLine.findIntersection(prevLine);
						if (intersection == null)
						{
							intersection = newLine.Start;
						}
						polyl.addTail(intersection);
					}
					prevLine = newLine;
				}
			}

			// A closed figure joins the last offset line to the first one at their intersection,
			// which becomes both head and tail. An open figure keeps the free outer ends.
			if (this.isClosed())
			{
				PointUV intersect = firstLine.findIntersection(prevLine);
				if (intersect == null)
				{
					intersect = prevLine.End;
				}
				polyl.addHead(intersect);
				polyl.addTail(intersect);
			}
			else
			{
				polyl.addHead(firstLine.Start);
				polyl.addTail(prevLine.End);
			}

			return polyl;
		}

        /// <summary>
        /// Reports whether any open figure has extents larger than the geometric tolerance.
        /// </summary>
		public virtual bool hasNonDegenerateOpenFigures()
		{
			ForwardIterator iter = OpenFigures.start();

			while(!iter.atEnd())
			{
				ExtentUV extents = ((FigureUV)iter.get()).Extents;
				double height = extents.upper.distance(extents.lower);
				// Figures whose extents diagonal is NaN, infinite or below 1e-6 count as
				// degenerate.
				if (!(double.IsNaN(height) || double.IsInfinity(height) || height < 1.0E-6))
				{
					return true;
				}
				iter.advance();
			}
			return false;
		}

		/// <param name="candidatePoint"> any point in the Figure
		///  </param>
		/// <returns> the parameter of the given point within the parametric range of this Figure. </returns>
		
		public virtual double getParameterAtPoint(PointUV candidatePoint)
		{
			return 0;
		}

		/// <param name="parameter"> any legal value for this Figure
		///  </param>
		/// <returns> the point of the figure at given parameter </returns>
		
		public virtual PointUV getParametricPoint(double parameter)
		{
			return null;
		}

        /// <summary>
        /// List of figures within this figure that are open; empty by default.
        /// </summary>
		public virtual Sequence OpenFigures
		{
			get { return new Array(); }
		}

        /// <summary>
        /// List of the holders of the points used to construct this figure; null by default.
        /// </summary>
		public virtual Sequence getPointHolders()
		{
			return null;
		}

		/// <summary>
		/// Adds this figure, or the figures a composite figure is made of, to the given list.
		/// </summary>
		public void getRecursiveFigures(Sequence constituentFigures)
		{
			if (this is CompositeFigureUV)
			{
				((CompositeFigureUV) this).getRecursiveFigures(constituentFigures, null);
				return;
			}
			constituentFigures.add(this);
		}

		/// <summary>
		/// The start point of this figure; null by default.
		/// </summary>
		public virtual PointUV Start
		{
			get { return null; }
		}

		/// <summary>
		/// This returns the StartAngle if defined for this Figure, otherwise this returns null.
		/// </summary>
		/// <returns> An AngleUV that defines what the start angle of this Figure is, otherwise
		/// null </returns>
		
		public virtual AngleUV StartAngle
		{
			get { return null; }
		}

		public virtual IPointHolderUV getStartHolder()
		{
			return null;
		}

		/// <summary>
		/// This returns the EndAngle if defined for this Figure, otherwise this returns null.
		/// </summary>
		/// <returns> An AngleUV that defines what the end angle of this Figure is, otherwise
		/// null </returns>
		
		public virtual AngleUV EndAngle
		{
			get { return null; }
		}

		/// <summary>
		/// The distance from the given extents to the center of this figure; 0 by default.
		/// </summary>
		/// <param name="figureExtents"> the starting extents
		/// </param>
		public virtual double getLengthFromExtentsToCenter(ExtentUV figureExtents)
		{
			return 0;
		}

		/// <summary>
		/// Builds the translation that undoes the offsets of the non-exclusive clippers whose
		/// offset clipping figure contains this figure.
		/// </summary>
		/// <param name="clipperSet">
		/// </param>
		public TransformUV getUnclippedTransform(Sequence clipperSet)
		{
			TransformUV result = TransformUV.IDENTITY_TRANSFORM;
			try
			{
				if (clipperSet != null && !(clipperSet.isEmpty()))
				{
					ForwardIterator iterator = clipperSet.start();
					while (iterator.hasMoreElements())
					{
						Object _enum = iterator.nextElement();
						if (_enum is ViewClipper)
						{
							ViewClipper clipper = (ViewClipper) _enum;
							if (!clipper.Exclusive)
							{
								PointUV newPoint = clipper.OffsetPoint;
								FigureUV copiedClippingFigure = clipper.ClippingFigure.copy();
								copiedClippingFigure.applyTransform(TransformUV.newTranslation(newPoint.u, newPoint.v));
								if (isInsideExtents(copiedClippingFigure.Extents))
								{
									// Adds the inverse translation of each non-exclusive clipper
									// whose offset clipping region contains this figure. The
									// result is therefore never null.
									result = result.multiply(TransformUV.newTranslation(-1.0 * newPoint.u, -1.0 * newPoint.v));
								}
							}
						}
					}
				}
			}
			catch (System.Exception)
			{
				// doesn't matter - don't ever return null...
			}
			return result;
		}

		/// <summary>
		/// Reports whether this FigureUV defines a midpoint.
		/// </summary>
		/// <returns> true if a midpoint is defined. </returns>
		public virtual bool hasMidpoint()
		{
			return false;
		}

		/// <summary>
		/// Is this figure 'closed', i.e. does the mesh end where it starts.
		/// </summary>
		/// <returns> true if it is, otherwise false. </returns>
		
		public virtual bool isClosed()
		{
			float[] data = VertexData.get();
			if (data.Length != 0)
			{
				// A mesh counts as closed when its first and last vertices agree within 1e-6 in u
				// and v. An empty mesh is not closed.
				if ((double)Math.Abs(data[0] - data[data.Length - 3]) <= 1.0E-6)
				{
					if ((double)Math.Abs(data[1] - data[data.Length - 3 + 1]) <= 1.0E-6)
						return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Reports whether the given figure equals this one.
		/// </summary>
		/// <returns> true if they are equal.
		///  </returns>
		public virtual bool isEquivalent(FigureUV figure)
		{
			return Equals(figure);
		}

		/// <param name="extents">
		/// </param>
		/// <returns> true if this figure is completely inside the
		/// bounding rectangle defined by extents.
		///  </returns>
		public virtual bool isInsideExtents(ExtentUV extents)
		{
			ExtentUV thisExtents = this.Extents;
			return extents.includes(thisExtents.upper) && extents.includes(thisExtents.lower);
		}

		/// <param name="extents">
		/// </param>
		/// <returns> true if this figure is intersecting the
		/// bounding rectangle defined by extents.
		///  </returns>
		public virtual bool isIntersectingExtents(ExtentUV extents)
		{
			return !(getIntersections(new RectangleUV(extents)).isEmpty());
		}

		/// <summary>
		/// Reports whether this figure has polyvalent points; false by default.
		/// </summary>
		public virtual bool hasPolyvalentPoints()
		{
			return false;
		}

		public virtual bool isPointInFigure(PointUV point)
		{
			return isPointInFigure(point, isClosed());
		}

		public virtual bool isPointInFigure(PointUV point, bool isClosed)
		{
			return isPointInFigure(point, isClosed, Extents);
		}

		/// <summary>
		/// Reports whether the figure follows the right hand rule.
		/// </summary>
		/// <returns> true if the figure is right-handed.
		/// </returns>
		public virtual bool isRightHandRule()
		{
			return true;
		}

		public virtual void modifyFigure(PointUV referencePoint)
		{
		}

		/// <summary>
		/// Applies the function to this figure.
		/// </summary>
		public virtual void processPrimitives(IFigureFunctionUV function)
		{
			function.execute(this);
		}




		public virtual PointUV getNearestPointOnFigure(PointUV dstPoint)
		{
			return getNearestPointOnFigure(dstPoint, isClosed());
		}

		public virtual PointUV getNearestPointOnFigure(PointUV dstPoint, bool isClosed)
		{
			return getNearestPointOnFigure(dstPoint, isClosed, Extents);
		}


		/// <summary>
		/// Writes a diagnostic line for this figure; subclasses are expected to override it.
		/// </summary>
		public virtual void debugDump(String prefix)
		{
			if (prefix == null)
				prefix = "";
			Console.WriteLine(prefix
				+ "FigureUV.debugDump(" + ApplicationContext.getShortClassNameAndHash(this)
				+ ")");
			prefix += "   ";
			Console.WriteLine(prefix
				+ GetType()
				+ ".debugDump() NOT IMPLEMENTED");
		}

		/// <summary>
		/// Resets all the cached state in the mesh.  This is usually done when points change on a Figure.
		/// This includes the extents, the polygon properties and the solid face data. </summary>
		public override void resetCachedData()
		{
			base.resetCachedData();

			// A null face array makes checkSolidMeshData regenerate the solid mesh. The vertex and
			// normal arrays are replaced at that point.
			solidFaceData = null;
			arePolygonPropertiesReady = false;
			meshExtents = null;
		}

		/// <summary>
		/// Get a set of the signatures of this figure.
		/// </summary>
		/// <returns> a set of signatures for this figure. </returns>
		public virtual HashSet getFigureSignitures()
		{
			HashSet signatures = new HashSet();
			signatures.add(Signature);
			return signatures;
		}

		/// <summary>
		/// Clears this figure's signature.
		/// </summary>
		public virtual void clearFigureSignitures()
		{
			Signature = null;
		}

		/// <summary>
		/// Produce a new Figure reference, copying meshData and the cached polygon properties. </summary>
		/// <returns> a copy of the figure.
		/// </returns>
		/// <exception cref="LRuntimeException"> wraps any exception raised while copying.
		/// </exception>
		public virtual FigureUV copy()
		{
			try
			{
				FigureUV copy = (FigureUV) Clone();
				cloneMeshData(copy);
				// Copies the cached polygon properties too, so the copy does not recompute them.
				copy.meshExtents = meshExtents;
				copy.centroid = centroid;
				copy.area = area;
				copy.isClockwiseValue = isClockwiseValue;
				copy.arePolygonPropertiesReady = arePolygonPropertiesReady;
				return copy;
			}
			catch (Exception e)
			{
				throw new LRuntimeException(e);
			}
		}

        /// <summary>
        /// Computes the figure resulting from clipping the given FigureUV with respect to "this" FigureUV.
        /// </summary>
		public FigureUV clipFigure(FigureUV figureToBeClipped)
		{
			/* Build our DoublyLinkedList of CompositeFigureUV */
			CompositeFigureUV results = new CompositeFigureUV();
			results = figureToBeClipped.addClipResult(this, results, isClosed(), Extents);
			return results;
		}

		/// <summary>
		/// Clips two closed figures against each other's meshes and collects the
		/// resulting segments into a composite figure.
		/// </summary>
		public static CompositeFigureUV clipFigureMeshes(FigureUV firstClosedFigure,
			FigureUV secondClosedFigure)
		{
			Sequence firstClipped = firstClosedFigure.clipFigureMeshDataToMeshData(secondClosedFigure, 1.0E-6);
			Sequence secondClipped = secondClosedFigure.clipFigureMeshDataToMeshData(firstClosedFigure, 1.0E-6);

			CompositeFigureUV interimResults = new CompositeFigureUV();

			IEnumerator firstClippedFigures = firstClipped.elements();
			while (firstClippedFigures.MoveNext())
			{
				LineUV interimLine = (LineUV) firstClippedFigures.Current;
				interimResults.addFigure(interimLine);
			}

			firstClippedFigures = secondClipped.elements();
			while (firstClippedFigures.MoveNext())
			{
				LineUV interimLine = (LineUV) firstClippedFigures.Current;
				interimResults.addFigure(interimLine);
			}

			CompositeFigureUV results = new CompositeFigureUV();

			// When neither figure clipped the other, an empty composite is returned.
			if (firstClipped.isEmpty() && secondClipped.isEmpty())
			{
				return results; /* Must have been degenerate.*/
			}
			results.addFigure(interimResults);

			return results;
		}

        /// <summary>
        /// Helper method to actually do the work of clipping a closed figure by a closed figure.
        /// </summary>
		private Sequence clipFigureMeshDataToMeshData(
			FigureUV clippingTargetFigure,
			double tolerance)
		{
			Array clipResults = new Array();
			ExtentUV extents = Extents;

            // Grows the extents by 5 percent so that target segments ending exactly on the
            // boundary still overlap and get clipped.
            extents = extents.expandAsPercentage(0.05);
			Array targets = new Array();

			if (clippingTargetFigure is CompositeFigureUV)
			{
				((CompositeFigureUV) clippingTargetFigure).getRecursiveFigures(targets, null);
			}
			else
			{
				targets.add(clippingTargetFigure);
			}

			IEnumerator targetFigures = targets.elements();
			
			int item = 0;
			while (targetFigures.MoveNext())
			{
				FigureUV targetFigure = (FigureUV) targetFigures.Current;
				item++;
				float[] vertexData = targetFigure.VertexData.get();
				int lastIndex = vertexData.Length - 3;

				for (int index = 0; index < lastIndex; index += 3)
				{
					PointUV startUV = new PointUV(vertexData[index], vertexData[index + 1]);
					PointUV endUV = new PointUV(vertexData[index + 3], vertexData[index + 3 + 1]);

					LineUV currentLine = new LineUV(startUV, endUV);

					ExtentUV lineExtents = currentLine.Extents;
					if (extents.overlaps(lineExtents))
					{
						LineUV limitedLine = currentLine.boundToExtent(extents);
						if (limitedLine != null)
						{
							Sequence intercepts = getInfiniteLineIntersections(limitedLine, tolerance);
							Array parameters = new Array();

							IEnumerator enumIntercepts = intercepts.elements();
							while (enumIntercepts.MoveNext())
							{
								PointUV intercept = (PointUV) enumIntercepts.Current;

								double parameter = limitedLine.getParameterAtPointOnLine(intercept);

								parameters.pushBack(new Pair(parameter, intercept));
							}

							if (!parameters.isEmpty())
							{
								//sorting the collection

								Sorting.sort(parameters, new ParameterSortPredicate());

								double leftPara = limitedLine.getParameterAtPointOnLine(startUV);
								double rightPara = limitedLine.getParameterAtPointOnLine(endUV);

								// The sorted intercepts are taken in pairs as (entry, exit)
								// intervals along the line. An odd last intercept is ignored.
								for (int i = 1; i < parameters.size(); i += 2)
								{
									Pair leftPair = (Pair) parameters.at(i - 1);
									Pair rightPair = (Pair) parameters.at(i);

									double lesserPara = (double) leftPair.first;
									double greaterPara = (double) rightPair.first;

									PointUV segmentStart = null;
									PointUV segmentEnd = null;

									// Clamps each interval to the original segment. An interval
									// end outside the segment is replaced by the segment's own end
									// point. Intervals that miss the segment are dropped.
									if ((leftPara >= lesserPara) && (leftPara <= greaterPara))
									{
										segmentStart = startUV;
									}
									else if ((lesserPara >= leftPara) && (lesserPara <= rightPara))
									{
										segmentStart = (PointUV) leftPair.second;
									}

									if ((rightPara >= lesserPara) && (rightPara <= greaterPara))
									{
										segmentEnd = endUV;
									}
									else if ((greaterPara >= leftPara) && (greaterPara <= rightPara))
									{
										segmentEnd = (PointUV) rightPair.second;
									}

									if ((segmentStart != null) && (segmentEnd != null))
									{
										clipResults.pushBack(new LineUV(segmentStart, segmentEnd));
									}
								}
							}
						}
					}
				}
			}
			return clipResults;
		}

		/// <summary>
		/// Clips this figure with every figure of the clip set. Non-exclusive ViewClippers clip
		/// and offset the figure; exclusive ViewClippers clip the combined result afterwards.
		/// </summary>
		/// <param name="clipSet"> clipSet of Figures (usually ViewClippers)
		/// </param>
		/// <returns>					 the clipped Figure
		/// </returns>

		public virtual FigureUV clipByFigureSet(Sequence clipSet)
		{
			if (clipSet == null || clipSet.isEmpty())
			{
				return this;
			}

			Sequence viewClippers = new Array();
			CompositeFigureUV results = new CompositeFigureUV();

			ForwardIterator iterator = clipSet.start();
			while (iterator.hasMoreElements())
			{
				Object nextObject = iterator.nextElement();
				if (nextObject is ViewClipper)
				{
					ViewClipper clipper = (ViewClipper) nextObject;
					if (clipper.Exclusive)
					{
						viewClippers.add(clipper);
					}
					else
					{
						// Non-exclusive clippers clip first and then shift the result by their
						// offset.
						FigureUV clippedFigure = clipper.ClippingFigure.clipFigure(this);
						clippedFigure.applyTransform(clipper.OffsetTransform);
						results.addFigure(clippedFigure);
					}
				}
				else if (nextObject is FigureUV)
				{
					results.addFigure(((FigureUV) nextObject).clipFigure(this));
				}
			}

			// if no figures remain, keep this figure
			if (results.Figures.isEmpty())
			{
				results.addFigure(this);
			}

			// now clip to the exclusive clippers
			iterator = viewClippers.start();
			while (iterator.hasMoreElements())
			{
				results = (CompositeFigureUV) ((ViewClipper) iterator.nextElement()).ClippingFigure.clipFigure(results);
			}

			return results;
		}

		public bool isHiddenByClipperSet(Sequence clipperSet)
		{
			if (clipperSet == null || clipperSet.isEmpty()) return false;

			Sequence viewClippers = new Array();

			bool atLeastOneVisibleClipperSet = false;
			CompositeFigureUV results = new CompositeFigureUV();

			ForwardIterator iterator = clipperSet.start();
			while (iterator.hasMoreElements())
			{
				Object nextObject = iterator.nextElement();
				// we can only handle ViewClippers
				if (nextObject is ViewClipper)
				{
					ViewClipper clipper = (ViewClipper)nextObject;
					if (clipper.Exclusive)
					{
						viewClippers.add(clipper);
					}
					else
					{
						atLeastOneVisibleClipperSet = true;
						FigureUV clippedFigure = clipper.ClippingFigure.clipFigure(this);
						clippedFigure.applyTransform(clipper.OffsetTransform);
						results.addFigure(clippedFigure);
					}
				}

			}
			// When non-exclusive clippers exist and none leave any geometry, the figure is hidden.
			// Without exclusive clippers it is visible.
			if (atLeastOneVisibleClipperSet)
			{
				if (results.Figures.isEmpty())
					return true;
				if (viewClippers.isEmpty())
					return false;
			}
			else
			{
				results.addFigure(this);
			}

			iterator = viewClippers.start();
			while (iterator.hasMoreElements())
			{
				FigureUV clippingFigure = ((ViewClipper)iterator.nextElement()).ClippingFigure;
				Sequence intersections = new Array();
				Sequence overlaps = new Array();
				// Any crossing or near-touch with an exclusive clipping figure counts as visible.
				analyzeIntersections(results, clippingFigure, intersections, overlaps);
				if (intersections.size() > 0 || overlaps.size() > 0)
				{
					return false;
				}
			}
			return true;
		}


		public bool isInsideClipperSet(Sequence clipperSet, bool useClipperTransform = false)
		{
			// With no clippers every figure counts as inside.
			if (clipperSet == null || clipperSet.isEmpty()) return true;
			foreach (Object item in clipperSet)
			{
				if (item is ViewClipper)
				{
					ExtentUV extents = ((ViewClipper)item).ClippingFigure.Extents;
					if (useClipperTransform)
					{
						extents = ((ViewClipper)item).OffsetTransform.transform(extents);
					}
					if (isInsideExtents(extents))
						return true;
				}
			}
			return false;
		}

		public TransformUV getBestBoundingViewClipperTransform(Sequence candidateViewClippers)
		{
			if ((candidateViewClippers == null) || (candidateViewClippers.isEmpty()))
				return null;

			int index = 0;
			int matchIndex = -1;
			double matchDistance = 1000000.0;

			double testDistance;
			
			foreach (Object item in candidateViewClippers)
			{
				if (item is ViewClipper)
				{
					ViewClipper clipper = item as ViewClipper;
					ExtentUV clipperExtents = clipper.ClippingFigure.Extents;
					ExtentUV clipperTransformedExtents = clipper.OffsetTransform.transform(clipperExtents);
					// Among clippers whose transformed region contains this figure, the one whose
					// centre lies nearest to this figure's centre wins.
					if (isInsideExtents(clipperTransformedExtents))
					{
						testDistance = clipperTransformedExtents.Center.distance(this.Extents.Center);
						if (matchIndex < 0)
						{
							matchIndex = index;
							matchDistance = testDistance;
						}
						else if (testDistance < matchDistance)
						{
							matchIndex = index;
							matchDistance = testDistance;
						}
					}
				}
				index++;
			}

			if (matchIndex >= 0)
			{
				return (candidateViewClippers.at(matchIndex) as ViewClipper).OffsetTransform;
            }
            return null;
		}

		public bool isOutsideClipperSet(Sequence clipperSet, bool useClipperTransform = false)
		{
			if (clipperSet != null && !(clipperSet.isEmpty()))
			{
				foreach (Object item in clipperSet)
				{
					if (item is ViewClipper)
					{
						ExtentUV extents = ((ViewClipper)item).ClippingFigure.Extents;
						if (useClipperTransform)
						{
							extents = ((ViewClipper)item).OffsetTransform.transform(extents);
						}
						// Being inside or crossing any clipper region makes the figure not
						// outside. An empty clipper set returns false.
						if (isInsideExtents(extents) || isIntersectingExtents(extents))
							return false;
					}
				}
				return true;
			}
			return false;
		}

		/// <summary>
		/// Clips each mesh segment of this figure with the clipping figure and adds the
		/// resulting lines to the result.
		/// </summary>
		protected internal virtual CompositeFigureUV addClipResult(FigureUV clippingFigure, CompositeFigureUV result,
			bool isClippingFigureClosed, ExtentUV clippingFigureExtents)
		{
			float[] vertexData = VertexData.get();
			int lastIndex = vertexData.Length - 3;

			for (int index = 0; index < lastIndex; index += 3)
			{
				PointUV segmentStart = new PointUV(vertexData[index], vertexData[index + 1]);
				PointUV segmentEnd = new PointUV(vertexData[index + 3], vertexData[index + 3 + 1]);

				ForwardIterator iterator = clippingFigure.clipLineToMeshData(new LineUV(segmentStart, segmentEnd),
					isClippingFigureClosed, clippingFigureExtents).start();
				while (!iterator.atEnd())
				{
					LineUV clippedLine = (LineUV) iterator.get();
					result.addFigure(clippedLine);
					iterator.advance();
				}
			}
			return result;
		}

		/// <summary>
		/// Generate our mesh data when it is really asked for -- not at construction.
		/// Degenerate figures get an empty mesh.
		/// </summary>
		protected internal override void checkMeshData()
		{
			if (!MeshReady)
			{
				if (Degenerate)
				{
					// Degenerate figures get an empty mesh instead of generated data.
					buildEmptyMesh();
				}
				else
				{
					generateMeshData();
				}
			}
		}

		/// <summary>
		/// Generates the solid face and normal data for this figure if it does not exist yet.
		/// </summary>
		protected internal virtual void checkSolidMeshData()
		{
			if (solidFaceData == null)
			{
				generateSolidMeshData();
			}
		}

		/// <summary>
		/// This method generates the normal and face data for this figure as a fan of
		/// triangles over the mesh vertices. If the mesh data has not already been
		/// calculated, it is constructed here.
		/// </summary>
		protected internal virtual void generateSolidMeshData()
		{
			checkMeshData();

			solidVertexData = VertexData.get();
			int dataLength = solidVertexData.Length;
			int vertexCount = dataLength / 3;
			if (dataLength == 0)
			{
				solidVertexData = new float[0];
				solidNormalData = new float[0];
				// An empty face list is a single 0 terminator. It is also non-null, so
				// checkSolidMeshData does not regenerate it on every call.
				solidFaceData = new int[1];
				return;
			}
			// if the last point is a repeat of the first, ignore it (mesh is closed).
			if (solidVertexData[0] == solidVertexData[dataLength - 3] && solidVertexData[1] == solidVertexData[dataLength - 2] && solidVertexData[2] == solidVertexData[dataLength - 1])
			{
				vertexCount--;
			}
			if (vertexCount < 2)
			{
				solidVertexData = new float[0];
				solidNormalData = new float[0];
				solidFaceData = new int[1];
				return;
			}
			// Face data is a triangle fan from vertex 0. Each face is a count of 3 followed by
			// three (vertex, normal) index pairs, and a final 0 ends the list. Example: 5 distinct
			// vertices give 3 faces and 7*3+1 = 22 ints.
			solidFaceData = new int[7 * (vertexCount - 2) + 1];
			int fp = 0;
			for (int i = 0; i < vertexCount - 2; i++)
			{
				solidFaceData[fp++] = 3;
				// With exactly 3 vertices the single face uses i (which is 0) as its first index,
				// so it matches the fan case.
				if (vertexCount < 4)
				{
					solidFaceData[fp++] = i;
					solidFaceData[fp++] = i;
				}
				else
				{
					solidFaceData[fp++] = 0;
					solidFaceData[fp++] = 0;
				}
				solidFaceData[fp++] = i + 2;
				solidFaceData[fp++] = i + 2;
				solidFaceData[fp++] = i + 1;
				solidFaceData[fp++] = i + 1;
			}
			solidFaceData[7 * (vertexCount - 2)] = 0;

			// calculate the normal vectors
			solidNormalData = new float[solidVertexData.Length];
			for (int i = 0; i < solidVertexData.Length; i++)
			{
				// Every normal is (0,0,1), one per vertex in the vertex data, because the figure
				// is flat in the UV plane.
				solidNormalData[i] = (float)(((i + 1) % 3) == 0 ? 1 : 0);
			}
		}

		/// <summary>
		/// Checks whether this closed figure contains the point by counting the
		/// intersections of a ray leaving the extents.
		/// </summary>
		protected internal virtual bool isPointInFigure(
			PointUV point,
			bool isClosed,
			ExtentUV extents)
		{
			if (!isClosed)
			{
				// Open figures have no inside and always answer false.
				return false;
			}

			if (!extents.includes(point))
			{
				return false;
			}

			//The following algorithm assumes a closed polygon.
			VectorUV vectorToCenter = extents.Center.subtract(point).asVector();

			VectorUV direction = vectorToCenter.normalize();
			PointUV outsidePoint = extents.Center.offset(direction.scale(extents.Height + extents.Width));

			LineUV segment = new LineUV(point, outsidePoint);

			if ((getIntersectionsWithLine(segment, false)).size() % 2 > 0)
			{
				return true; // an odd number of intersections means "inside".
			}
			return false;
		}


		/// <summary>
		/// Default behavior is to return null.
		/// </summary>
		protected internal virtual PointUV getNearestPointOnFigure(PointUV dstPoint, bool isClosed, ExtentUV extents)
		{
			return null;
		}


		protected internal virtual void setSolidMeshData(float[] solidVertexData, float[] solidNormalData, int[] solidFaceData)
		{
			this.solidVertexData = solidVertexData;
			this.solidFaceData = solidFaceData;
			this.solidNormalData = solidNormalData;
		}


		/// <summary>
		/// Clips the line with this figure's mesh and returns the segments of the line
		/// that lie inside this figure.
		/// </summary>
		public Sequence clipLine(LineUV lineToBeClipped)
		{
			return clipLineToMeshData(lineToBeClipped, isClosed(), Extents);
		}

		/// <summary>
		/// Codes describing how two segments relate to each other.
		/// </summary>
		public enum SegmentIntersectCode
		{
			Parallel = 0,
			DoIntersect = 1,
			DoNotInsect = 2,
			Coradial = 3
		}

		private Sequence clipLineToMeshData(LineUV lineToBeClipped, bool isClosed, ExtentUV extents)
		{
			Sequence segments = new Array();

			if (isClosed)
			{
				//must figure out the sense of the intersections
				Sequence intersections = getIntersectionsWithLine(lineToBeClipped, true);

				PointUV lineStart = lineToBeClipped.Start;
				// Ends of the line that are inside the figure are added as extra points, so the
				// sorted list alternates entry and exit. Ends already equal to the first or last
				// intersection are skipped.
				if (intersections.isEmpty() || !lineStart.Equals(intersections.front()))
				{
					if (isPointInFigure(lineStart, isClosed, extents))
					{
						intersections.pushFront(lineStart);
					}
				}

				PointUV lineEnd = lineToBeClipped.End;
				if (intersections.isEmpty() || !lineEnd.Equals(intersections.back()))
				{
					if (isPointInFigure(lineEnd, isClosed, extents))
					{
						intersections.pushBack(lineEnd);
					}
				}

				int size = intersections.size();

				// With fewer than two points the midpoint decides. The whole line is kept only
				// when there are no intersections and the midpoint is inside.
				if (size < 2)
				{
					if (!isPointInFigure(lineToBeClipped.getMidpoint(), isClosed, extents))
					{
						return segments;
					}
					else if (size == 0)
					{
						segments.add(lineToBeClipped);
					}
					return segments;
				}

				// Consecutive points are paired into segments. With an odd count the last point is
				// left over.
				int halfSize = size - 2;
				int indexCounter = 0;

				while (indexCounter <= halfSize)
				{
					PointUV firstPoint = (PointUV) intersections.at(indexCounter++);
					PointUV secondPoint = (PointUV) intersections.at(indexCounter++);
					segments.add(new LineUV(firstPoint, secondPoint));
				}
			}
			return segments;
		}

		/// <summary>
		///  This method is used to update area, centroid, and clockwise properties of a closed figure.
		/// </summary>
		private void updatePolygonProperties()
		{
			/* If we are already ready, just return wuithout re-updating */
			if (arePolygonPropertiesReady && MeshReady) return;

			// The flag is set before the closed check. If the check throws, a later call made
			// while MeshReady is true returns the cached values without checking again.
			arePolygonPropertiesReady = true;

			if (!isClosed())
			{
				throw new System.Exception("Figure is not closed!");
			}

			float[] vertices = VertexData.get();

			int vertexCount = VertexCount;

			// extract the X and Y values of the vertices into separate arrays
			float[] x = new float[vertexCount], y = new float[vertexCount];
			// Vertex data uses a stride of 3 (u, v and a third value). Only u and v are used for
			// the polygon properties.
			for (int i = 0; i < vertexCount; i++)
			{
				x[i] = vertices[3 * i];
				y[i] = vertices[3 * i + 1];
			}

			// implements summation equations to calculate area and centroid
			int j = vertexCount - 1;
			double doubleArea = 0, xSum = 0, ySum = 0, crossProduct;

			for (int i = 0; i < vertexCount; i++)
			{
				// Shoelace sum over edges (j, i), where j is the previous vertex. The sum is twice
				// the signed area, positive for counter-clockwise order. Example: square
				// (0,0),(1,0),(1,1),(0,1),(0,0) gives doubleArea 2, area 1 and centroid (0.5,0.5).
				// The repeated closing vertex adds a zero term.
				crossProduct = x[j]*y[i] - x[i]*y[j];
				doubleArea = doubleArea + crossProduct;
				xSum = xSum + ((x[i] + x[j]) * crossProduct);
				ySum = ySum + ((y[i] + y[j]) * crossProduct);
				j = i;
			}

			// A negative signed area means the vertices run clockwise. A zero area counts as
			// counter-clockwise.
			if (doubleArea < 0)
			{
				isClockwiseValue = true;
			}
			else
			{
				isClockwiseValue = false;
			}

			area = Math.Abs(doubleArea/2);

			// don't create invalid centroid
			if (doubleArea != 0)
			{
				centroid = new PointUV(xSum/(3*doubleArea), ySum/(3*doubleArea));
			}
		}
	} // Close Class
} // Close Package
