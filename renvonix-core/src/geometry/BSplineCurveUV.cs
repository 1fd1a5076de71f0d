/*
 * Represents a planar B-spline curve, optionally rational, in UV space and implements the base
 * class's figure operations on it. The curve is stored as interleaved u,v control points, a knot
 * vector and optional per-point weights. Point evaluation goes through BSplineHelper, and
 * parameterNearPoint (coarse sampling followed by Newton steps) turns points back into parameters
 * for intersections, overlaps, nearest-point and along-path queries. Intersections start from the
 * base class's approximate points and refine them by inserting knots into copies until their
 * control polygons hug the curve, then intersecting those polylines. split, insertKnots and
 * removeKnots rewrite the arrays in place, while the property setters call resetCachedData so mesh
 * and length caches are rebuilt.
 */
using System;
using System.Runtime.CompilerServices;
using com.renvonix.geometry;
using com.renvonix.utils;
using com.objectspace.jgl;
using com.objectspace.jgl.algorithms;
using Array = com.objectspace.jgl.Array;

namespace com.renvonix.geometry
{
	/// <summary>
	/// A curve of degree p with n control points carries n+p+1 knots, and its parameter runs from
	/// the first knot to the last; the along-path methods read mesh-derived segment lengths cached
	/// in lengthData.
	/// </summary>
	public class BSplineCurveUV : SimpleFigureUV, IDataAlongPathUV
	{
		/// <summary>
		/// Polynomial degree p; the order used by the knot algorithms is p+1, and each span is
		/// influenced by p+1 control points.
		/// </summary>
		internal int degree;

		internal bool periodic;

		/// <summary>
		/// When true, End returns Start and parameterNearPoint wraps parameters around the range;
		/// split always clears it.
		/// </summary>
		internal bool closed;

		/// <summary>
		/// Number of control points; controlPoints holds twice this many doubles, and the knot
		/// vector must hold this plus degree plus one values.
		/// </summary>
		private int numControlPoints;

		/// <summary>
		/// True only when the weights array has exactly one entry per control point; each place
		/// that assigns weights recomputes it.
		/// </summary>
		internal bool rational;

		/// <summary>
		/// Interleaved coordinates [u0, v0, u1, v1, ...], so control point i is at indexes 2i and
		/// 2i+1.
		/// </summary>
		internal double[] controlPoints;

		/// <summary>
		/// Per-point weights, read only while rational is true.
		/// </summary>
		internal double[] weights;

		/// <summary>
		/// Non-decreasing knot values; ParametricRange spans knotVector[0] to knotVector[n+p].
		/// </summary>
		internal double[] knotVector;

		/// <summary>
		/// Length of each mesh polyline segment, filled lazily by TotalLength through
		/// getLengthData; null means not yet computed.
		/// </summary>
		private float[] lengthData = null;

		/// <summary>
		/// Sum of lengthData, cached together with it, so it is valid only while lengthData is
		/// non-null.
		/// </summary>
		private double totalMeshLength = 0.0;

		public BSplineCurveUV()
		{
		}

		/// <summary>
		/// Delegates with periodic false and a null knot vector, so a clamped uniform knot vector
		/// is computed from the degree and point count.
		/// </summary>
		public BSplineCurveUV(int degree, bool closed, int numControlPoints, double[] controlPoints, double[] weights) : this(degree, false, closed, numControlPoints, controlPoints, weights, null)
		{
		}

		/// <summary>
		/// The control point and weight arrays are stored by reference, so later changes to the
		/// caller's arrays change this curve.
		/// </summary>
		public BSplineCurveUV(int degree, bool periodic, bool closed, int numControlPoints, double[] controlPoints, double[] weights, double[] knotVector)
		{
			this.degree = degree;
			this.periodic = periodic;
			this.closed = closed;
			this.numControlPoints = numControlPoints;
			this.controlPoints = controlPoints;
			// Without a knot vector, computeKnotVector builds a clamped uniform one; degree 2 with
			// 5 points gives [0,0,0,1,2,3,3,3].
			if (knotVector == null)
				this.knotVector = computeKnotVector(degree, numControlPoints, controlPoints, weights);
			else
				this.knotVector = knotVector;
			// Weights are kept only when there is exactly one per control point; otherwise the
			// curve is treated as non-rational and the weights field stays null.
			if (weights == null || weights.Length != numControlPoints)
			{
				this.rational = false;
			}
			else
			{
				this.rational = true;
				this.weights = weights;
			}
		}

		/// <summary>
		/// Deep copy: every array is cloned, so the new curve can be split or refined without
		/// affecting the source, which getIntersections relies on.
		/// </summary>
		public BSplineCurveUV(BSplineCurveUV spline)
		{
			this.degree = spline.degree;
			this.periodic = spline.periodic;
			this.closed = spline.closed;
			this.numControlPoints = spline.numControlPoints;
			this.controlPoints = (double[])spline.controlPoints.Clone();
			if (spline.knotVector == null)
				this.knotVector = computeKnotVector(spline.degree, spline.numControlPoints, spline.controlPoints, spline.weights);
			else
				this.knotVector = (double[])spline.knotVector.Clone();
			if (spline.weights == null || spline.weights.Length != spline.numControlPoints)
			{
				this.rational = false;
			}
			else
			{
				this.rational = true;
				this.weights = (double[])spline.weights.Clone();
			}
		}

		/// <summary>
		/// Takes the definition through the other curve's getters, so control points and knots
		/// arrive as clones; the periodic flag is left unchanged, and cached data is reset at the
		/// end.
		/// </summary>
		public virtual BSplineCurveUV Definition
		{
			set
			{
				this.degree = value.Degree;
				this.controlPoints = value.ControlPoints;
				this.numControlPoints = value.NumControlPoints;
				this.closed = value.isClosed();
				this.knotVector = value.KnotVector;
				this.weights = value.Weights;
				if (this.weights == null || this.weights.Length != this.numControlPoints)
				{
					this.rational = false;
				}
				else
				{
					this.rational = true;
				}
				this.resetCachedData();
			}
		}

		public virtual int Dimension => 2;

		/// <summary>
		/// For 5 control points of degree 2 this is 8, the index of the last knot plus one.
		/// </summary>
		public virtual int KnotVectorSize => this.numControlPoints + this.degree + 1;

		public virtual int NumControlPoints => this.numControlPoints;

		public virtual bool Rational => this.rational;

		/// <summary>
		/// Any exception from PolygonCentroid yields null, so callers must handle a null centroid.
		/// </summary>
		public override PointUV Centroid
		{
			get
			{
				try
				{
					return this.PolygonCentroid;
				}
				catch (Exception exception)
				{
					return null;
				}
			}
		}

		/// <summary>
		/// The curve appears here only when closed and in OpenFigures only when open, so it lands
		/// in exactly one of the two lists.
		/// </summary>
		public override Sequence ClosedFigures
		{
			get
			{
				Sequence figures = new Array();
				if (this.closed)
				{
					figures.add(this);
				}
				return figures;
			}
		}

		public override Sequence OpenFigures
		{
			get
			{
				Sequence figures = new Array();
				if (!this.closed)
				{
					figures.add(this);
				}
				return figures;
			}
		}

		/// <summary>
		/// For the clamped vector [0,0,0,1,2,3,3,3] this gives [0, 3].
		/// </summary>
		public override double[] ParametricRange => new double[] { this.knotVector[0], this.knotVector[this.numControlPoints + this.degree] };

		/// <summary>
		/// Splits the curve at its first interior knot, intersects the two pieces while ignoring
		/// their endpoints (the shared split point would otherwise be reported), adds overlaps,
		/// then recurses into the right piece. The right piece starts at the split knot, so it has
		/// fewer interior knots left, and the recursion ends when none remain. At that point curves
		/// of degree 3 or more are sampled by getSimpleSelfIntersections, and lower degrees
		/// contribute nothing more. Results are deduplicated with Sequence.contains.
		/// </summary>
		public override Sequence SelfIntersections
		{
			get
			{
				Sequence selfIntersections = new Array();
				double firstSplitKnot = this.getFirstSplitKnot();
				// getFirstSplitKnot returns an end knot when no interior knot has multiplicity
				// below the degree, so there is nothing left to split at.
				if (firstSplitKnot == this.knotVector[0] || firstSplitKnot == this.knotVector[this.KnotVectorSize - 1])
				{
					if (this.degree >= 3)
					{
						return this.getSimpleSelfIntersections();
					}
					return selfIntersections;
				}
				BSplineCurveUV leftPart = this.splitLeftOfKnot(firstSplitKnot);
				BSplineCurveUV rightPart = this.splitRightOfKnot(firstSplitKnot);
				selfIntersections = this.getIntersectionsWithoutEndpoints(leftPart, rightPart);
				foreach (object overlap in this.getOverlapsWithoutEndpoints(leftPart, rightPart))
				{
					if (selfIntersections.contains(overlap))
					{
						continue;
					}
					selfIntersections.add(overlap);
				}
				foreach (object selfIntersection in rightPart.SelfIntersections)
				{
					if (selfIntersections.contains(selfIntersection))
					{
						continue;
					}
					selfIntersections.add(selfIntersection);
				}
				return selfIntersections;
			}
		}

		/// <summary>
		/// Splits at parameters stepped by a tenth of the full range while below the last knot (for
		/// range [0,3] at 0.3, 0.6, ...), intersecting left and right pieces each time. This lets a
		/// single-span curve, such as a cubic loop, find crossings within that span.
		/// </summary>
		private Sequence getSimpleSelfIntersections()
		{
			Array selfIntersections = new Array();
			double step = (this.knotVector[this.KnotVectorSize - 1] - this.knotVector[0]) / 10;
			double splitParam = this.knotVector[0] + step;
			while (splitParam < this.knotVector[this.KnotVectorSize - 1])
			{
				BSplineCurveUV leftPart = this.splitLeftOfKnot(splitParam);
				BSplineCurveUV rightPart = this.splitRightOfKnot(splitParam);
				foreach (object intersection in this.getIntersectionsWithoutEndpoints(leftPart, rightPart))
				{
					if (selfIntersections.contains(intersection))
					{
						continue;
					}
					selfIntersections.add(intersection);
				}
				foreach (object overlap in this.getOverlapsWithoutEndpoints(leftPart, rightPart))
				{
					if (selfIntersections.contains(overlap))
					{
						continue;
					}
					selfIntersections.add(overlap);
				}
				splitParam = splitParam + step;
			}
			return selfIntersections;
		}

		/// <summary>
		/// The endpoint tolerance is 1e-6 times the largest absolute coordinate among all four
		/// piece endpoints; endpoints (100,-250) and (3,4) give 2.5e-4. Points within it of any
		/// endpoint are dropped, as are exact duplicates.
		/// </summary>
		private Sequence getIntersectionsWithoutEndpoints(BSplineCurveUV left, BSplineCurveUV right)
		{
			double epsilonForIntersectionTest = BSplineCurveUV.getEpsilonForIntersectionTest(left.Start, left.End);
			epsilonForIntersectionTest = Math.Max(epsilonForIntersectionTest, BSplineCurveUV.getEpsilonForIntersectionTest(right.Start, right.End));
			Array intersections = new Array();
			foreach (object intersection in left.getIntersections(right))
			{
				if (left.Start.equals((PointUV)intersection, epsilonForIntersectionTest) || left.End.equals((PointUV)intersection, epsilonForIntersectionTest) || right.Start.equals((PointUV)intersection, epsilonForIntersectionTest) || right.End.equals((PointUV)intersection, epsilonForIntersectionTest) || intersections.contains(intersection))
				{
					continue;
				}
				intersections.add(intersection);
			}
			return intersections;
		}

		/// <summary>
		/// Same endpoint and duplicate filtering as getIntersectionsWithoutEndpoints, applied to
		/// the overlap points between the two pieces.
		/// </summary>
		private Sequence getOverlapsWithoutEndpoints(BSplineCurveUV left, BSplineCurveUV right)
		{
			double epsilonForIntersectionTest = BSplineCurveUV.getEpsilonForIntersectionTest(left.Start, left.End);
			epsilonForIntersectionTest = Math.Max(epsilonForIntersectionTest, BSplineCurveUV.getEpsilonForIntersectionTest(right.Start, right.End));
			Array overlaps = new Array();
			foreach (object overlap in left.getOverlaps((FigureUV)right))
			{
				if (left.Start.equals((PointUV)overlap, epsilonForIntersectionTest) || left.End.equals((PointUV)overlap, epsilonForIntersectionTest) || right.Start.equals((PointUV)overlap, epsilonForIntersectionTest) || right.End.equals((PointUV)overlap, epsilonForIntersectionTest) || overlaps.contains(overlap))
				{
					continue;
				}
				overlaps.add(overlap);
			}
			return overlaps;
		}

		/// <summary>
		/// Works on a copy so this curve is unchanged; if split returns false the copy comes back
		/// unsplit.
		/// </summary>
		private BSplineCurveUV splitRightOfKnot(double splitAtKnot)
		{
			BSplineCurveUV rightPart = (BSplineCurveUV)this.copy();
			rightPart.split(splitAtKnot, false);
			return rightPart;
		}

		private BSplineCurveUV splitLeftOfKnot(double splitAtKnot)
		{
			BSplineCurveUV leftPart = (BSplineCurveUV)this.copy();
			leftPart.split(splitAtKnot, true);
			return leftPart;
		}

		/// <summary>
		/// Scans the knots in order for the first value that differs from the first knot and has
		/// multiplicity below the degree; for [0,0,0,1,2,3,3,3] at degree 2 it returns 1. If none
		/// qualifies, the loop ends holding the last knot.
		/// </summary>
		private double getFirstSplitKnot()
		{
			double knot = this.knotVector[0];
			for (int i = 0; i < this.KnotVectorSize; i++)
			{
				knot = this.knotVector[i];
				if (knot != this.knotVector[0] && this.findMultiplicity(knot) < this.degree)
				{
					break;
				}
			}
			return knot;
		}

		/// <summary>
		/// The first control point is the curve's start because the knot vectors built here are
		/// clamped (first knot repeated p+1 times).
		/// </summary>
		public override PointUV Start => new PointUV(this.controlPoints[0], this.controlPoints[1]);

		public override PointUV End
		{
			get
			{
				if (this.closed)
				{
					return this.Start;
				}
				// Last control point, the interpolated end of an open clamped curve.
				return new PointUV(this.controlPoints[2 * (this.numControlPoints - 1)], this.controlPoints[2 * (this.numControlPoints - 1) + 1]);
			}
		}

		public override Sequence EndPoints
		{
			get
			{
				Array endPoints = new Array();
				endPoints.add(this.Start);
				endPoints.add(this.End);
				return endPoints;
			}
		}

		public virtual int ControlPolygonSize => this.numControlPoints;

		/// <summary>
		/// Only the stored degree changes; the knots and control points stay as they are, so the
		/// caller must supply a knot vector of length n+p+1 for the new degree.
		/// </summary>
		public virtual int Degree
		{
			get
			{
				return this.degree;
			}
			set
			{
				if (this.degree != value)
				{
					this.degree = value;
					this.resetCachedData();
				}
			}
		}

		public virtual bool Periodic
		{
			get
			{
				return this.periodic;
			}
			set
			{
				if (this.periodic != value)
				{
					this.periodic = value;
					this.resetCachedData();
				}
			}
		}

		public override PointUV ReferencePoint => (PointUV)this.ControlPointUVs.front();

		public virtual double[] ControlPoints
		{
			get
			{
				return (double[])this.controlPoints.Clone();
			}
			// Stores the array itself, derives the point count by integer division by two, and
			// marks the curve closed when the first and last points compare equal.
			set
			{
				this.controlPoints = value;
				if (value == null)
				{
					this.numControlPoints = 0;
				}
				else
				{
					this.numControlPoints = value.Length / 2;
					PointUV firstPoint = new PointUV(value[0], value[1]);
					PointUV lastPoint = new PointUV(value[(this.numControlPoints - 1) * 2], value[(this.numControlPoints - 1) * 2 + 1]);
					this.closed = firstPoint.Equals(lastPoint);
				}
				this.resetCachedData();
			}
		}

		public virtual Sequence ControlPointUVs
		{
			get
			{
				Array points = new Array();
				for (int i = 0; i < this.numControlPoints; i++)
				{
					points.add(new PointUV(this.controlPoints[i * 2], this.controlPoints[i * 2 + 1]));
				}
				return points;
			}
		}

		/// <summary>
		/// Averages knots i+1 through i+p for each control point, giving the parameter each point
		/// mainly influences. For degree 2 with knots [0,0,0,1,2,3,3,3] the result is [0, 0.5, 1.5,
		/// 2.5, 3]. movePoint uses these values to pick which control point to move.
		/// </summary>
		public virtual double[] Nodes
		{
			get
			{
				double[] nodes = new double[this.numControlPoints];
				for (int i = 0; i < this.numControlPoints; i++)
				{
					nodes[i] = 0;
					for (int j = 1; j <= this.degree; j++)
					{
						nodes[i] = nodes[i] + this.knotVector[i + j];
					}
					nodes[i] = nodes[i] / (double)this.degree;
				}
				return nodes;
			}
		}

		public virtual double[] KnotVector
		{
			get
			{
				return (double[])this.knotVector.Clone();
			}
			// A null value is replaced by the computed clamped uniform vector for the current
			// degree and point count.
			set
			{
				this.knotVector = value;
				if (value == null)
				{
					this.knotVector = this.computeKnotVector(this.degree, this.numControlPoints, this.controlPoints, this.weights);
				}
				this.resetCachedData();
			}
		}

		public virtual double[] Weights
		{
			get
			{
				if (this.rational)
				{
					return (double[])this.weights.Clone();
				}
				return null;
			}
			set
			{
				// The array is stored as given; rational follows from its length matching the
				// point count, and a shorter or longer array is kept but not read.
				this.weights = value;
				if (value == null || value.Length != this.numControlPoints)
				{
					this.rational = false;
				}
				else
				{
					this.rational = true;
				}
				this.resetCachedData();
			}
		}

		/// <summary>
		/// A non-rational B-spline lies inside the convex hull of its control points, so their
		/// min/max box contains the curve, although it may be larger than the tight box. Rational
		/// curves use the Extents property instead.
		/// </summary>
		public override ExtentUV ExtentsFromAnalyticalData
		{
			get
			{
				if (this.rational)
				{
					return this.Extents;
				}
				double minU = this.controlPoints[0];
				double minV = this.controlPoints[1];
				double maxU = this.controlPoints[0];
				double maxV = this.controlPoints[1];
				for (int i = 1; i < this.numControlPoints; i++)
				{
					double u = this.controlPoints[i * 2];
					double v = this.controlPoints[i * 2 + 1];
					if (u < minU)
					{
						minU = u;
					}
					if (v < minV)
					{
						minV = v;
					}
					if (u > maxU)
					{
						maxU = u;
					}
					if (v > maxV)
					{
						maxV = v;
					}
				}
				return new ExtentUV(minU, minV, maxU, maxV);
			}
		}

		public override bool Degenerate => false;

		/// <summary>
		/// Computes the p+1 basis functions that are non-zero at param, N[span-p] through N[span],
		/// with a triangular recurrence over the left and right knot distances. Degree 1 with knots
		/// [0,0,1,1] at 0.5 finds span 1 and returns [0.5, 0.5]. The values sum to one.
		/// </summary>
		public virtual double[] allBasisFunctionsAtParam(double param)
		{
			int span = this.findSpan(param);
			double[] basis = new double[this.degree + 1];
			double[] left = new double[this.degree + 1];
			double[] right = new double[this.degree + 1];
			basis[0] = 1;
			for (int i = 1; i <= this.degree; i++)
			{
				left[i] = param - this.knotVector[span + 1 - i];
				right[i] = this.knotVector[span + i] - param;
				double saved = 0;
				for (int j = 0; j < i; j++)
				{
					double temp = basis[j] / (right[j + 1] + left[i - j]);
					basis[j] = saved + right[j + 1] * temp;
					saved = left[i - j] * temp;
				}
				basis[i] = saved;
			}
			return basis;
		}

		/// <summary>
		/// Transforms the control points in place, which transforms the curve since B-splines are
		/// affine invariant. An existing mesh is transformed the same way instead of being rebuilt.
		/// </summary>
		public override void applyTransform(TransformUV transform)
		{
			PointUV[] pointUVArray = new PointUV[this.numControlPoints];
			for (int i = 0; i < this.numControlPoints; i++)
			{
				pointUVArray[i] = new PointUV(this.controlPoints[2 * i], this.controlPoints[2 * i + 1]);
			}
			pointUVArray = transform.transform(pointUVArray);
			for (int j = 0; j < this.numControlPoints; j++)
			{
				this.controlPoints[2 * j] = pointUVArray[j].u;
				this.controlPoints[2 * j + 1] = pointUVArray[j].v;
			}
			pointUVArray = null;
			if (this.MeshReady)
			{
				// The face and vertex arrays are fetched before resetCachedData, which clears the
				// mesh cache, and are written back through setMeshData afterwards.
				int[] faceData = this.FaceData.get();
				float[] vertexData = this.VertexData.get();
				this.resetCachedData();
				PointUV[] vertexPoints = new PointUV[this.VertexCount];
				int readVertex = 0;
				int readIndex = 0;
				for (; readVertex < this.VertexCount; readVertex++)
				{
					vertexPoints[readVertex] = new PointUV((double)vertexData[readIndex++], (double)vertexData[readIndex++]);
					// Vertex data is stored as u, v, 0 triples, so the third value is skipped on
					// read and left untouched on write.
					readIndex++;
				}
				vertexPoints = transform.transform(vertexPoints);
				int writeVertex = 0;
				int writeIndex = 0;
				while (writeVertex < this.VertexCount)
				{
					vertexData[writeIndex++] = (float)vertexPoints[writeVertex].u;
					vertexData[writeIndex++] = (float)vertexPoints[writeVertex].v;
					writeVertex++;
					writeIndex++;
				}
				this.setMeshData(vertexData, faceData);
			}
		}

		/// <summary>
		/// Evaluates one basis function N[index] of degree p at param by building degree-0
		/// functions over its p+1 knot intervals and raising the degree step by step.
		/// </summary>
		public virtual double basisFunctionAtParam(int index, double param)
		{
			// The half-open interval test below would give 0 at the final knot, so the first
			// function at the first knot and the last function (index n-1) at the last knot are
			// returned as 1, matching a clamped knot vector.
			if (index == 0 && param == this.knotVector[0] || index == this.numControlPoints + this.degree - this.degree - 1 && param == this.knotVector[this.numControlPoints + this.degree])
			{
				return 1;
			}
			// Outside the support [knot[index], knot[index+p+1]) the function is zero.
			if (param < this.knotVector[index] || param >= this.knotVector[index + this.degree + 1])
			{
				return 0;
			}
			double[] basis = new double[this.degree + 1];
			for (int i = 0; i <= this.degree; i++)
			{
				if (param < this.knotVector[index + i] || param >= this.knotVector[index + i + 1])
				{
					basis[i] = 0;
				}
				else
				{
					basis[i] = 1;
				}
			}
			double saved = 0;
			for (int j = 1; j <= this.degree; j++)
			{
				// Zero entries are handled without dividing, which avoids 0/0 where repeated knots
				// make the interval widths zero.
				if (basis[0] == 0)
				{
					saved = 0;
				}
				else
				{
					saved = (param - this.knotVector[index]) * basis[0] / (this.knotVector[index + j] - this.knotVector[index]);
				}
				for (int k = 0; k < this.degree - j + 1; k++)
				{
					double left = this.knotVector[index + k + 1];
					double right = this.knotVector[index + k + j + 1];
					if (basis[k + 1] == 0)
					{
						basis[k] = saved;
						saved = 0;
					}
					else
					{
						double temp = basis[k + 1] / (right - left);
						basis[k] = saved + (right - param) * temp;
						saved = (param - left) * temp;
					}
				}
			}
			return basis[0];
		}

		/// <summary>
		/// Deep copy through the full constructor, keeping the periodic and closed flags.
		/// </summary>
		public override FigureUV copy()
		{
			double[] controlPointsCopy = (double[])this.controlPoints.Clone();
			double[] knotVectorCopy = (double[])this.knotVector.Clone();
			double[] weightsCopy = (this.rational ? (double[])this.weights.Clone() : null);
			return new BSplineCurveUV(this.degree, this.periodic, this.closed, this.numControlPoints, controlPointsCopy, weightsCopy, knotVectorCopy);
		}

		/// <summary>
		/// Scales each control point about center and returns a new curve, which scales the curve
		/// itself; this curve is unchanged.
		/// </summary>
		public BSplineCurveUV scaleAbout(PointUV center, double scaleFactor)
		{
			double[] knotVectorCopy;
			double[] weights;
			Sequence controlPointUVs = this.ControlPointUVs;
			double[] scaledControlPoints = new double[controlPointUVs.size() * 2];
			int index = 0;
			ForwardIterator forwardIterator = controlPointUVs.start();
			while (forwardIterator.hasMoreElements())
			{
				PointUV scaledPoint = (forwardIterator.get() as PointUV).scaleAbout(center, scaleFactor);
				scaledControlPoints[index] = scaledPoint.u;
				index++;
				scaledControlPoints[index] = scaledPoint.v;
				index++;
				forwardIterator.advance();
			}
			knotVectorCopy = (double[])this.knotVector.Clone();
			weights = (this.rational ? (double[])this.weights.Clone() : null);
			return new BSplineCurveUV(this.degree, this.periodic, this.closed, this.numControlPoints, scaledControlPoints, weights, knotVectorCopy);
		}

		public override object Clone()
		{
			return this.copy();
		}

		/// <summary>
		/// Writes the flags, array sizes and array contents to the console, indenting the nested
		/// lines by three spaces under the given prefix. The sizes are taken from the array
		/// lengths, not from numControlPoints.
		/// </summary>
		public override void debugDump(string prefix)
		{
			if (prefix == null)
			{
				prefix = "";
			}
			Console.WriteLine(string.Concat(prefix, "BSplineCurveUV.debugDump(", ApplicationContext.getShortClassNameAndHash(this), ")"));
			prefix = string.Concat(prefix, "   ");
			Console.Out.WriteLine(string.Concat(prefix, "Degree\t\t", this.degree.ToString()));
			Console.Out.WriteLine(string.Concat(prefix, "Periodic\t", this.periodic.ToString()));
			Console.Out.WriteLine(string.Concat(prefix, "Rational\t", this.rational.ToString()));
			Console.Out.WriteLine(string.Concat(prefix, "Closed\t\t", this.closed.ToString()));
			int controlPointCount = (this.controlPoints == null ? 0 : this.controlPoints.Length / 2);
			Console.Out.WriteLine(string.Concat(prefix, "CtrlPts Sz\t", controlPointCount.ToString()));
			int knotCount = (this.knotVector == null ? 0 : this.knotVector.Length);
			Console.Out.WriteLine(string.Concat(prefix, "KnotVector Sz\t", knotCount.ToString()));
			int weightCount = (this.weights == null ? 0 : this.weights.Length);
			Console.Out.WriteLine(string.Concat(prefix, "Weights Sz\t", weightCount.ToString()));
			if (controlPointCount > 0)
			{
				Console.Out.Write(string.Concat(prefix, "CtrlPts :\t"));
				for (int i = 0; i < controlPointCount; i++)
				{
					Console.Out.Write(string.Concat("(", this.controlPoints[2 * i].ToString(), " , ", this.controlPoints[2 * i + 1].ToString(), ")  "));
				}
			}
			if (knotCount > 0)
			{
				Console.Out.Write(string.Concat(new string[] { "\n", prefix, "KnotVector\t :\t(" }));
				for (int j = 0; j < knotCount; j++)
				{
					Console.Out.Write(string.Concat(this.knotVector[j].ToString(), ","));
				}
				Console.Out.Write(")");
			}
			if (weightCount > 0)
			{
				Console.Out.Write(string.Concat(new string[] { "\n", prefix, "Weights\t :\t(" }));
				for (int k = 0; k < weightCount; k++)
				{
					Console.Out.Write(string.Concat(this.weights[k].ToString(), ","));
				}
				Console.Out.Write(")");
			}
			Console.Out.WriteLine("\n");
		}

		/// <summary>
		/// Fills results with the point followed by its derivatives as [u, v, du, dv, ...], so it
		/// needs 2*(numDerivatives+1) entries. Any exception is logged and reported as false, and
		/// results may then be partly written, so callers must check the return value before
		/// reading it.
		/// </summary>
		public virtual bool evaluate(double parameter, int numDerivatives, bool evaluateAtUpperSide, double[] results)
		{
			try
			{
				double[][] derivatives;
				if (!this.rational)
				{
					derivatives = BSplineHelper.evalNonRationalBsplineAtPar(parameter, numDerivatives, 2, this.numControlPoints, this.controlPoints, this.degree, this.knotVector);
				}
				else
				{
					derivatives = BSplineHelper.evalRationalBsplineAtPar(parameter, numDerivatives, 2, this.numControlPoints, this.controlPoints, this.degree, this.knotVector, this.weights);
				}
				for (int i = 0; i <= numDerivatives; i++)
				{
					results[2 * i] = derivatives[i][0];
					results[2 * i + 1] = derivatives[i][1];
				}
				return true;
			}
			catch (Exception exception)
			{
				ApplicationContext.log("BSplineCurveUV.evaluate: Caught exception");
			}
			return false;
		}

		/// <summary>
		/// Computed on first use by getLengthData and reused until lengthData is cleared.
		/// </summary>
		public double TotalLength
		{
			get
			{
				if (this.lengthData != null)
				{
					return this.totalMeshLength;
				}
				this.getLengthData(out this.totalMeshLength, out this.lengthData);
				return this.totalMeshLength;
			}
		}

		/// <summary>
		/// Clamps percentAlong to [0,100] and maps 0 and 100 straight to the ends of the parameter
		/// range. Other values walk the cumulative segment lengths to the target length,
		/// interpolate between mesh vertices i and i+1, and project that point to a parameter. With
		/// lengths [2,3,5] and 50%, the target is 5, reached in segment 1 with fraction (5-2)/3 =
		/// 1. The method then evaluates the point and unit tangent there.
		/// </summary>
		public bool evaluateAtPercentAlong(double percentAlong, out double paramAt, out PointUV pointAt, out VectorUV tangentAt, out bool? bIsAtTerminalPoint)
		{
			bIsAtTerminalPoint = false;
			if (percentAlong > 100)
			{
				percentAlong = 100;
			}
			if (percentAlong < 0)
			{
				percentAlong = 0;
			}
			double param = -1;
			if (percentAlong == 0)
			{
				param = this.ParametricRange[0];
				bIsAtTerminalPoint = true;
			}
			else if (percentAlong == 100)
			{
				param = this.ParametricRange[1];
				bIsAtTerminalPoint = true;
			}
			else
			{
				double totalLength = this.TotalLength;
				double lengthSoFar = 0;
				double targetLength = percentAlong / 100 * totalLength;
				for (int i = 0; i < this.lengthData.Length; i++)
				{
					double segmentStartLength = lengthSoFar;
					lengthSoFar = lengthSoFar + this.lengthData[i];
					if (!(targetLength > lengthSoFar))
					{
						double fraction = (targetLength - segmentStartLength) / this.lengthData[i];
						float[] vertexDataInternal = this.VertexDataInternal;
						// Mesh vertices are u,v,0 triples, so segment i runs from vertex data
						// index 3i to 3i+3.
						int startUIndex = i * 3;
						int startVIndex = startUIndex + 1;
						int endUIndex = startUIndex + 3;
						int endVIndex = startVIndex + 3;
						PointUV meshPoint = new PointUV((1 - fraction) * vertexDataInternal[startUIndex] + fraction * vertexDataInternal[endUIndex], (1 - fraction) * vertexDataInternal[startVIndex] + fraction * vertexDataInternal[endVIndex]);
						param = this.parameterNearPoint(meshPoint);
						break;
					}
				}
			}
			// param stays -1 when no segment reaches the target, for example with empty length
			// data; all outputs are then cleared and the method returns false.
			if (param == -1)
			{
				paramAt = 0;
				pointAt = null;
				tangentAt = null;
				bIsAtTerminalPoint = null;
				return false;
			}
			double[] pointAndTangent = new double[4];
			this.evaluate(param, 1, false, pointAndTangent);
			paramAt = param;
			pointAt = new PointUV(pointAndTangent[0], pointAndTangent[1]);
			tangentAt = (new VectorUV(pointAndTangent[2], pointAndTangent[3])).normalize();
			bool? nullable = bIsAtTerminalPoint;
			bool flag = true;
			// True only when the terminal flag holds the value true, so exact end requests skip
			// the snapping below.
			if ((!nullable.GetValueOrDefault() ? false : nullable.HasValue == flag))
			{
				return true;
			}
			double[] parametricRange = this.ParametricRange;
			// A point within 1e-6 of the nearer end, chosen by which half percentAlong is in, is
			// snapped to that end's exact parameter and re-evaluated, so the flag and tangent
			// match the true end.
			if (percentAlong < 50)
			{
				if (pointAt.distance(this.Start) < 0.000001)
				{
					bIsAtTerminalPoint = true;
					param = parametricRange[0];
					this.evaluate(param, 1, false, pointAndTangent);
					pointAt = new PointUV(pointAndTangent[0], pointAndTangent[1]);
					tangentAt = (new VectorUV(pointAndTangent[2], pointAndTangent[3])).normalize();
				}
			}
			else if (pointAt.distance(this.End) < 0.000001)
			{
				bIsAtTerminalPoint = true;
				param = parametricRange[1];
				this.evaluate(param, 1, false, pointAndTangent);
				pointAt = new PointUV(pointAndTangent[0], pointAndTangent[1]);
				tangentAt = (new VectorUV(pointAndTangent[2], pointAndTangent[3])).normalize();
			}
			return true;
		}

		/// <summary>
		/// paramAt first holds the distance as a fraction of the total length, which closed curves
		/// wrap with %; on a curve of length 10, a distance of 25 gives 0.5. C# % keeps the sign,
		/// so a negative distance stays negative and takes the before-start branch. Inside [0,1]
		/// the fraction becomes a curve parameter by the same segment walk as
		/// evaluateAtPercentAlong. Outside it, the point is extended along the end tangent.
		/// </summary>
		public bool evaluateAtDistanceAlong(double distanceAlong, out double paramAt, out PointUV pointAt, out VectorUV tangentAt, out bool? bIsAtTerminalPoint, out bool? bIsBeyondTerminalPoints)
		{
			paramAt = 0;
			pointAt = null;
			tangentAt = null;
			bIsAtTerminalPoint = false;
			bIsBeyondTerminalPoints = false;
			double totalLength = this.TotalLength;
			paramAt = distanceAlong / this.TotalLength;
			if (this.isClosed())
			{
				paramAt = paramAt % 1;
			}
			if (paramAt >= 0 && paramAt <= 1)
			{
				if (paramAt == 0)
				{
					paramAt = this.ParametricRange[0];
					bIsAtTerminalPoint = true;
				}
				else if (paramAt == 1)
				{
					paramAt = this.ParametricRange[1];
					bIsAtTerminalPoint = true;
				}
				else if (paramAt > 0 && paramAt < 1)
				{
					double lengthSoFar = 0;
					double targetLength = paramAt * totalLength;
					// lengthData is non-null here because TotalLength above builds it.
					for (int i = 0; i < this.lengthData.Length; i++)
					{
						double segmentStartLength = lengthSoFar;
						lengthSoFar = lengthSoFar + this.lengthData[i];
						if (!(targetLength > lengthSoFar))
						{
							double fraction = (targetLength - segmentStartLength) / this.lengthData[i];
							float[] vertexDataInternal = this.VertexDataInternal;
							int startUIndex = i * 3;
							int startVIndex = startUIndex + 1;
							int endUIndex = startUIndex + 3;
							int endVIndex = startVIndex + 3;
							PointUV meshPoint = new PointUV((1 - fraction) * vertexDataInternal[startUIndex] + fraction * vertexDataInternal[endUIndex], (1 - fraction) * vertexDataInternal[startVIndex] + fraction * vertexDataInternal[endVIndex]);
							paramAt = this.parameterNearPoint(meshPoint);
							break;
						}
					}
				}
				double[] pointAndTangent = new double[4];
				this.evaluate(paramAt, 1, false, pointAndTangent);
				pointAt = new PointUV(pointAndTangent[0], pointAndTangent[1]);
				tangentAt = (new VectorUV(pointAndTangent[2], pointAndTangent[3])).normalize();
			}
			else if (paramAt < 0)
			{
				paramAt = this.ParametricRange[0];
				double[] pointAndTangent = new double[4];
				this.evaluate(paramAt, 1, false, pointAndTangent);
				pointAt = new PointUV(pointAndTangent[0], pointAndTangent[1]);
				tangentAt = (new VectorUV(pointAndTangent[2], pointAndTangent[3])).normalize();
				double overshoot = distanceAlong;
				pointAt = this.Start.asVector().add(tangentAt.scale(overshoot)).asPoint();
				bIsBeyondTerminalPoints = true;
			}
			else
			{
				paramAt = this.ParametricRange[1];
				double[] pointAndTangent = new double[4];
				this.evaluate(paramAt, 1, false, pointAndTangent);
				pointAt = new PointUV(pointAndTangent[0], pointAndTangent[1]);
				tangentAt = (new VectorUV(pointAndTangent[2], pointAndTangent[3])).normalize();
				double overshoot = distanceAlong - this.TotalLength;
				pointAt = this.End.asVector().add(tangentAt.scale(overshoot)).asPoint();
				bIsBeyondTerminalPoints = true;
			}
			bool? nullable = bIsAtTerminalPoint;
			bool flag = true;
			if ((!nullable.GetValueOrDefault() ? false : nullable.HasValue == flag))
			{
				return true;
			}
			double[] parametricRange = this.ParametricRange;
			// Same end snapping as in evaluateAtPercentAlong, choosing the end to test by
			// comparing paramAt, now a curve parameter, with 0.5; snapping also clears the beyond
			// flag.
			if (paramAt < 0.5)
			{
				if (pointAt.distance(this.Start) < 0.000001)
				{
					bIsBeyondTerminalPoints = false;
					bIsAtTerminalPoint = true;
					paramAt = parametricRange[0];
					double[] pointAndTangent = new double[4];
					this.evaluate(paramAt, 1, false, pointAndTangent);
					pointAt = new PointUV(pointAndTangent[0], pointAndTangent[1]);
					tangentAt = (new VectorUV(pointAndTangent[2], pointAndTangent[3])).normalize();
				}
			}
			else if (pointAt.distance(this.End) < 0.000001)
			{
				bIsBeyondTerminalPoints = false;
				bIsAtTerminalPoint = true;
				paramAt = parametricRange[1];
				double[] pointAndTangent = new double[4];
				this.evaluate(paramAt, 1, false, pointAndTangent);
				pointAt = new PointUV(pointAndTangent[0], pointAndTangent[1]);
				tangentAt = (new VectorUV(pointAndTangent[2], pointAndTangent[3])).normalize();
			}
			return true;
		}

		/// <summary>
		/// Returns [span, multiplicity]. It counts knots equal to param backwards from the span and
		/// forwards past it, moving the span over equal knots but never beyond n-1. For
		/// [0,0,0,1,2,3,3,3], param 1 gives [3, 1].
		/// </summary>
		public virtual int[] findSpanAndMultiplicity(double param)
		{
			int[] result = new int[2];
			int span = this.findSpan(param);
			int multiplicity = 0;
			for (int i = span; i >= 0 && this.knotVector[i] == param; i--)
			{
				multiplicity++;
			}
			for (int j = span + 1; j <= this.numControlPoints + this.degree && this.knotVector[j] == param; j++)
			{
				multiplicity++;
				if (span < this.numControlPoints - 1)
				{
					span++;
				}
			}
			result[0] = span;
			result[1] = multiplicity;
			return result;
		}

		public virtual int findMultiplicity(double param)
		{
			return this.findSpanAndMultiplicity(param)[1];
		}

		/// <summary>
		/// Binary search over spans p..n-1 for the index with knot[i] &lt;= param &lt; knot[i+1].
		/// Param 2.5 on [0,0,0,1,2,3,3,3] visits mid 3, then 4, and returns 4.
		/// </summary>
		public virtual int findSpan(double param)
		{
			// The clamped end run starts at knotVector[n], so param equal to it would fail the
			// half-open test; it is mapped to the last span n-1.
			if (param == this.knotVector[this.numControlPoints])
			{
				return this.numControlPoints - 1;
			}
			int low = this.degree;
			int high = this.numControlPoints;
			int mid = (low + high) / 2;
			while (param < this.knotVector[mid] || param >= this.knotVector[mid + 1])
			{
				if (param < this.knotVector[mid])
				{
					high = mid;
				}
				else
				{
					low = mid;
				}
				int next = (low + high) / 2;
				// If the midpoint stops changing, as for a parameter outside the knot range, the
				// loop stops and returns the nearest span instead of looping forever.
				if (mid == next)
				{
					break;
				}
				mid = next;
			}
			return mid;
		}

		/// <summary>
		/// The length comes from the mesh polyline, so it approximates the curve length only as
		/// closely as the mesh does.
		/// </summary>
		public override double getLength()
		{
			return this.TotalLength;
		}

		public override Sequence getIntersections(FigureUV that)
		{
			return this.getIntersections(that, new Array(), new Array());
		}

		/// <summary>
		/// thisParams and thatParams receive one parameter per result point, in the same order.
		/// Approximate points from the base class are refined one at a time; points where an end of
		/// either curve lies on the other are taken out first and appended at the end with their
		/// parameters. If the other figure cannot be converted to a B-spline, the unrefined base
		/// results are returned and the parameter lists are left empty.
		/// </summary>
		public virtual Sequence getIntersections(FigureUV that, Sequence thisParams, Sequence thatParams)
		{
			Sequence result = new Array();
			Sequence intersections = base.getIntersections(that);
			BSplineCurveUV thatSpline = BSplineCurveUV.convertToBSpline(that);
			if (thatSpline == null)
			{
				return intersections;
			}
			PointUV[] thatEnds = new PointUV[2];
			PointUV[] thisEnds = new PointUV[2];
			bool[] addThatEnds = new bool[2];
			bool[] addThisEnds = new bool[2];
			double[] thatStartParams = new double[2];
			double[] thatEndParams = new double[2];
			double[] thisStartParams = new double[2];
			double[] thisEndParams = new double[2];
			// Lines and arcs, and B-splines only when open, have ends to test; a closed spline has
			// none.
			if (that is LineUV || that is CircularArcUV || that is EllipticalArcUV || that is BSplineCurveUV && !thatSpline.isClosed())
			{
				BSplineCurveUV.processEndIntersections(intersections, that, this, true, thatEnds, addThatEnds, thatStartParams, thatEndParams);
			}
			if (!this.isClosed())
			{
				BSplineCurveUV.processEndIntersections(intersections, thatSpline, this, false, thisEnds, addThisEnds, thisStartParams, thisEndParams);
			}
			ForwardIterator forwardIterator = intersections.start();
			while (!forwardIterator.atEnd())
			{
				PointUV estimate = (PointUV)forwardIterator.nextElement();
				// Copies are needed because getPolyLineAtIntersection inserts knots into the curve
				// it is called on. A copy keeps those knots across rounds, so each round refines
				// further around the current estimate.
				BSplineCurveUV thisCopy = new BSplineCurveUV(this);
				BSplineCurveUV thatCopy = new BSplineCurveUV(thatSpline);
				try
				{
					int numSplits = 48;
					int retries = 0;
					bool done = false;
					double thisParam = thisCopy.parameterNearPoint(estimate);
					double thatParam = thatCopy.parameterNearPoint(estimate);
					while (!done)
					{
						PolyLineUV thisPolyLine = thisCopy.getPolyLineAtIntersection(estimate, numSplits);
						PolyLineUV thatPolyLine = thatCopy.getPolyLineAtIntersection(estimate, numSplits);
						Sequence polyLineIntersections = thisPolyLine.getIntersections(thatPolyLine);
						// More polyline crossings than half the split count means the pieces run
						// together, so this estimate is treated as an overlap and no point is
						// added.
						if (polyLineIntersections.size() > numSplits / 2)
						{
							done = true;
						}
						else
						{
							PointUV closestPoint = BSplineCurveUV.getClosestPoint(estimate, polyLineIntersections);
							if (closestPoint != null)
							{
								// A squared move below 1e-12 (a move under 1e-6) counts as
								// converged; otherwise the closest crossing becomes the next
								// estimate.
								if ((estimate.u - closestPoint.u) * (estimate.u - closestPoint.u) + (estimate.v - closestPoint.v) * (estimate.v - closestPoint.v) < 0.000000000001)
								{
									result.add(closestPoint);
									thisParams.add(this.parameterNearPoint(closestPoint));
									thatParams.add(thatSpline.parameterNearPoint(closestPoint));
									done = true;
								}
								else
								{
									estimate = closestPoint;
								}
							}
							else
							{
								// No crossing was found: the process restarts from fresh copies
								// with 16 more splits per span, up to 10 retries. After that, the
								// estimate is accepted only if its parameters on both curves moved
								// less than 0.001 since the previous attempt.
								thisCopy = new BSplineCurveUV(this);
								thatCopy = new BSplineCurveUV(thatSpline);
								double newThisParam = thisCopy.parameterNearPoint(estimate);
								double newThatParam = thatCopy.parameterNearPoint(estimate);
								if (retries >= 10)
								{
									if (Math.Abs(thisParam - newThisParam) > 0.001 || Math.Abs(thatParam - newThatParam) > 0.001)
									{
										Console.Out.WriteLine("getIntersections:failure in converging to solution");
									}
									else
									{
										result.add(estimate);
										thisParams.add(newThisParam);
										thatParams.add(newThatParam);
									}
									done = true;
								}
								else
								{
									thisParam = newThisParam;
									thatParam = newThatParam;
									numSplits = numSplits + 16;
									retries++;
								}
							}
						}
					}
				}
				catch (Exception exception)
				{
					Console.Out.WriteLine(string.Concat("failure during computing an intersection on bspline cv. ", exception.Message));
				}
			}
			// Index 0 of each parameter pair is this curve's parameter and index 1 the other
			// figure's, as recorded by processEndIntersections.
			if (addThatEnds[0])
			{
				result.add(thatEnds[0]);
				thisParams.add(thatStartParams[0]);
				thatParams.add(thatStartParams[1]);
			}
			if (addThatEnds[1])
			{
				result.add(thatEnds[1]);
				thisParams.add(thatEndParams[0]);
				thatParams.add(thatEndParams[1]);
			}
			if (addThisEnds[0])
			{
				result.add(thisEnds[0]);
				thisParams.add(thisStartParams[0]);
				thatParams.add(thisStartParams[1]);
			}
			if (addThisEnds[1])
			{
				result.add(thisEnds[1]);
				thisParams.add(thisEndParams[0]);
				thatParams.add(thisEndParams[1]);
			}
			return result;
		}

		/// <summary>
		/// Combines the points found by the two overlap searches, skipping duplicates.
		/// </summary>
		public virtual Sequence getOverlaps(FigureUV that)
		{
			Sequence overlaps = new Array();
			foreach (object slopingOverlapPoint in this.getSlopingOverlapPoints(that))
			{
				if (overlaps.contains(slopingOverlapPoint))
				{
					continue;
				}
				overlaps.add(slopingOverlapPoint);
			}
			foreach (object perpendicularOverlapPoint in this.getPerpendicularOverlapPoints(that))
			{
				if (overlaps.contains(perpendicularOverlapPoint))
				{
					continue;
				}
				overlaps.add(perpendicularOverlapPoint);
			}
			return overlaps;
		}

		/// <summary>
		/// Refines the base class's approximate intersections the same way getIntersections does,
		/// but keeps only coincident stretches. When the polylines cross more than numSplits/2
		/// times, the middle crossing represents the overlap. When no crossing is found, that
		/// estimate is dropped without retrying.
		/// </summary>
		private Sequence getSlopingOverlapPoints(FigureUV that)
		{
			Sequence result = new Array();
			Sequence intersections = base.getIntersections(that);
			BSplineCurveUV thatSpline = BSplineCurveUV.convertToBSpline(that);
			if (thatSpline == null)
			{
				return result;
			}
			ForwardIterator forwardIterator = intersections.start();
			while (!forwardIterator.atEnd())
			{
				PointUV estimate = (PointUV)forwardIterator.nextElement();
				BSplineCurveUV thisCopy = new BSplineCurveUV(this);
				BSplineCurveUV thatCopy = new BSplineCurveUV(thatSpline);
				try
				{
					int numSplits = 48;
					bool done = false;
					thisCopy.parameterNearPoint(estimate);
					thatCopy.parameterNearPoint(estimate);
					while (!done)
					{
						PolyLineUV thisPolyLine = thisCopy.getPolyLineAtIntersection(estimate, numSplits);
						PolyLineUV thatPolyLine = thatCopy.getPolyLineAtIntersection(estimate, numSplits);
						Sequence polyLineIntersections = thisPolyLine.getIntersections(thatPolyLine);
						if (polyLineIntersections.size() > numSplits / 2)
						{
							result.add(polyLineIntersections.at(polyLineIntersections.size() / 2));
							done = true;
						}
						else
						{
							PointUV closestPoint = BSplineCurveUV.getClosestPoint(estimate, polyLineIntersections);
							if (closestPoint != null)
							{
								if ((estimate.u - closestPoint.u) * (estimate.u - closestPoint.u) + (estimate.v - closestPoint.v) * (estimate.v - closestPoint.v) < 0.000000000001)
								{
									result.add(closestPoint);
									done = true;
								}
								else
								{
									estimate = closestPoint;
								}
							}
							else
							{
								done = true;
							}
						}
					}
				}
				catch (Exception exception)
				{
					Console.Out.WriteLine(string.Concat("failure during computing an intersection on bspline cv. ", exception.Message));
				}
			}
			return result;
		}

		/// <summary>
		/// Starts from the overlap points that analyzeIntersections reports for the two splines.
		/// Each one is refined with the overlaps of the locally refined polylines until the closest
		/// overlap point moves less than 1e-6, and an estimate is dropped if no overlap is found.
		/// </summary>
		private Sequence getPerpendicularOverlapPoints(FigureUV that)
		{
			Sequence result = new Array();
			BSplineCurveUV thatSpline = BSplineCurveUV.convertToBSpline(that);
			if (thatSpline == null)
			{
				return result;
			}
			ForwardIterator forwardIterator = BSplineCurveUV.getOverlaps(this, thatSpline).start();
			while (!forwardIterator.atEnd())
			{
				PointUV estimate = (PointUV)forwardIterator.nextElement();
				BSplineCurveUV thisCopy = new BSplineCurveUV(this);
				BSplineCurveUV thatCopy = new BSplineCurveUV(thatSpline);
				try
				{
					int numSplits = 48;
					bool done = false;
					thisCopy.parameterNearPoint(estimate);
					thatCopy.parameterNearPoint(estimate);
					while (!done)
					{
						PolyLineUV thisPolyLine = thisCopy.getPolyLineAtIntersection(estimate, numSplits);
						PolyLineUV thatPolyLine = thatCopy.getPolyLineAtIntersection(estimate, numSplits);
						Sequence polyLineOverlaps = BSplineCurveUV.getOverlaps(thisPolyLine, thatPolyLine);
						PointUV closestPoint = BSplineCurveUV.getClosestPoint(estimate, polyLineOverlaps);
						if (closestPoint != null)
						{
							if ((estimate.u - closestPoint.u) * (estimate.u - closestPoint.u) + (estimate.v - closestPoint.v) * (estimate.v - closestPoint.v) < 0.000000000001)
							{
								result.add(closestPoint);
								done = true;
							}
							else
							{
								estimate = closestPoint;
							}
						}
						else
						{
							done = true;
						}
					}
				}
				catch (Exception exception)
				{
					Console.Out.WriteLine(string.Concat("failure during computing an intersection on bspline cv. ", exception.Message));
				}
			}
			return result;
		}

		/// <summary>
		/// Flattens the points of every overlap collection into one sequence; the intersection list
		/// filled alongside them is discarded.
		/// </summary>
		private static Sequence getOverlaps(BSplineCurveUV left, BSplineCurveUV right)
		{
			Sequence points = new Array();
			Sequence overlapCollections = new Array();
			BSplineCurveUV.analyzeIntersections(left, right, new Array(), overlapCollections);
			ForwardIterator forwardIterator = overlapCollections.start();
			while (!forwardIterator.atEnd())
			{
				Copying.copy(((PointCollectionUV)forwardIterator.nextElement()).Points, points);
			}
			return points;
		}

		private static Sequence getOverlaps(PolyLineUV thisPolyLine, PolyLineUV thatPolyLine)
		{
			Sequence points = new Array();
			Sequence overlapCollections = new Array();
			BSplineCurveUV.analyzeIntersections(thisPolyLine, thatPolyLine, new Array(), overlapCollections);
			ForwardIterator forwardIterator = overlapCollections.start();
			while (!forwardIterator.atEnd())
			{
				Copying.copy(((PointCollectionUV)forwardIterator.nextElement()).Points, points);
			}
			return points;
		}

		/// <summary>
		/// Linear scan on squared distance; returns null for an empty sequence, and on ties the
		/// earlier point wins.
		/// </summary>
		private static PointUV getClosestPoint(PointUV point, Sequence points)
		{
			double minDistance = 1.7976931348623157E+308;
			PointUV closest = null;
			foreach (PointUV candidate in points)
			{
				VectorUV offset = new VectorUV(candidate, point);
				double lengthSquared = offset.LengthSquared;
				if (lengthSquared >= minDistance)
				{
					continue;
				}
				minDistance = lengthSquared;
				closest = candidate;
			}
			return closest;
		}

		/// <summary>
		/// Inserts numSplits-1 evenly spaced knots into the span holding the estimate and into its
		/// neighbouring spans, so the control polygon there lies close to the curve. It then
		/// returns the control points covering those spans as a polyline. This changes this curve,
		/// so callers pass copies. With 48 splits and three spans of non-zero length, 141 knots are
		/// inserted.
		/// </summary>
		private PolyLineUV getPolyLineAtIntersection(PointUV intersectionPoint, int numSplits)
		{
			double param = this.parameterNearPoint(intersectionPoint);
			int span = this.findSpanAndMultiplicity(param)[0];
			int firstSpan = span;
			int lastSpan = span;
			double polygonSize = (double)this.ControlPolygonSize;
			double curveDegree = (double)this.Degree;
			// Equals n+p-1, so the test below adds the next span only while span < n-1, the last
			// valid span; the previous span is added only while span > p.
			double controlPolygonSize2 = polygonSize + curveDegree - 1;
			if ((double)span > curveDegree)
			{
				firstSpan = span - 1;
			}
			if ((double)span < controlPolygonSize2 - curveDegree)
			{
				lastSpan = span + 1;
			}
			int spanCount = lastSpan - firstSpan + 1;
			double[] newKnots = new double[numSplits * spanCount];
			int newKnotCount = 0;
			double[] knotVector = this.KnotVector;
			for (int i = firstSpan; i <= lastSpan; i++)
			{
				double step = (knotVector[i + 1] - knotVector[i]) / (double)numSplits;
				// Spans shorter than numSplits * 1e-10, including the zero-length spans of
				// repeated knots, get no new knots.
				if (step > 0.0000000001)
				{
					for (int j = 1; j < numSplits; j++)
					{
						double spanStart = knotVector[i];
						newKnots[newKnotCount++] = spanStart + (double)j * step;
					}
				}
			}
			if (newKnotCount > 0)
			{
				this.insertKnots(newKnotCount, newKnots);
			}
			double[] controlPoints = this.ControlPoints;
			PolyLineUV polyLine = new PolyLineUV();
			Sequence points = new Array();
			// Runs from p points before the first span to the last point affected by the inserted
			// knots.
			for (int k = firstSpan - (int)curveDegree; k <= firstSpan + spanCount - 1 + newKnotCount; k++)
			{
				points.add(new PointUV(controlPoints[2 * k], controlPoints[2 * k + 1]));
			}
			polyLine.addPoints(points);
			return polyLine;
		}

		/// <summary>
		/// Lines, circles and ellipses are converted by FigureBSplineTransformer, a B-spline is
		/// returned as the same instance, and any other figure gives null.
		/// </summary>
		private static BSplineCurveUV convertToBSpline(FigureUV that)
		{
			BSplineCurveUV spline = null;
			if (that is LineUV)
			{
				spline = FigureBSplineTransformer.convertToBSpline((LineUV)that);
			}
			else if (that is CircularFigureUV)
			{
				spline = FigureBSplineTransformer.convertToBSpline((CircularFigureUV)that);
			}
			else if (that is EllipticalFigureUV)
			{
				spline = FigureBSplineTransformer.convertToBSpline((EllipticalFigureUV)that);
			}
			else if (that is BSplineCurveUV)
			{
				spline = (BSplineCurveUV)that;
			}
			return spline;
		}

		/// <summary>
		/// Returns null outside the parameter range or when evaluation fails.
		/// </summary>
		public override PointUV getParametricPoint(double param)
		{
			double first = this.knotVector[0];
			double last = this.knotVector[this.numControlPoints + this.degree];
			if (param >= first && param <= last)
			{
				double[] point = new double[2];
				if (this.evaluate(param, 0, false, point))
				{
					return new PointUV(point[0], point[1]);
				}
			}
			return null;
		}

		public virtual bool getClosed()
		{
			return this.closed;
		}

		public override bool isClosed()
		{
			return this.getClosed();
		}

		/// <summary>
		/// Inserts a sorted batch of knots lying inside the range, so numKnots must be at least 1.
		/// Control points outside the affected spans are copied unchanged to both ends of the new
		/// arrays. The method then walks backwards from the last new knot, shifting old points and
		/// knots over and blending p points for each inserted knot. Degree 1 with knots [0,0,1,1]
		/// and points P0, P1, inserting 0.5, gives knots [0,0,0.5,1,1] and points P0, (P0+P1)/2,
		/// P1. Cached data is not reset here: split resets it afterwards, and the other callers
		/// refine copies.
		/// </summary>
		public virtual void insertKnots(int numKnots, double[] knots)
		{
			int newPoint = 0;
			int sourcePoint = 0;
			int newOffset = 0;
			int sourceOffset = 0;
			int lastKnotIndex = this.numControlPoints + this.degree;
			double[] newKnots = new double[lastKnotIndex + 1 + numKnots];
			double[] newControl = new double[2 * (this.numControlPoints + numKnots)];
			double[] newWeights = (this.rational ? new double[this.numControlPoints + numKnots] : null);
			int firstSpan = this.findSpan(knots[0]);
			int endSpan = this.findSpan(knots[numKnots - 1]);
			endSpan++;
			for (int i = 0; i <= firstSpan - this.degree; i++)
			{
				newControl[2 * i] = this.controlPoints[2 * i];
				newControl[2 * i + 1] = this.controlPoints[2 * i + 1];
				if (this.rational)
				{
					newWeights[i] = this.weights[i];
				}
			}
			for (int j = endSpan - 1; j <= this.numControlPoints - 1; j++)
			{
				newPoint = j + numKnots;
				newOffset = 2 * newPoint;
				sourceOffset = 2 * j;
				newControl[newOffset] = this.controlPoints[sourceOffset];
				newControl[newOffset + 1] = this.controlPoints[sourceOffset + 1];
				if (this.rational)
				{
					newWeights[newPoint] = this.weights[j];
				}
			}
			for (int k = 0; k <= firstSpan; k++)
			{
				newKnots[k] = this.knotVector[k];
			}
			for (int l = endSpan + this.degree; l <= lastKnotIndex; l++)
			{
				newKnots[l + numKnots] = this.knotVector[l];
			}
			int oldKnotIndex = endSpan + this.degree - 1;
			int newKnotIndex = endSpan + this.degree + numKnots - 1;
			for (int knotIndex = numKnots - 1; knotIndex >= 0; knotIndex--)
			{
				// Moves old knots and their control points that lie above the knot being inserted
				// to their shifted positions.
				while (knots[knotIndex] <= this.knotVector[oldKnotIndex] && oldKnotIndex > firstSpan)
				{
					newPoint = newKnotIndex - this.degree - 1;
					sourcePoint = oldKnotIndex - this.degree - 1;
					newOffset = 2 * newPoint;
					sourceOffset = 2 * sourcePoint;
					newControl[newOffset] = this.controlPoints[sourceOffset];
					newControl[newOffset + 1] = this.controlPoints[sourceOffset + 1];
					if (this.rational)
					{
						newWeights[newPoint] = this.weights[sourcePoint];
					}
					newKnots[newKnotIndex] = this.knotVector[oldKnotIndex];
					newKnotIndex--;
					oldKnotIndex--;
				}
				newPoint = newKnotIndex - this.degree - 1;
				sourcePoint = newKnotIndex - this.degree;
				newOffset = 2 * newPoint;
				sourceOffset = 2 * sourcePoint;
				newControl[newOffset] = newControl[sourceOffset];
				newControl[newOffset + 1] = newControl[sourceOffset + 1];
				if (this.rational)
				{
					newWeights[newPoint] = newWeights[sourcePoint];
				}
				for (int m = 1; m <= this.degree; m++)
				{
					newPoint = newKnotIndex - this.degree + m;
					double alpha = newKnots[newKnotIndex + m] - knots[knotIndex];
					// A zero alpha comes from a repeated knot, so the point is copied instead of
					// blended.
					if (alpha == 0)
					{
						newOffset = 2 * (newPoint - 1);
						sourceOffset = 2 * newPoint;
						newControl[newOffset] = newControl[sourceOffset];
						newControl[newOffset + 1] = newControl[sourceOffset + 1];
						if (this.rational)
						{
							newWeights[newPoint - 1] = newWeights[newPoint];
						}
					}
					else
					{
						double weight1 = (this.rational ? newWeights[newPoint - 1] : 1);
						double weight2 = (this.rational ? newWeights[newPoint] : 1);
						// The blend ratio is the new knot's position within the old knot interval,
						// which lies between 0 and 1.
						alpha = alpha / (newKnots[newKnotIndex + m] - this.knotVector[oldKnotIndex - this.degree + m]);
						newOffset = 2 * (newPoint - 1);
						sourceOffset = 2 * newPoint;
						newControl[newOffset] = alpha * newControl[newOffset] * weight1 + (1 - alpha) * newControl[sourceOffset] * weight2;
						newControl[newOffset + 1] = alpha * newControl[newOffset + 1] * weight1 + (1 - alpha) * newControl[sourceOffset + 1] * weight2;
						if (this.rational)
						{
							newWeights[newPoint - 1] = alpha * newWeights[newPoint - 1] + (1 - alpha) * newWeights[newPoint];
							int blendedOffset = 2 * (newPoint - 1);
							newControl[blendedOffset] = newControl[blendedOffset] / newWeights[newPoint - 1];
							newControl[blendedOffset + 1] = newControl[blendedOffset + 1] / newWeights[newPoint - 1];
						}
					}
				}
				newKnots[newKnotIndex] = knots[knotIndex];
				newKnotIndex--;
			}
			this.numControlPoints += numKnots;
			this.controlPoints = newControl;
			this.knotVector = newKnots;
			if (this.rational)
			{
				this.weights = newWeights;
			}
		}

		/// <summary>
		/// Curves count as equivalent when they have the same number of control points, all equal
		/// in the same order or all equal in reverse order; degree, knots and weights are not
		/// compared.
		/// </summary>
		public override bool isEquivalent(FigureUV figure)
		{
			if (!(figure is BSplineCurveUV))
			{
				return false;
			}
			BSplineCurveUV other = (BSplineCurveUV)figure;
			if (this.numControlPoints != other.numControlPoints)
			{
				return false;
			}
			Sequence controlPointUVs = this.ControlPointUVs;
			Sequence otherPoints = other.ControlPointUVs;
			int count = controlPointUVs.size();
			int forwardIndex = 0;
			int backwardIndex = count - 1;
			bool sameOrder = true;
			bool reverseOrder = true;
			while (forwardIndex < count)
			{
				PointUV thisPoint = (PointUV)controlPointUVs.at(forwardIndex);
				PointUV forwardPoint = (PointUV)otherPoints.at(forwardIndex);
				PointUV backwardPoint = (PointUV)otherPoints.at(backwardIndex);
				if (!thisPoint.Equals(forwardPoint))
				{
					sameOrder = false;
				}
				if (!thisPoint.Equals(backwardPoint))
				{
					reverseOrder = false;
				}
				forwardIndex++;
				backwardIndex--;
			}
			return sameOrder | reverseOrder;
		}

		public override FigureXYZ mapToFigureXYZ(PlaneXYZ figurePlane)
		{
			return new BSplineCurveXYZ(this, figurePlane);
		}

		/// <summary>
		/// Replaces the whole definition by reference without copying any array, deciding rational
		/// from the weights length, then resets cached data.
		/// </summary>
		public virtual void modifyBSplineCurve(int degree, bool periodic, bool closed, int numControlPoints, double[] controlPoints, double[] weights, double[] knotVector)
		{
			this.degree = degree;
			this.periodic = periodic;
			this.closed = closed;
			this.numControlPoints = numControlPoints;
			this.controlPoints = controlPoints;
			this.knotVector = knotVector;
			if (weights == null || weights.Length != numControlPoints)
			{
				this.rational = false;
				weights = null;
			}
			else
			{
				this.rational = true;
				this.weights = weights;
			}
			this.resetCachedData();
		}

		/// <summary>
		/// Translates the curve so that its first control point lands on referencePoint, keeping
		/// each point's offset from the first. Points (1,1),(3,2) with reference (10,0) become
		/// (10,0),(12,1).
		/// </summary>
		public override void modifyFigure(PointUV referencePoint)
		{
			Sequence movedPoints = new Array();
			Sequence controlPointUVs = this.ControlPointUVs;
			for (int i = 0; i < this.numControlPoints; i++)
			{
				PointUV controlPoint = (PointUV)controlPointUVs.at(i);
				VectorUV offset = new VectorUV((PointUV)controlPointUVs.front(), controlPoint);
				movedPoints.add(referencePoint.offset(offset));
			}
			double[] newControlPoints = new double[2 * this.numControlPoints];
			for (int j = 0; j < this.numControlPoints; j++)
			{
				newControlPoints[2 * j] = ((PointUV)movedPoints.at(j)).u;
				newControlPoints[2 * j + 1] = ((PointUV)movedPoints.at(j)).v;
			}
			this.modifyBSplineCurve(this.degree, this.periodic, this.closed, this.numControlPoints, newControlPoints, this.weights, this.knotVector);
		}

		/// <summary>
		/// Moves the curve point at param toward toPt by moving the single control point whose node
		/// is nearest param. The move is divided by that point's basis value so the curve point
		/// covers about the requested length: a basis value of 0.5 and a gap of 2 move the control
		/// point by 4. Gaps of 1e-6 or less are ignored.
		/// </summary>
		public virtual void movePoint(double param, PointUV toPt)
		{
			double[] curvePoint = new double[2];
			this.evaluate(param, 0, false, curvePoint);
			VectorUV move = new VectorUV(new PointUV(curvePoint[0], curvePoint[1]), toPt);
			double length = move.Length;
			if (length <= 0.000001)
			{
				return;
			}
			move = move.normalize();
			double[] nodes = this.Nodes;
			double nearestDistance = Math.Abs(param - nodes[0]);
			int nearestIndex = 0;
			for (int i = 1; i < this.numControlPoints; i++)
			{
				double distance = Math.Abs(param - nodes[i]);
				if (distance < nearestDistance)
				{
					nearestDistance = distance;
					nearestIndex = i;
				}
			}
			double controlMove = length / this.basisFunctionAtParam(nearestIndex, param);
			double weight = 1;
			if (this.rational)
			{
				weight = this.weights[nearestIndex];
			}
			int uIndex = 2 * nearestIndex;
			// For a rational curve the coordinates are scaled by the weight and controlMove is
			// added to the weight; for a non-rational curve the weight is 1 and the coordinates
			// are simply offset.
			this.controlPoints[uIndex] = this.controlPoints[uIndex] * weight + controlMove * move.u;
			if (this.rational)
			{
				this.weights[nearestIndex] = weight + controlMove;
			}
			int vIndex = 2 * nearestIndex + 1;
			this.controlPoints[vIndex] = this.controlPoints[vIndex] * weight + controlMove * move.v;
			this.resetCachedData();
		}

		/// <summary>
		/// A projection that throws, for example when Newton iteration does not converge, yields
		/// parameter 0.
		/// </summary>
		public override double getParameterAtPoint(PointUV point)
		{
			try
			{
				return this.parameterNearPoint(point);
			}
			catch (Exception)
			{
				return 0;
			}
		}

		/// <summary>
		/// Points within 1e-6 of the start or of an open curve's end return the end knots directly.
		/// Otherwise each span of non-zero length is sampled at 11 evenly spaced parameters,
		/// skipping the shared span starts after the first, and the nearest sample seeds Newton
		/// iteration. That iteration minimizes the squared distance to the point. It throws if
		/// evaluation fails or if 101 iterations pass without converging.
		/// </summary>
		public virtual double parameterNearPoint(PointUV point)
		{
			if ((new VectorUV(this.Start, point)).LengthSquared <= 0.000000000001)
			{
				return this.knotVector[0];
			}
			if (!this.closed && (new VectorUV(this.End, point)).LengthSquared <= 0.000000000001)
			{
				return this.knotVector[this.numControlPoints + this.degree];
			}
			double param = this.knotVector[this.degree];
			double bestDistanceSquared = 1.7976931348623157E+308;
			double[] samplePoint = new double[2];
			for (int i = this.degree; i <= this.numControlPoints - 1; i++)
			{
				double step = (this.knotVector[i + 1] - this.knotVector[i]) / 10;
				for (int j = (i == this.degree ? 0 : 1); j <= 10; j++)
				{
					double sampleParam = this.knotVector[i] + (double)j * step;
					if (this.evaluate(sampleParam, 0, false, samplePoint))
					{
						double distanceSquared = (point.u - samplePoint[0]) * (point.u - samplePoint[0]) + (point.v - samplePoint[1]) * (point.v - samplePoint[1]);
						if (distanceSquared < bestDistanceSquared)
						{
							param = sampleParam;
							bestDistanceSquared = distanceSquared;
						}
					}
				}
			}
			int iterations = 0;
			double[] derivatives = new double[6];
			double[] difference = new double[2];
			if (!this.evaluate(param, (this.degree >= 2 ? 2 : 1), false, derivatives))
			{
				string messagePrefix = "Failed to evaluate bspline at parameter = ";
				object[] messageParts = new object[] { param };
				throw new Exception(string.Concat(messagePrefix, string.Concat(messageParts)));
			}
			// A degree-1 curve has no second derivative; only the first derivative was requested,
			// so the curvature terms are set to zero.
			if (this.degree < 2)
			{
				derivatives[4] = 0;
				derivatives[5] = 0;
			}
			do
			{
				difference[0] = derivatives[0] - point.u;
				difference[1] = derivatives[1] - point.v;
				double distance = Math.Sqrt(difference[0] * difference[0] + difference[1] * difference[1]);
				if (distance <= 0.000001)
				{
					return param;
				}
				double speed = Math.Sqrt(derivatives[2] * derivatives[2] + derivatives[3] * derivatives[3]);
				double newtonNumerator = derivatives[2] * difference[0] + derivatives[3] * difference[1];
				if (Math.Abs(newtonNumerator) / (speed * distance) < -1.7976931348623157E+308)
				{
					return param;
				}
				// Newton step for f(t) = C'(t)·(C(t)-P): the derivative is C''·(C-P) + |C'|².
				double newtonDenominator = derivatives[4] * difference[0] + derivatives[5] * difference[1] + speed * speed;
				double nextParam = param - newtonNumerator / newtonDenominator;
				// Closed curves wrap past the ends (range [0,3]: 3.4 becomes 0.4 and -0.2 becomes
				// 2.8); open curves clamp to the range instead.
				if (this.closed)
				{
					if (nextParam >= this.knotVector[0])
					{
						if (nextParam > this.knotVector[this.numControlPoints + this.degree])
						{
							nextParam = this.knotVector[0] + (nextParam - this.knotVector[this.numControlPoints + this.degree]);
						}
					}
					else
					{
						nextParam = this.knotVector[this.numControlPoints + this.degree] - (this.knotVector[0] - nextParam);
					}
				}
				else if (nextParam < this.knotVector[0])
				{
					nextParam = this.knotVector[0];
				}
				else if (nextParam > this.knotVector[this.numControlPoints + this.degree])
				{
					nextParam = this.knotVector[this.numControlPoints + this.degree];
				}
				// Stops when the step, converted to a distance by the tangent speed, is at most
				// 1e-6, returning the parameter from before the step.
				if (Math.Abs(nextParam - param) * speed <= 0.000001)
				{
					return param;
				}
				param = nextParam;
				if (!this.evaluate(param, (this.degree >= 2 ? 2 : 1), false, derivatives))
				{
					string messagePrefix = "Failed to evaluate bspline at parameter = ";
					object[] messageParts = new object[] { param };
					throw new Exception(string.Concat(messagePrefix, string.Concat(messageParts)));
				}
				iterations++;
			}
			while (iterations <= 100);
			throw new Exception("Solution failed to converge");
		}

		/// <summary>
		/// Removes up to numRemovals copies of an interior knot. A removal is accepted only if the
		/// curve moves by at most 1e-6, measured in homogeneous coordinates by
		/// weightedDistanceSquare. End knots and knots not present return 0. Each round recomputes
		/// the affected control points from both ends toward the middle into tempPoints and stops
		/// at the first removal that fails the tolerance. The knots and control points are then
		/// compacted and the arrays shrunk, and the return value is the number removed.
		/// </summary>
		public virtual int removeKnots(double knotParam, int numRemovals)
		{
			if (knotParam == this.knotVector[0] || knotParam == this.knotVector[this.KnotVectorSize - 1])
			{
				return 0;
			}
			int[] spanAndMultiplicity = this.findSpanAndMultiplicity(knotParam);
			int multiplicity = spanAndMultiplicity[1];
			if (multiplicity == 0)
			{
				return 0;
			}
			int span = spanAndMultiplicity[0];
			double tolerance = 1E-06;
			int lastKnotIndex = this.numControlPoints + this.degree;
			int order = this.degree + 1;
			double[] tempPoints = new double[2 * (numRemovals + order)];
			double[] tempWeights = (this.rational ? new double[numRemovals + order] : null);
			// Index of the first control point to drop; later removals widen the dropped range
			// around it.
			int firstOut = (2 * span - multiplicity - this.degree) / 2;
			int last = span - multiplicity;
			int first = span - this.degree;
			int removed = 0;
			while (removed < numRemovals)
			{
				int offset = first - 1;
				tempPoints[0] = this.controlPoints[2 * offset];
				tempPoints[1] = this.controlPoints[2 * offset + 1];
				tempPoints[2 * (last + 1 - offset)] = this.controlPoints[2 * (last + 1)];
				tempPoints[2 * (last + 1 - offset) + 1] = this.controlPoints[2 * (last + 1) + 1];
				if (this.rational)
				{
					tempWeights[0] = this.weights[offset];
					tempWeights[last + 1 - offset] = this.weights[last + 1];
				}
				int leftIndex = first;
				int rightIndex = last;
				int leftTemp = 1;
				int rightTemp = last - offset;
				bool removable = false;
				while (rightIndex - leftIndex > removed)
				{
					double leftAlpha = (knotParam - this.knotVector[leftIndex]) / (this.knotVector[leftIndex + order + removed] - this.knotVector[leftIndex]);
					double rightAlpha = (knotParam - this.knotVector[rightIndex - removed]) / (this.knotVector[rightIndex + order] - this.knotVector[rightIndex - removed]);
					double weight1 = (this.rational ? this.weights[leftIndex] : 1);
					double weight2 = (this.rational ? tempWeights[leftTemp - 1] : 1);
					tempPoints[2 * leftTemp] = (weight1 * this.controlPoints[2 * leftIndex] - (1 - leftAlpha) * weight2 * tempPoints[2 * (leftTemp - 1)]) / leftAlpha;
					tempPoints[2 * leftTemp + 1] = (weight1 * this.controlPoints[2 * leftIndex + 1] - (1 - leftAlpha) * weight2 * tempPoints[2 * (leftTemp - 1) + 1]) / leftAlpha;
					if (this.rational)
					{
						tempWeights[leftTemp] = (weight1 - (1 - leftAlpha) * weight2) / leftAlpha;
						tempPoints[2 * leftTemp] = tempPoints[2 * leftTemp] / tempWeights[leftTemp];
						tempPoints[2 * leftTemp + 1] = tempPoints[2 * leftTemp + 1] / tempWeights[leftTemp];
					}
					weight1 = (this.rational ? this.weights[rightIndex] : 1);
					weight2 = (this.rational ? tempWeights[rightTemp + 1] : 1);
					tempPoints[2 * rightTemp] = (weight1 * this.controlPoints[2 * rightIndex] - rightAlpha * weight2 * tempPoints[2 * (rightTemp + 1)]) / (1 - rightAlpha);
					tempPoints[2 * rightTemp + 1] = (weight1 * this.controlPoints[2 * rightIndex + 1] - rightAlpha * weight2 * tempPoints[2 * (rightTemp + 1) + 1]) / (1 - rightAlpha);
					if (this.rational)
					{
						tempWeights[rightTemp] = (weight1 - rightAlpha * weight2) / (1 - rightAlpha);
						tempPoints[2 * rightTemp] = tempPoints[2 * rightTemp] / tempWeights[rightTemp];
						tempPoints[2 * rightTemp + 1] = tempPoints[2 * rightTemp + 1] / tempWeights[rightTemp];
					}
					leftIndex++;
					leftTemp++;
					rightIndex--;
					rightTemp--;
				}
				// When the two sweeps meet on one remaining original point, that point is compared
				// with the blend of its computed neighbours; otherwise the two neighbouring
				// computed points are compared with each other.
				if (rightIndex - leftIndex >= removed)
				{
					double alpha = (knotParam - this.knotVector[leftIndex]) / (this.knotVector[leftIndex + order + removed] - this.knotVector[leftIndex]);
					double weight1 = (this.rational ? tempWeights[leftTemp + removed + 1] : 1);
					double weight2 = (this.rational ? tempWeights[leftTemp - 1] : 1);
					double blendedU = alpha * weight1 * tempPoints[2 * (leftTemp + removed + 1)] + (1 - alpha) * weight2 * tempPoints[2 * (leftTemp - 1)];
					double blendedV = alpha * weight1 * tempPoints[2 * (leftTemp + removed + 1) + 1] + (1 - alpha) * weight2 * tempPoints[2 * (leftTemp - 1) + 1];
					double blendedWeight = (this.rational ? alpha * weight1 + (1 - alpha) * weight2 : 1);
					if (this.rational)
					{
						blendedU = blendedU / blendedWeight;
						blendedV = blendedV / blendedWeight;
					}
					if (BSplineCurveUV.weightedDistanceSquare(this.controlPoints[2 * leftIndex], this.controlPoints[2 * leftIndex + 1], (this.rational ? this.weights[leftIndex] : 1), blendedU, blendedV, blendedWeight) <= tolerance * tolerance)
					{
						removable = true;
					}
				}
				else if (BSplineCurveUV.weightedDistanceSquare(tempPoints[2 * (leftTemp - 1)], tempPoints[2 * (leftTemp - 1) + 1], (this.rational ? tempWeights[leftTemp - 1] : 1), tempPoints[2 * (rightTemp + 1)], tempPoints[2 * (rightTemp + 1) + 1], (this.rational ? tempWeights[rightTemp + 1] : 1)) <= tolerance * tolerance)
				{
					removable = true;
				}
				if (!removable)
				{
					break;
				}
				// The removal passed the tolerance, so the recomputed points replace the originals
				// from both ends of the affected range.
				leftIndex = first;
				rightIndex = last;
				for (; rightIndex - leftIndex > removed; leftIndex++)
				{
					this.controlPoints[2 * leftIndex] = tempPoints[2 * (leftIndex - offset)];
					this.controlPoints[2 * leftIndex + 1] = tempPoints[2 * (leftIndex - offset) + 1];
					this.controlPoints[2 * rightIndex] = tempPoints[2 * (rightIndex - offset)];
					this.controlPoints[2 * rightIndex + 1] = tempPoints[2 * (rightIndex - offset) + 1];
					if (this.rational)
					{
						this.weights[leftIndex] = tempWeights[leftIndex - offset];
						this.weights[rightIndex] = tempWeights[rightIndex - offset];
					}
					rightIndex--;
				}
				first--;
				last++;
				removed++;
			}
			if (removed == 0)
			{
				return removed;
			}
			// Shifts the knots after the removed run left by the number removed.
			for (int i = span + 1; i <= lastKnotIndex; i++)
			{
				this.knotVector[i - removed] = this.knotVector[i];
			}
			int writeIndex = firstOut;
			int lastRemovedIndex = writeIndex;
			// Widens the dropped range alternately to the right and to the left of firstOut until
			// it holds removed points; the following points are then copied down over it.
			for (int j = 1; j < removed; j++)
			{
				if (j % 2 != 1)
				{
					writeIndex--;
				}
				else
				{
					lastRemovedIndex++;
				}
			}
			for (int k = lastRemovedIndex + 1; k < this.numControlPoints; k++)
			{
				this.controlPoints[2 * writeIndex] = this.controlPoints[2 * k];
				this.controlPoints[2 * writeIndex + 1] = this.controlPoints[2 * k + 1];
				if (this.rational)
				{
					this.weights[writeIndex] = this.weights[k];
				}
				writeIndex++;
			}
			// The control point array, and for a rational curve the weights array, are reallocated
			// to their new size so that ControlPoints.Length / 2 and Weights.Length still match
			// numControlPoints.
			this.numControlPoints -= removed;
			if (removed > 0)
			{
				double[] oldControlPoints = (double[])this.controlPoints.Clone();
				this.controlPoints = new double[2 * this.numControlPoints];
				for (int l = 0; l < this.numControlPoints; l++)
				{
					this.controlPoints[2 * l] = oldControlPoints[2 * l];
					this.controlPoints[2 * l + 1] = oldControlPoints[2 * l + 1];
				}
				if (this.rational)
				{
					double[] oldWeights = this.weights;
					this.weights = new double[this.numControlPoints];
					for (int m = 0; m < this.numControlPoints; m++)
					{
						this.weights[m] = oldWeights[m];
					}
				}
			}
			this.resetCachedData();
			return removed;
		}

		/// <summary>
		/// Groups equal knots and tries to remove each whole run. After any successful removal the
		/// arrays have shifted, so the scan restarts near the beginning. Returns the total number
		/// removed, and end knots are never removed because removeKnots rejects them.
		/// </summary>
		public virtual int removeRedundantKnots()
		{
			int num;
			int numRemoved = 0;
			double knot = this.knotVector[0];
			int multiplicity = 1;
			for (int i = 1; i < this.KnotVectorSize; i = num + 1)
			{
				double nextKnot = this.knotVector[i];
				if (knot != nextKnot)
				{
					int removed = this.removeKnots(knot, multiplicity);
					if (removed <= 0)
					{
						knot = nextKnot;
						multiplicity = 1;
					}
					else
					{
						numRemoved += removed;
						i = 1;
						knot = this.knotVector[0];
						multiplicity = 1;
					}
				}
				else
				{
					multiplicity++;
				}
				num = i;
			}
			return numRemoved;
		}

		/// <summary>
		/// Reverses the control points and weights and mirrors the knots as range minus each knot
		/// in reverse order: degree 1 knots [0,0,1,3,3] become [0,0,2,3,3]. lengthData is also
		/// cleared so TotalLength rebuilds it.
		/// </summary>
		public override void reverse()
		{
			double[] newControl = new double[2 * this.numControlPoints];
			double[] newWeights = (this.rational ? new double[this.numControlPoints] : null);
			double[] newKnots = new double[this.numControlPoints + this.degree + 1];
			double range = this.knotVector[this.numControlPoints + this.degree] - this.knotVector[0];
			int sourceIndex = this.numControlPoints - 1;
			for (int i = 0; i < this.numControlPoints; i++)
			{
				newControl[2 * i] = this.controlPoints[2 * sourceIndex];
				newControl[2 * i + 1] = this.controlPoints[2 * sourceIndex + 1];
				if (this.rational)
				{
					newWeights[i] = this.weights[sourceIndex];
				}
				sourceIndex--;
			}
			sourceIndex = this.numControlPoints + this.degree;
			for (int j = 0; j <= this.numControlPoints + this.degree; j++)
			{
				newKnots[j] = range - this.knotVector[sourceIndex];
				sourceIndex--;
			}
			this.knotVector = newKnots;
			this.controlPoints = newControl;
			this.weights = newWeights;
			this.resetCachedData();
			this.lengthData = null;
		}

		public virtual void setClosed(bool closed)
		{
			if (this.closed != closed)
			{
				this.closed = closed;
				this.resetCachedData();
			}
		}

		/// <summary>
		/// Inserts param until its multiplicity equals the degree, so the curve passes through a
		/// control point there, then keeps the left or right piece with clamped knots at param.
		/// Returns false without changing anything when the multiplicity is already at least the
		/// degree. Degree 2 with [0,0,0,1,2,3,3,3], split at 1.5, gives left knots
		/// [0,0,0,1,1.5,1.5,1.5] with 4 points, and right knots [1.5,1.5,1.5,2,3,3,3] with 4
		/// points.
		/// </summary>
		public virtual bool split(double param, bool keepLeft)
		{
			int[] spanAndMultiplicity = this.findSpanAndMultiplicity(param);
			int span = spanAndMultiplicity[0];
			int multiplicity = spanAndMultiplicity[1];
			if (multiplicity >= this.degree)
			{
				return false;
			}
			int numInsertions = this.degree - multiplicity;
			double[] knots = new double[numInsertions];
			for (int i = 0; i < numInsertions; i++)
			{
				knots[i] = param;
			}
			this.insertKnots(numInsertions, knots);
			// After insertion, span indexes the control point lying at param, which becomes the
			// last point of the left piece and the first point of the right piece.
			span = span - multiplicity;
			int rightIndex = 0;
			if (keepLeft)
			{
				int writeIndex = 0;
				double[] newControl = new double[2 * (span + 1)];
				double[] newWeights = (this.rational ? new double[span + 1] : null);
				double[] newKnots = new double[span + 1 + this.degree + 1];
				int readIndex = 0;
				int clampIndex = 0;
				while (readIndex <= span)
				{
					newKnots[readIndex] = this.knotVector[readIndex];
					newControl[2 * writeIndex] = this.controlPoints[2 * readIndex];
					newControl[2 * writeIndex + 1] = this.controlPoints[2 * readIndex + 1];
					if (this.rational)
					{
						newWeights[writeIndex] = this.weights[readIndex];
					}
					readIndex++;
					writeIndex++;
				}
				this.numControlPoints = span + 1;
				this.controlPoints = newControl;
				// Fills the p+1 final knots with param, clamping the left piece's new end.
				while (clampIndex <= this.degree)
				{
					newKnots[span + clampIndex + 1] = param;
					clampIndex++;
				}
				this.knotVector = newKnots;
				this.weights = newWeights;
				this.closed = false;
			}
			else
			{
				int copiedCount = 0;
				double[] newControl = new double[2 * (this.numControlPoints - span)];
				double[] newWeights = (this.rational ? new double[this.numControlPoints - span] : null);
				double[] newKnots = new double[this.numControlPoints + this.degree + 1 - (span + 1) + 1];
				// The right piece starts with p+1 copies of param, followed by the knots that came
				// after the split point.
				for (int j = 0; j <= this.degree; j++)
				{
					newKnots[j] = param;
				}
				while (rightIndex < this.numControlPoints - span)
				{
					newControl[2 * rightIndex] = this.controlPoints[2 * (rightIndex + span)];
					newControl[2 * rightIndex + 1] = this.controlPoints[2 * (rightIndex + span) + 1];
					if (this.rational)
					{
						newWeights[rightIndex] = this.weights[rightIndex + span];
					}
					newKnots[this.degree + 1 + rightIndex] = this.knotVector[rightIndex + span + this.degree + 1];
					rightIndex++;
					copiedCount++;
				}
				this.numControlPoints -= span;
				this.controlPoints = newControl;
				this.knotVector = newKnots;
				this.weights = newWeights;
				this.closed = false;
			}
			this.resetCachedData();
			return true;
		}

		/// <summary>
		/// Inserts getSegmentCount()-1 evenly spaced knots into each span of non-zero length of a
		/// copy; the refined control polygon is close enough to the curve to serve as its mesh. If
		/// getSegmentCount returns 8 and there are 3 such spans, 21 knots are inserted. Vertices
		/// are stored as u, v, 0 triples in a single face.
		/// </summary>
		public override void generateMeshData()
		{
			BSplineCurveUV refined = (BSplineCurveUV)this.copy();
			int spanCount = this.numControlPoints - this.degree;
			double[] newKnots = new double[this.getSegmentCount() * spanCount];
			int newKnotCount = 0;
			for (int i = this.degree; i <= this.numControlPoints - 1; i++)
			{
				double spanLength = this.knotVector[i + 1] - this.knotVector[i];
				int segmentCount = this.getSegmentCount();
				double step = spanLength / (double)segmentCount;
				if (spanLength > 0)
				{
					for (int j = 1; j < segmentCount; j++)
					{
						newKnots[newKnotCount++] = this.knotVector[i] + (double)j * step;
					}
				}
			}
			refined.insertKnots(newKnotCount, newKnots);
			int refinedSize = refined.ControlPolygonSize;
			double[] controlPoints = refined.ControlPoints;
			float[] vertexData = new float[refinedSize * 3];
			int pointIndex = 0;
			int vertexIndex = 0;
			while (pointIndex < refinedSize)
			{
				vertexData[vertexIndex++] = (float)controlPoints[2 * pointIndex];
				vertexData[vertexIndex++] = (float)controlPoints[2 * pointIndex + 1];
				vertexData[vertexIndex++] = 0;
				pointIndex++;
			}
			this.buildSingleFaceMesh(vertexData);
			refined = null;
			controlPoints = null;
		}

		/// <summary>
		/// Builds a clamped uniform knot vector: p+1 zeros, interior knots 1, 2, ..., then p+1
		/// copies of n-p. Degree 2 with 5 points gives [0,0,0,1,2,3,3,3].
		/// </summary>
		private double[] computeKnotVector(int degree, int numControlPoints, double[] controlPoints, double[] weights)
		{
			double[] knots = new double[numControlPoints + degree + 1];
			for (int i = 0; i <= degree; i++)
			{
				knots[i] = 0;
			}
			for (int j = degree + 1; j < numControlPoints; j++)
			{
				knots[j] = knots[j - 1] + 1;
			}
			for (int k = numControlPoints; k <= numControlPoints + degree; k++)
			{
				knots[k] = (double)(numControlPoints - degree);
			}
			return knots;
		}

		/// <summary>
		/// Projects the point to a parameter and evaluates the curve there; a projection failure
		/// propagates as an exception.
		/// </summary>
		protected internal override PointUV getNearestPointOnFigure(PointUV dstPoint, bool isClosed, ExtentUV extents)
		{
			double param = this.parameterNearPoint(dstPoint);
			return this.getParametricPoint(param);
		}

		/// <summary>
		/// Checks the two ends of figure1 (when checkFigure1Ends) or of figure2 against the spline.
		/// An end that projects within a squared distance of about 1e-10 lies on it. Such an end
		/// removes at most one approximate intersection within a squared distance of 1e-6, so the
		/// same point is not refined as well. It is then flagged with its parameter pair, where
		/// index 0 is figure2's parameter and index 1 is figure1's. An end whose projection throws
		/// is skipped.
		/// </summary>
		private static void processEndIntersections(Sequence approxIntersections, FigureUV figure1, BSplineCurveUV figure2, bool checkFigure1Ends, PointUV[] endPoints, bool[] addEnds, double[] startParams, double[] endParams)
		{
			double hitToleranceSquared = 0.0000000000999;
			double nearToleranceSquared = 0.000001;
			addEnds[0] = addEnds[1] = false;
			BSplineCurveUV spline = null;
			if (checkFigure1Ends)
			{
				endPoints[0] = figure1.Start;
				endPoints[1] = figure1.End;
				spline = figure2;
			}
			else
			{
				endPoints[0] = figure2.Start;
				endPoints[1] = figure2.End;
				spline = (BSplineCurveUV)figure1;
			}
			for (int i = 0; i < 2; i++)
			{
				double param = 0;
				try
				{
					param = spline.parameterNearPoint(endPoints[i]);
				}
				catch (Exception exception)
				{
					continue;
				}
				double[] curvePoint = new double[2];
				spline.evaluate(param, 0, false, curvePoint);
				VectorUV gap = new VectorUV(endPoints[i].u - curvePoint[0], endPoints[i].v - curvePoint[1]);
				if (gap.LengthSquared > hitToleranceSquared)
				{
					continue;
				}
				foreach (PointUV approxIntersection in approxIntersections)
				{
					VectorUV offset = new VectorUV(endPoints[i], approxIntersection);
					if (offset.LengthSquared > nearToleranceSquared)
					{
						continue;
					}
					// Removing while enumerating is followed at once by break, so the enumeration
					// does not continue over the changed sequence.
					approxIntersections.remove(approxIntersection);
					break;
				}
				if (i == 0)
				{
					addEnds[0] = true;
					startParams[0] = (checkFigure1Ends ? param : figure2.ParametricRange[0]);
					startParams[1] = (checkFigure1Ends ? figure1.ParametricRange[0] : param);
				}
				else
				{
					addEnds[1] = true;
					endParams[0] = (checkFigure1Ends ? param : figure2.ParametricRange[1]);
					endParams[1] = (checkFigure1Ends ? figure1.ParametricRange[1] : param);
				}
			}
		}

		/// <summary>
		/// Squared distance between homogeneous points (w·x, w·y, w); with both weights 1 the
		/// weight term is zero. (1,0) with weight 2 against (2,0) with weight 1 compares (2,0,2)
		/// with (2,0,1) and gives 1.
		/// </summary>
		private static double weightedDistanceSquare(double x1, double y1, double w1, double x2, double y2, double w2)
		{
			x1 = x1 * w1;
			y1 = y1 * w1;
			x2 = x2 * w2;
			y2 = y2 * w2;
			return (x2 - x1) * (x2 - x1) + (y2 - y1) * (y2 - y1) + (w2 - w1) * (w2 - w1);
		}

		/// <summary>
		/// Tolerance relative to coordinate size: 1e-6 times the largest absolute coordinate of the
		/// two points, so points near the origin get a very small tolerance.
		/// </summary>
		private static double getEpsilonForIntersectionTest(PointUV p1, PointUV p2)
		{
			return Math.Max(Math.Max(Math.Max(Math.Abs(p1.u), Math.Abs(p1.v)), Math.Abs(p2.u)), Math.Abs(p2.v)) * 0.000001;
		}
	}
}
