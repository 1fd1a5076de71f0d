/*
 * Represents a three-dimensional B-spline curve held as a flat x,y,z control-point array, an
 * optional weight array and a knot vector, and hands most spline math (basis functions, knot
 * insertion and removal, splitting, reversal) to BSplineHelper. Point queries go through evaluate,
 * which chooses the rational or non-rational evaluator from the rational flag; parameterNearPoint
 * and evaluateAtPercentAlong are built on it. A polyline mesh is made by inserting extra knots
 * into a copy of the curve, and the cached segment lengths of that mesh drive percent-along
 * lookups. The set methods, the Periodic and Definition setters and modifyBSplineCurve call
 * resetCachedData so those caches are rebuilt on next use; the *Internal setters assign fields
 * without resetting.
 */
using System;

using com.objectspace.jgl;

using Array = com.objectspace.jgl.Array;

using com.renvonix.utils;

using com.renvonix.executive;

namespace com.renvonix.geometry
{
    public class BSplineCurveXYZ : FigureXYZ, IBSplineCurve, IDataAlongPathXYZ
    {
        internal int degree;
        internal bool periodic;
        internal bool closed;
        internal int numControlPoints;
        internal bool rational;
        /// <summary>
        /// Control points packed as consecutive x,y,z triples, so point k sits at indices 3k, 3k+1
        /// and 3k+2 and the array holds 3 * numControlPoints values.
        /// </summary>
        internal double[] controlPoints;
        /// <summary>
        /// One weight per control point; the curve counts as rational only when this array's length
        /// equals numControlPoints.
        /// </summary>
        internal double[] weights;
        /// <summary>
        /// Holds numControlPoints + degree + 1 values; the valid parameter range runs from
        /// knotVector[0] to knotVector[numControlPoints + degree] in the methods below.
        /// </summary>
        internal double[] knotVector;

        public BSplineCurveXYZ() : base()
        {
        }
        public BSplineCurveXYZ(int degree) : base()
        {
            this.degree = degree;
        }
        public BSplineCurveXYZ(int degree, bool closed, int numControlPoints, double[] controlPoints, double[] weights) : this(degree, /*False*/false, closed, numControlPoints, controlPoints, weights, null)
        {
        }
        /// <summary>
        /// When no knot vector is supplied, one is computed from the degree, points and weights, so
        /// the curve is always usable after construction. Weights are kept only if there is exactly
        /// one per control point; otherwise the curve is treated as non-rational and the weights
        /// field stays null.
        /// </summary>
        public BSplineCurveXYZ(int degree, bool periodic, bool closed, int numControlPoints, double[] controlPoints, double[] weights, double[] knotVector) : base()
        {
            this.degree = degree;
            this.periodic = periodic;
            this.closed = closed;
            this.numControlPoints = numControlPoints;
            this.controlPoints = controlPoints;

            if (knotVector == null)
            {
                this.knotVector = computeKnotVector(degree, numControlPoints, controlPoints, weights);
            }
            else
            {
                this.knotVector = knotVector;
            }

            if (weights == null || weights.Length != numControlPoints)
            {
                rational = /*False*/false;
            }
            else
            {
                rational = /*True*/true;
                this.weights = weights;
            }
        }
        /// <summary>
        /// Lifts a planar UV spline into 3D by mapping each UV control point through the plane,
        /// while the degree, flags, knot vector and weights are taken as the UV spline's properties
        /// return them.
        /// </summary>
        public BSplineCurveXYZ(BSplineCurveUV splineUV, PlaneXYZ figurePlane) : base()
        {
            degree = splineUV.Degree;
            periodic = splineUV.Periodic;
            closed = splineUV.getClosed();
            knotVector = splineUV.KnotVector;
            rational = splineUV.Rational;
            weights = splineUV.Weights;

            Sequence controlPoints = splineUV.ControlPointUVs;
            numControlPoints = controlPoints.size();
            // Three doubles per mapped point; count advances by three each pass, so point k lands
            // at 3k.
            this.controlPoints = new double[numControlPoints * 3];
            System.Collections.IEnumerator itr = controlPoints.elements();
            int count = 0;
            while (itr.MoveNext())
            {
                PointUV ptUV = (PointUV)itr.Current;
                PointXYZ pt = figurePlane.mapUVtoXYZ(ptUV);

                this.controlPoints[count++] = pt.x;
                this.controlPoints[count++] = pt.y;
                this.controlPoints[count++] = pt.z;
            }
        }
        public virtual double Length
        {
            get
            {
                return 0d;
            }
        }
        public override PointXYZ Centroid
        {
            get
            {
                return PointXYZ.ORIGIN_XYZ;
            }
        }
        public override Sequence ClosedFigures
        {
            get
            {
                Sequence seq = new Array();
                if (closed)
                {
                    seq.add(this);
                }
                return seq;
            }
        }
        public override Sequence OpenFigures
        {
            get
            {
                Sequence seq = new Array();
                if (!closed)
                {
                    seq.add(this);
                }
                return seq;
            }
        }
        /// <summary>
        /// Range computed by BSplineHelper from the degree, control-point count and knot vector.
        /// </summary>
        public virtual double[] ParametricRange
        {
            get
            {
                return BSplineHelper.getParametricRange(degree, numControlPoints, knotVector);
            }
        }
        public virtual Sequence SelfIntersections
        {
            get
            {
                return new Array();
            }
        }

        public override AxisXYZ StartTangent
        {
            get
            {
                // Direction runs from the first control point toward the second, which requires at
                // least two control points.
                PointXYZ p0 = getStart();
                PointXYZ p1 = new PointXYZ(controlPoints[3], controlPoints[4], controlPoints[5]);
                return new AxisXYZ(p0, p1.subtract(p0).asVector().normalize());
            }
        }
        public override AxisXYZ EndTangent
        {
            get
            {
                PointXYZ p1 = getEnd();
                // Uses the second-to-last control point, at index 3 * (numControlPoints - 2); the
                // tangent points from it toward getEnd.
                PointXYZ p0 = new PointXYZ(controlPoints[3 * (numControlPoints - 2)], controlPoints[3 * (numControlPoints - 2) + 1], controlPoints[3 * (numControlPoints - 2) + 2]);
                return new AxisXYZ(p1, p1.subtract(p0).asVector().normalize());
            }
        }
        public virtual int ControlPolygonSize
        {
            get
            {
                return numControlPoints;
            }
        }
        public virtual int KnotVectorSize
        {
            get
            {
                // Standard B-spline count n + p + 1; for example 4 control points of degree 3 need
                // 8 knots.
                return numControlPoints + degree + 1;
            }
        }

        public virtual bool Periodic
        {
            get
            {
                return periodic;
            }
            set
            {
                // Cached mesh and length data are discarded only when the flag actually changes.
                if (this.periodic != value)
                {
                    this.periodic = value;
                    resetCachedData();
                }
            }
        }
        public virtual int NumControlPoints
        {
            get
            {
                return numControlPoints;
            }
        }
        public virtual bool Rational
        {
            get
            {
                return rational;
            }
        }
        public virtual double[] Nodes
        {
            get
            {
                return BSplineHelper.getNodes(this);
            }
        }
        public virtual bool Degenerate
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Assigns without resetting cached data, so any caller must keep the mesh and length
        /// caches consistent itself.
        /// </summary>
        public virtual bool ClosedInternal
        {
            set
            {
                this.closed = value;
            }
        }
        public virtual double[] ControlPointsInternal
        {
            set
            {
                this.controlPoints = value;
            }
        }
        public virtual double[] KnotVectorInternal
        {
            set
            {
                this.knotVector = value;
            }
        }
        public virtual int NumControlPointsInternal
        {
            set
            {
                this.numControlPoints = value;
            }
        }
        public virtual double[] WeightsInternal
        {
            set
            {
                this.weights = value;
            }
        }

        public virtual IBSplineCurve Definition
        {
            set
            {
                // Anything other than a BSplineCurveXYZ is ignored and leaves this curve
                // unchanged.
                if (!(value is BSplineCurveXYZ))
                {
                    return;
                }
                degree = value.getDegree();
                // The getters used here return clones for this class, so this curve does not share
                // arrays with the source.
                controlPoints = value.getControlPoints();
                numControlPoints = value.NumControlPoints;
                if (value is FigureXYZ)
                {
                    closed = ((FigureXYZ)value).isClosed();
                }
                knotVector = value.getKnotVector();
                weights = value.getWeights();

                // Same rule as the constructor: rational only when there is one weight per control
                // point.
                if (weights == null || weights.Length != numControlPoints)
                {
                    rational = false;
                }
                else
                {
                    rational = true;
                }

                resetCachedData();
            }
        }

        public virtual int Dimension
        {
            get
            {
                return 3;
            }
        }

        public virtual double[] allBasisFunctionsAtParam(double param)
        {
            return BSplineHelper.allBasisFunctionsAtParam(param, this);
        }

        /// <summary>
        /// Control points are unpacked into PointXYZ objects, transformed as a batch, and written
        /// back into the same array in place.
        /// </summary>
        public override void applyTransform(TransformXYZ transform)
        {
            PointXYZ[] ptArr = new PointXYZ[numControlPoints];
            for (int i = 0; i < numControlPoints; i++)
            {
                ptArr[i] = new PointXYZ(controlPoints[3 * i], controlPoints[3 * i + 1], controlPoints[3 * i + 2]);
            }
            ptArr = transform.transform(ptArr);
            for (int i = 0; i < numControlPoints; i++)
            {
                controlPoints[3 * i] = ptArr[i].x;
                controlPoints[3 * i + 1] = ptArr[i].y;
                controlPoints[3 * i + 2] = ptArr[i].z;
            }
            ptArr = null;

            // When a mesh already exists it is transformed alongside the control points instead of
            // being regenerated, which keeps the vertex count and face indices unchanged.
            if (MeshReady)
            {
                // invalidate the mesh, and the length data
                int[] indices = FaceData.get();
                // Both arrays are fetched before resetCachedData so they are still in hand once
                // the caches are cleared, and can be written back through setMeshData.
                float[] vertices = VertexData.get();
                resetCachedData();

                // transform the vertices
                PointXYZ[] vertPts = new PointXYZ[VertexCount];
                int count = 0;
                int vCount = 0;
                while (count < VertexCount)
                {
                    vertPts[count] = new PointXYZ(vertices[vCount++], vertices[vCount++], vertices[vCount++]);
                    count++;
                }
                vertPts = transform.transform(vertPts);
                count = 0;
                vCount = 0;
                while (count < VertexCount)
                {
                    vertices[vCount++] = (float)vertPts[count].x;
                    vertices[vCount++] = (float)vertPts[count].y;
                    vertices[vCount++] = (float)vertPts[count].z;
                    count++;
                }

                // write out cached datas
                setMeshData(vertices, indices);
            }
        }
        public virtual double basisFunctionAtParam(int index, double param)
        {
            return BSplineHelper.basisFunctionAtParam(index, param, this);
        }
        /// <summary>
        /// Every array is cloned so the copy can be refined or edited without touching this curve;
        /// weights are cloned only for rational curves, and passing the knot vector avoids
        /// recomputing it.
        /// </summary>
        public override FigureXYZ copy()
        {
            double[] controlPointsCopy = (double[])controlPoints.Clone();
            double[] knotVectorCopy = (double[])knotVector.Clone();
            double[] weightsCopy = (rational) ? (double[])weights.Clone() : null;
            return new BSplineCurveXYZ(degree, periodic, closed, numControlPoints, controlPointsCopy, weightsCopy, knotVectorCopy);
        }
        public override object Clone()
        {
            return copy();
        }
        public virtual void dump()
        {
            System.Console.WriteLine("BSplineCurveXYZ.dump (" + ApplicationContext.getShortClassNameAndHash(this) + ") ...");
            System.Console.WriteLine("   Data :");
            System.Console.WriteLine("   degree           : " + degree.ToString());
            System.Console.WriteLine("   periodic         : " + periodic.ToString());
            System.Console.WriteLine("   closed           : " + closed.ToString());
            System.Console.WriteLine("   rational         : " + rational.ToString());
            System.Console.WriteLine("   numControlPoints : " + numControlPoints.ToString());
            int i = 0;
            for (i = 0; i < numControlPoints; i++)
            {
                System.Console.WriteLine("    CntrlPnt[" + i.ToString() + "] = {" + controlPoints[i * 3].ToString() + ", " + controlPoints[i * 3 + 1].ToString() + ", " + controlPoints[i * 3 + 2].ToString() + "}");
            }
            for (i = 0; i < knotVector.Length; i++)
            {
                System.Console.WriteLine("           Knot[" + i.ToString() + "] = " + knotVector[i].ToString());
            }
        }
        /// <summary>
        /// Writes position and derivatives into results as x,y,z triples: derivative i goes to
        /// indices 3i..3i+2, so results needs at least 3 * (numDerivatives + 1) entries, for
        /// example 6 for a point plus first derivative. Any exception from the evaluators or from a
        /// short results array is logged and reported as false instead of thrown.
        /// </summary>
        public virtual bool evaluate(double parameter, int numDerivatives, bool evaluateAtUpperSide, double[] results)
        {
            try
            {
                double[][] values;
                if (rational)
                {
                    values = BSplineHelper.evalRationalBsplineAtPar(parameter, numDerivatives, /*3*/3, numControlPoints, controlPoints, degree, knotVector, weights);
                }
                else
                {
                    values = BSplineHelper.evalNonRationalBsplineAtPar(parameter, numDerivatives, /*3*/3, numControlPoints, controlPoints, degree, knotVector);
                }

                for (int i = 0; i <= numDerivatives; i++)
                {
                    results[3 * i] = values[i][0];
                    results[3 * i + 1] = values[i][1];
                    results[3 * i + 2] = values[i][2];
                }
                return true;
            }
            catch (Exception)
            {
                ApplicationContext.log("BSplineCurveXYZ.evaluate: Caught exception");
            }
            return false;
        }
        /// <summary>
        /// Finds the point at a given percentage of the curve's meshed length, e.g. 25 percent of a
        /// total length of 8 is a target length of 2. Percentages outside 0..100 are clamped, and
        /// the two ends are answered directly from StartTangent and EndTangent with their parameter
        /// range bounds.
        /// </summary>
        public virtual bool evaluateAtPercentAlong(double percentAlong, out double paramAt, out PointXYZ pointAt, out VectorXYZ tangentAt, out bool? bIsAtTerminalPoint)
        {
            bIsAtTerminalPoint = false;
            /* Validate: the passed percentage should always be 0 <= X <= 100 */
            percentAlong = (percentAlong > 100) ? 100 : percentAlong;
            percentAlong = (percentAlong < 0) ? 0 : percentAlong;

            /* Special cases: terminal ends */
            if (percentAlong == 0)
            {
                AxisXYZ start = StartTangent;
                paramAt = ParametricRange[0];
                pointAt = start.origin;
                tangentAt = start.direction;
                bIsAtTerminalPoint = true;
                return true;
            }
            else if (percentAlong == 100)
            {
                AxisXYZ end = EndTangent;
                paramAt = ParametricRange[1];
                pointAt = end.origin;
                tangentAt = end.direction;
                bIsAtTerminalPoint = true;
                return true;
            }

            /* Now we have to compute the point */
            double thalf, thalfm1 = 0, t = TotalLength;
            double len = percentAlong / 100 * t;
            int i;
            // Walks the cumulative segment lengths until the running sum reaches the target; with
            // segment lengths {1, 3, 4} and target 2, segment 0 is passed (sum 1) and segment 1 is
            // chosen (sum 4).
            for (i = 0; i < lengthData.Length; i++)
            {
                double prevLen = thalfm1;
                thalfm1 += lengthData[i];
                if (len > thalfm1)
                {
                }
                else
                {
                    // Fraction of the chosen segment still needed; in the example mul = (2 - 1) /
                    // 3, about 0.333, measured from vertex 1 toward vertex 2.
                    double mul = (len - prevLen) / lengthData[i];
                    float[] vertices = VertexDataInternal;
                    int index = (3 * i);
                    int index1 = index + 1;
                    int index2 = index + 2;
                    int index3 = index + 3;
                    int index4 = index1 + 3;
                    int index5 = index2 + 3;
                    // Linear interpolation between mesh vertex i and vertex i + 1 gives a point on
                    // the polyline, not yet on the exact curve.
                    PointXYZ pt = new PointXYZ((1 - mul) * vertices[index] + mul * vertices[index3], (1 - mul) * vertices[index1] + mul * vertices[index4], (1 - mul) * vertices[index2] + mul * vertices[index5]);
                    // Projects the polyline point back onto the curve, then evaluates the exact
                    // position and first derivative there for the returned point and tangent.
                    paramAt = parameterNearPoint(pt);

                    double[] results = new double[6];
                    evaluate(paramAt, 1, /*False*/false, results);
                    pointAt = new PointXYZ(results[0], results[1], results[2]);
                    tangentAt = new VectorXYZ(results[3], results[4], results[5]).normalize();

                    /* Final check: make sure it isn't a terminal point within tolerance of float approximation */
                    if (percentAlong < 50)
                    {
                        if (pointAt.distance(getStart()) < 1e-6)
                        {
                            AxisXYZ start = StartTangent;
                            pointAt = start.origin;
                            tangentAt = start.direction;
                            bIsAtTerminalPoint = true;
                        }
                    }
                    else
                    {
                        if (pointAt.distance(getEnd()) < 1e-6)
                        {
                            AxisXYZ end = EndTangent;
                            pointAt = end.origin;
                            tangentAt = end.direction;
                            bIsAtTerminalPoint = true;
                        }
                    }
                    return true;
                }
            }
            // Reached only if no segment covered the target length, for example when the length
            // data is empty; the terminal flag is returned as null in that case.
            paramAt = 0;
            pointAt = null;
            tangentAt = null;
            bIsAtTerminalPoint = null;
            return false;
        }
        /// <summary>
        /// Computes and caches the mesh length on first use; the cache is recognised by lengthData
        /// being non-null, and resetCachedData clears it.
        /// </summary>
        public double TotalLength
        {
            get
            {
                if (lengthData != null)
                {
                    return totalMeshLength;
                }

                getLengthData(out totalMeshLength, out lengthData);
                return totalMeshLength;
            }
        }
        public virtual int[] findSpanAndMultiplicity(double param)
        {
            return BSplineHelper.findSpanAndMultiplicity(param, this);
        }
        public virtual int findSpan(double param)
        {
            return BSplineHelper.findSpan(param, this);
        }
        public virtual Sequence getIntersections(FigureXYZ that)
        {
            return getIntersections(that, (Sequence)new Array(), (Sequence)new Array());
        }
        public virtual Sequence getIntersections(FigureXYZ that, Sequence thisParams, Sequence thatParams)
        {
            return null;
        }
        public override PointXYZ getParametricPoint(double param)
        {
            return BSplineHelper.getParametricPointXYZ(param, this);
        }
        /// <summary>
        /// The curve's start is taken as the first control point itself.
        /// </summary>
        public override PointXYZ getStart()
        {
            return new PointXYZ(controlPoints[0], controlPoints[1], controlPoints[2]);
        }
        public override PointXYZ getEnd()
        {
            // A closed curve ends where it starts, so the last control point is ignored here.
            if (closed)
            {
                return getStart();
            }
            return new PointXYZ(controlPoints[3 * (numControlPoints - 1)], controlPoints[3 * (numControlPoints - 1) + 1], controlPoints[3 * (numControlPoints - 1) + 2]);
        }
        public virtual int getDegree()
        {
            return degree;
        }
        public virtual bool getClosed()
        {
            return closed;
        }
        /// <summary>
        /// Returns a copy, so callers cannot alter the curve through the result; the setters and
        /// ControlPointsInternal, in contrast, keep the array they are given.
        /// </summary>
        public virtual double[] getControlPoints()
        {
            return (double[])controlPoints.Clone();
        }
        public virtual double[] getKnotVector()
        {
            return (double[])knotVector.Clone();
        }
        public virtual double[] getWeights()
        {
            if (rational)
            {
                return (double[])weights.Clone();
            }
            else
            {
                return null;
            }
        }
        public override bool isClosed()
        {
            return getClosed();
        }
        public virtual void insertKnots(int numKnots, double[] knots)
        {
            BSplineHelper.insertKnots(numKnots, knots, this);
        }
        /// <summary>
        /// Replaces the whole definition at once without computing a knot vector, so the caller
        /// must pass one that matches the degree and control-point count.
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
                this.rational = /*False*/false;
                weights = null;
            }
            else
            {
                this.rational = /*True*/true;
                this.weights = weights;
            }

            resetCachedData();
        }
        public virtual void movePoint(double param, PointXYZ toPt)
        {
        }
        /// <summary>
        /// Finds the curve parameter closest to a point in two stages: a coarse sampled scan
        /// chooses a starting parameter, then Newton-Raphson on the squared distance refines it.
        /// Points within 1e-6 of the start, or of the end of an open curve, return the first or
        /// last knot at once.
        /// </summary>
        public virtual double parameterNearPoint(PointXYZ point)
        {
            if (new VectorXYZ(getStart(), point).LengthSquared <= /*1e-12*/1e-12)
            {
                return knotVector[0];
            }
            if (!closed && (new VectorXYZ(getEnd(), point).LengthSquared <= 1e-12))
            {
                return knotVector[numControlPoints + degree];
            }

            // Scan the complete Sequence of the spline for closest position
            double param = knotVector[degree];
            double currDistance = double.MaxValue;
            double[] results = new double[3];
            // Samples 11 evenly spaced parameters per knot span from index degree to
            // numControlPoints - 1; for span [0, 1] the step is 0.1. Spans after the first skip j
            // = 0 because it repeats the previous span's last sample.
            for (int i = degree; i <= numControlPoints - 1; i++)
            {
                double intervalDx = (knotVector[i + 1] - knotVector[i]) / 10;
                for (int j = (i == degree ? /*0*/0 : /*1*/1); j <= /*10*/10; j++)
                {
                    double chk_param = knotVector[i] + j * intervalDx;
                    if (evaluate(chk_param, /*0*/0, /*False*/false, results))
                    {
                        double distSq = (point.x - results[0]) * (point.x - results[0]) + (point.y - results[1]) * (point.y - results[1]) + (point.z - results[2]) * (point.z - results[2]);
                        if (distSq < currDistance)
                        {
                            param = chk_param;
                            currDistance = distSq;
                        }
                    }
                }
            }

            /** Use a newton-raphson iterator to converge to a solution
                need the result of three derivatives from evaluation
                result = [ {f(x), f'(x), f''(x) }, {g(x), g'(x), g''(x)}, {h(x), h'(x), h''(x)} ] **/
            int tol = 0;

            double[] result = new double[9];
            double[] dist = new double[3];

            // Second derivatives are requested only for degree 2 and up; for lower degrees slots
            // 6..8 are zeroed so the denominator reduces to the squared tangent length.
            if (!evaluate(param, (degree < 2) ? /*1*/1 : /*2*/2, false, result))
            {
                throw new System.Exception("Failed to evaluate bspline at parameter = " + param.ToString());
            }
            if (degree < 2)
            {
                result[6] = result[7] = result[8] = /*0*/0;
            }

            do
            {
                // 1. Setup f(a) as F:
                dist[0] = result[0] - point.x;
                dist[1] = result[1] - point.y;
                dist[2] = result[2] - point.z;

                // 2. Get the 2-Norm for distance FROM a TO f(a):
                double dflen = System.Math.Sqrt(dist[0] * dist[0] + dist[1] * dist[1] + dist[2] * dist[2]);
                // Stops when the current curve point is within 1e-6 of the target.
                if (dflen <= 1e-6)
                {
                    break;
                }

                // 3. Compute F'(a)(f(a) - f0):
                double f1len = System.Math.Sqrt(result[3] * result[3] + result[4] * result[4] + result[5] * result[5]);
                // Dot product C'(t) · (C(t) - P), the derivative of half the squared distance; it
                // is zero where the distance is stationary.
                double numerator = result[3] * dist[0] + result[4] * dist[1] + result[5] * dist[2];
                if (System.Math.Abs(numerator) / (f1len * dflen) < double.MinValue)
                {
                    break;
                }

                // 4. Compute F''(a)(f(a) - f0) + (f'(a))(f'(a)):
                double denominator = result[6] * dist[0] + result[7] * dist[1] + result[8] * dist[2] + f1len * f1len;

                // 5. Compute (a - (numerator/denominator)):
                double t = param - (numerator / denominator);

                /** A little bit of jiggery-pokery to manage wayward values **/
                if (closed)
                {
                    if (t < knotVector[0])
                    {
                        t = knotVector[numControlPoints + degree] - (knotVector[0] - t);
                    }
                    else if (t > knotVector[numControlPoints + degree])
                    {
                        t = knotVector[0] + (t - knotVector[numControlPoints + degree]);
                    }
                }
                else
                {
                    if (t < knotVector[0])
                    {
                        t = knotVector[0];
                    }
                    else if (t > knotVector[numControlPoints + degree])
                    {
                        t = knotVector[numControlPoints + degree];
                    }
                }

                // 6. Check for convergence:
                if ((System.Math.Abs(t - param) * f1len) <= 1e-6)
                {
                    break;
                }

                // * Re-evaluate the spline: 
                // * Replace the previous param with the computed one:
                param = t;

                // Re-evaluate the function at the new Parameter
                if (!evaluate(param, (degree < 2) ? /*1*/1 : /*2*/2, false, result))
                {
                    throw new System.Exception("Failed to evaluate bspline at parameter = " + param.ToString());
                }
            } while (++tol <= 100); // keep going while you havent hit the limit
            if (tol > 100)
            {
                throw new System.Exception("Solution failed to converge");
            }

            /* Returned, notice that this may be corrected by the computation of the exact closest point against this curve
               by using the above value to initilise the selection of the computed closest point */
            return param;
        }
        public virtual int removeKnots(double knotParam, int numRemovals)
        {
            return BSplineHelper.removeKnots(knotParam, numRemovals, this);
        }
        public virtual int removeRedundantKnots()
        {
            return BSplineHelper.removeRedundantKnots(this);
        }
        public override void reverse()
        {
            BSplineHelper.reverse(this);
        }
        public virtual void setClosed(bool closed)
        {
            if (this.closed != closed)
            {
                this.closed = closed;
                resetCachedData();
            }
        }
        /// <summary>
        /// The point count is derived from the array length, e.g. 12 doubles give 4 points; a null
        /// array sets the count to 0. The knot vector is left as is and is not recomputed here.
        /// </summary>
        public virtual void setControlPoints(double[] controlPoints)
        {
            this.controlPoints = controlPoints;
            if (controlPoints != null)
            {
                numControlPoints = controlPoints.Length / 3;
            }
            else
            {
                numControlPoints = 0;
            }
            resetCachedData();
        }
        public virtual void setDegree(int degree)
        {
            if (this.degree != degree)
            {
                this.degree = degree;
                resetCachedData();
            }
        }
        /// <summary>
        /// A null argument makes the curve rebuild a knot vector from its current degree, points
        /// and weights.
        /// </summary>
        public virtual void setKnotVector(double[] knotVector)
        {
            this.knotVector = knotVector;
            if (knotVector == null)
            {
                this.knotVector = computeKnotVector(degree, numControlPoints, controlPoints, weights);
            }
            resetCachedData();
        }
        /// <summary>
        /// Weights whose count does not match the control points are stored but mark the curve as
        /// non-rational, so evaluate ignores them.
        /// </summary>
        public virtual void setWeights(double[] weights)
        {
            this.weights = weights;
            if (weights == null || weights.Length != numControlPoints)
            {
                rational = /*False*/false;
            }
            else
            {
                rational = /*True*/true;
            }
            resetCachedData();
        }
        public virtual bool split(double param, bool keepLeft)
        {
            return BSplineHelper.split(param, keepLeft, this);
        }

        /// <summary>
        /// Appends the spline data to the base description in the same layout that dump prints.
        /// </summary>
        public override string ToString()
        {
            String Str = base.ToString();
            ///Start to build the string of BSplineCurveXYZ;
            String strBSpline = "\n Data :";

            strBSpline += "\n   degree           : " + degree.ToString();
            strBSpline += "\n   periodic         : " + periodic.ToString();
            strBSpline += "\n   closed           : " + closed.ToString();
            strBSpline += "\n   rational         : " + rational.ToString();
            strBSpline += "\n   numControlPoints : " + numControlPoints.ToString();
            int i;
            for (i = 0; i < numControlPoints; i++)
            {
                strBSpline += "\n    CntrlPnt[" + i.ToString() + "] = {" + controlPoints[i * 3].ToString() + ", " + controlPoints[i * 3 + 1].ToString() + ", " + controlPoints[i * 3 + 2].ToString() + "}";
            }
            strBSpline += "\n";
            for (i = 0; i < knotVector.Length; i++)
            {
                strBSpline += "\n        Knot[" + i.ToString() + "] = " + knotVector[i].ToString();
            }
            return Str + strBSpline;
        }

        public virtual double getKnot(int knotIndex)
        {
            // Indices past the end, or a missing knot vector, fall back to 1 rather than throwing.
            if (knotVector != null && knotVector.Length > knotIndex)
            {
                return knotVector[knotIndex];
            }
            return 1;
        }

        /// <summary>
        /// Builds the display polyline by inserting knots into a copy and using the refined control
        /// polygon, which approximates the curve more closely as knots are added, as mesh vertices.
        /// Working on a copy keeps this curve's definition unchanged.
        /// </summary>
        public override void generateMeshData()
        {
            BSplineCurveXYZ splineCopy = (BSplineCurveXYZ)this.copy();

            // sort the knots
            int knotCount = this.numControlPoints - this.degree;
            // One slot per extra knot per span: numControlPoints - degree spans, each receiving
            // fewer than getSegmentCount() knots.
            double[] knotArray = new double[this.getSegmentCount() * knotCount];
            int knotArrayIndex = 0;
            for (int i = this.degree; i <= this.numControlPoints - 1; i++)
            {
                double knotIval = this.knotVector[i + 1] - this.knotVector[i];

                // scale the knots param based on the number of control points
                int segments = this.getSegmentCount();
                // Each span is cut into equal parameter pieces; with span [0, 0.5] and 4 segments
                // the inserted knots are 0.125, 0.25 and 0.375.
                double dc = knotIval / segments;
                for (int j = 1; j < segments; j++)
                {
                    knotArray[knotArrayIndex++] = this.knotVector[i] + j * dc;
                }
            }

            // insert knots
            splineCopy.insertKnots(knotArrayIndex, knotArray);

            // copy data back to floating point
            int vertexCount = splineCopy.ControlPolygonSize;
            double[] vertices = splineCopy.getControlPoints();
            float[] vertexArray = new float[vertexCount * 3];
            int vCount = 0;
            int vCounter = 0;
            while (vCount < vertexCount)
            {
                // copy the vertices to the next array
                vertexArray[vCounter++] = (float)(vertices[3 * vCount]);
                vertexArray[vCounter++] = (float)(vertices[3 * vCount + 1]);
                vertexArray[vCounter++] = (float)(vertices[3 * vCount + 2]);
                vCount++;
            }

            // build the follow strip from the vertices
            buildSingleFaceMesh(vertexArray);

            // make sure the whole damn thing gets to the garbage collector
            splineCopy = null;
            vertices = null;
        }

        private double[] computeKnotVector(int degree, int numControlPoints, double[] controlPoints, double[] weights)
        {
            return BSplineHelper.computeKnotVector(degree, numControlPoints, controlPoints, weights);
        }

        private static void processEndIntersections(Sequence approxIntersections, FigureXYZ figure1, BSplineCurveXYZ figure2, bool checkFigure1Ends, PointXYZ[] endPoints, bool[] addEnds, double[] startParams, double[] endParams)
        {
        }

        /// <summary>
        /// Clears the length cache along with the base data; the -1 total is a marker, while
        /// TotalLength tests lengthData for null to decide whether to recompute.
        /// </summary>
        public override void resetCachedData()
        {
            base.resetCachedData();
            lengthData = null;
            totalMeshLength = -1d;
        }

        /// <summary>
        /// Length of each polyline segment between consecutive mesh vertices, filled by
        /// getLengthData and indexed the same way as the vertex triples in evaluateAtPercentAlong.
        /// </summary>
        private float[] lengthData;
        private double totalMeshLength;
    }
}
