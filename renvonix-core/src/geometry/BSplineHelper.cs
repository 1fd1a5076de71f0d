/*
 * Evaluates and edits B-spline and rational B-spline curves held as flat arrays: a knot vector,
 * control points packed dimension values per point, and an optional weight per point. Evaluation
 * first finds the knot span by binary search in findSpanLocal, then combines basis functions or
 * their derivatives with the control points of that span. Rational curves are lifted to
 * homogeneous form and passed through the non-rational path. The editing methods read arrays from
 * an IBSplineCurve, build or change them, and hand them back through its internal setters; split
 * relies on insertKnots having raised the split value to full multiplicity first.
 */
namespace com.renvonix.geometry
{
	using System;

	public class BSplineHelper
	{
		/// <summary>
		/// Returns the degree + 1 basis functions that can be nonzero at param, where N[r] belongs
		/// to control point span - degree + r. Starting from the degree-zero value N[0] = 1, each
		/// pass j raises the degree by one using the distances left[j] and right[j] from param to
		/// nearby knots, and saved carries one function's right-hand share into the next entry. For
		/// degree 1 with param halfway through its span, the result is [0.5, 0.5].
		/// </summary>
		public static double[] allBasisFunctionsAtParam(double param, IBSplineCurve splineCurve)
		{
			int k = splineCurve.getDegree();
			double[] U = splineCurve.getKnotVector();
			int span = BSplineHelper.findSpan(param, splineCurve);
			double[] N = new double[k + 1];
			double[] left = new double[k + 1];
			double[] right = new double[k + 1];
			N[0] = 1.0;
			for (int j = 1; j <= k; j++)
			{
				left[j] = param - U[(span + 1) - j];
				right[j] = U[span + j] - param;
				double saved = 0.0;
				for (int r = 0; r < j; r++)
				{
					double temp = N[r] / (right[r + 1] + left[j - r]);
					N[r] = saved + right[r + 1] * temp;
					saved = left[j - r] * temp;
				}
				N[j] = saved;
			}
			return N;
		}

		/// <summary>
		/// Returns the one basis function of control point index at param. The first function at
		/// the first knot and the last function at the last knot are set to 1 directly, because the
		/// half-open support test below would give 0 there. Otherwise N starts as the degree-zero
		/// functions on the k + 1 intervals of the support, each pass r builds degree r from
		/// neighbouring entries, and N[0] ends as the answer.
		/// </summary>
		public static double basisFunctionAtParam(int index, double param, IBSplineCurve splineCurve)
		{
			int numControlPoints = splineCurve.NumControlPoints;
			int k = splineCurve.getDegree();
			double[] U = splineCurve.getKnotVector();
			int n = numControlPoints + k;
			if ((index == 0 && param == U[0]) || (index == (n - k) - 1 && param == U[n]))
			{
				return 1.0;
			}
			else if (param < U[index] || param >= U[index + k + 1])
			{
				return 0.0;
			}
			else
			{
				double[] N = new double[k + 1];
				for (int j = 0; j <= k; j++)
				{
					if (param >= U[index + j] && param < U[index + j + 1])
					{
						N[j] = 1.0;
					}
					else
					{
						N[j] = 0.0;
					}
				}
				double saved = 0.0;
				for (int r = 1; r <= k; r++)
				{
					if (N[0] == 0.0)
					{
						saved = 0.0;
					}
					else
					{
						saved = ((param - U[index]) * N[0]) / (U[index + r] - U[index]);
					}
	
					for (int j = 0; j < k - r + 1; j++)
					{
						double left = U[(index + j) + 1];
						double right = U[(index + j) + r + 1];
						// A zero entry is passed through without dividing, so zero-width intervals
						// from repeated knots never reach the division.
						if (N[j + 1] == 0.0)
						{
							N[j] = saved;
							saved = 0.0;
						}
						else
						{
							double temp = N[j + 1] / (right - left);
							N[j] = saved + (right - param) * temp;
							saved = (param - left) * temp;
						}
					}
	
				}
				return N[0];
			}
		}

		public static int findSpan(double param, IBSplineCurve splineCurve)
		{
			return findSpanLocal(splineCurve.NumControlPoints, splineCurve.getDegree(), param, splineCurve.getKnotVector());
		}

		/// <summary>
		/// Returns {span, multiplicity}, counting knots equal to param down from the span and then
		/// up past it; the span follows each higher equal knot while it is below numCtrlPoints - 1.
		/// With degree 2 and knots [0,0,0,1,1,2,3,3,3], param 1 gives {4, 2}, param 3 gives {5, 3}
		/// and param 0 gives {2, 3}. A value that is not a knot gives multiplicity 0.
		/// </summary>
		public static int[] findSpanAndMultiplicity(double param, IBSplineCurve splineCurve)
		{
			int numCtrlPoints = splineCurve.NumControlPoints;
			int degree = splineCurve.getDegree();
			double[] U = splineCurve.getKnotVector();
			int[] result = new int[2];
			int span = findSpan(param, splineCurve);
			int multiplicity = 0;
			// get symmetric multiplicity (low and high around knot level)
			for (int j = span; j >= 0 && U[j] == param; j--)
			{
				multiplicity ++;
			}
			for (int j = span + 1; j <= numCtrlPoints + degree && U[j] == param; j++)
			{
				multiplicity ++;
				if (span < numCtrlPoints - 1)
				{
					span ++;
				}
			}
			result[0] = span;
			result[1] = multiplicity;
			return result;
		}

		/// <summary>
		/// Returns CK[k], the k-th derivative at u for k = 0..d, each with r coordinates read from
		/// P packed r values per point. A degree-p piece has zero derivatives above order p, so
		/// only orders up to du = min(p, d) are summed, each over control points span - p .. span.
		/// </summary>
		public static double[][] evalNonRationalBsplineAtPar(double u, int d, int r, int numControlPts, double[] P, int p, double[] U)
		{
			double[][] CK = new double[d + 1][];
			for (int i = 0; i < d + 1; i++)
			{
				CK[i] = new double[r];
			}
			int du = Math.Min(p, d);
			for (int k = p + 1; k <= d; k++)
			{
				for (int l = 0; l < r; l++)
				{
					CK[k][l] = 0.0;
				}
			}
			int span = findSpanLocal(numControlPts, p, u, U);
			double[][] nus = BSplineHelper.basisFuncDerivs(span, u, p, du, U);
			for (int k = 0; k <= du; k++)
			{
				for (int l = 0; l < r; l++)
				{
					CK[k][l] = 0.0;
				}
				for (int l = 0; l < r; l++)
				{
					for (int j = 0; j <= p; j++)
					{
						CK[k][l] = CK[k][l] + nus[k][j] * P[r * ((span - p) + j) + l];
					}
				}
			}
			return CK;
		}


		/// <summary>
		/// Derivatives up to order d of the rational curve at u. Each point is lifted to (x·w, ...,
		/// w) in Pw with stride r + 1, the non-rational routine differentiates that, and the last
		/// column of CKw gives the weight derivatives wders.
		/// </summary>
		public static double[][] evalRationalBsplineAtPar(double u, int d, int r, int numControlPts, double[] P, int p, double[] U, double[] W)
		{
			int rPlusOne = r + 1;
			double[] Pw = new double[numControlPts * (r + 1)];
			for (int i = 0; i < numControlPts; i++)
			{
				for (int j = 0; j < r; j++)
				{
					Pw[i * rPlusOne + j] = P[i * r + j] * W[i];
				}
				Pw[i * rPlusOne + r] = W[i];
			}
			double[][] CKw = BSplineHelper.evalNonRationalBsplineAtPar(u, d, r + 1, numControlPts, Pw, p, U);
			double[][] Ck = new double[d + 1][];
			for (int i = 0; i < d + 1; i++)
			{
				Ck[i] = new double[r];
			}
			double[] wders = new double[d + 1];
			double[][] bincoeff = BSplineHelper.evalBinomialCoeff(d);
			// convert from projective to cartisian space
			for (int k = 0; k <= d; k++)
			{
				for (int l = 0; l < r; l++)
				{
					Ck[k][l] = CKw[k][l];
				}
				wders[k] = CKw[k][r];
			}
			double[][] CderivK = new double[d + 1][];
			for (int i = 0; i < d + 1; i++)
			{
				CderivK[i] = new double[r];
			}
			double[] tmp = new double[r];
			// Each order uses CderivK[k] = (A[k] - sum for i = 1..k of
			// C(k,i)·wders[i]·CderivK[k-i]) / wders[0], so k must run upward; for k = 1 this is C'
			// = (A' - w'·C) / w. wders[0] is the weight at u.
			for (int k = 0; k <= d; k++)
			{
				for (int l = 0; l < r; l++)
				{
					tmp[l] = Ck[k][l];
				}
	
				for (int i = 1; i <= k; i++)
				{
					for (int j = 0; j < r; j++)
					{
						tmp[j] = tmp[j] - bincoeff[k][i] * wders[i] * CderivK[k - i][j];
					}
				}
	
				for (int j = 0; j < r; j++)
				{
					CderivK[k][j] = tmp[j] / wders[0];
				}
			}
			return CderivK;
		}


		/// <summary>
		/// Returns null when param lies outside [first knot, last knot] or when the curve's
		/// evaluate reports failure.
		/// </summary>
		public static PointXYZ getParametricPointXYZ(double param, IBSplineCurve splineCurve)
		{
			double[] U = splineCurve.getKnotVector();
			int p = splineCurve.getDegree();
			int n = splineCurve.NumControlPoints;
			double min = U[0];
			double max = U[n + p];
			if (param >= min && param <= max)
			{
				double[] P = new double[3];
				if (splineCurve.evaluate(param, 0, false, P))
				{
					return new PointXYZ(P[0], P[1], P[2]);
				}
			}
			return null;
		}

		/// <summary>
		/// With degree 2, 5 points and knots [0,0,0,1,2,3,3,3] this gives {0, 3}.
		/// </summary>
		public static double[] getParametricRange(int degree, int numControlPoints, double[] knotVector)
		{
			return new double[]
			{
				knotVector[0], knotVector[numControlPoints + degree]
			};
		}

		/// <summary>
		/// One node per control point: the mean of knotVector[j+1 .. j+degree]. Degree 2 with knots
		/// [0,0,0,1,2,2,2] gives [0, 0.5, 1.5, 2].
		/// </summary>
		public static double[] getNodes(IBSplineCurve splineCurve)
		{
			int k = splineCurve.NumControlPoints;
			int degree = splineCurve.getDegree();
			double[] knotVector = splineCurve.getKnotVector();
			double[] nodes = new double[k];
			for (int j = 0; j < k; j++)
			{
				nodes[j] = 0.0;
				for (int i = 1; i <= degree; i++)
				{
					nodes[j] = nodes[j] + knotVector[j + i];
				}
				nodes[j] = nodes[j] / degree;
			}
			return nodes;
		}

		/// <summary>
		/// Inserts all values of knots, which must be in nondecreasing order, in one pass, adding
		/// numKnots knots and control points. Points up to ind - degree are copied unchanged, and
		/// points from end - 1 on are copied shifted up by numKnots. The middle is rebuilt from the
		/// back, one new knot per pass. Points stay Cartesian with separate weights: each rational
		/// blend multiplies by the weights, blends the weights and divides back.
		/// </summary>
		public static void insertKnots(int numKnots, double[] knots, IBSplineCurve splineCurve)
		{
			int index = 0;
			int index1 = 0;
			int index2 = 0;
			int index3 = 0;
			int numControlPoints = splineCurve.NumControlPoints;
			int degree = splineCurve.getDegree();
			double[] knotVector = splineCurve.getKnotVector();
			double[] controlVector = splineCurve.getControlPoints();
			int dimension = splineCurve.Dimension;
			bool rational = splineCurve.Rational;
			double[] weights = splineCurve.getWeights();

			int numPoints = numControlPoints + degree;
			double[] newKnots = new double[numPoints + 1 + numKnots];
			double[] newControl = new double[dimension * (numControlPoints + numKnots)];
			double[] newWeights = null;
			if (rational)
			{
				newWeights = new double[numControlPoints + numKnots];
			}
			// Inserting [1.5] into degree-2 knots [0,0,0,1,2,3,3,3] gives ind 3 and end 4, new
			// knots [0,0,0,1,1.5,2,3,3,3], and new points 2 and 3 equal to 0.25·P1 + 0.75·P2 and
			// 0.75·P2 + 0.25·P3.
			int ind = findSpan(knots[0], splineCurve);
			int end = findSpan(knots[numKnots - 1], splineCurve);
			end++;
			int i;
			int j;
			for (j = 0; j <= ind - degree; j++)
			{
				for (i = 0; i < dimension; i++)
				{
					newControl[(dimension * j) + i] = controlVector[(dimension * j) + i];
				}
				if (rational)
				{
					newWeights[j] = weights[j];
				}
			}
			for (j = end - 1; j <= numControlPoints - 1; j++)
			{
				index = j + numKnots;
				index1 = dimension * index;
				index2 = dimension * j;
				for (i = 0; i < dimension; i++)
				{
					newControl[index1 + i] = controlVector[index2 + i];
				}
				if (rational)
				{
					newWeights[index] = weights[j];
				}
			}
			for (j = 0; j <= ind; j++)
			{
				newKnots[j] = knotVector[j];
			}
			for (j = end + degree; j <= numPoints; j++)
			{
				newKnots[j + numKnots] = knotVector[j];
			}
			i = (end + degree) - 1;
			index = (end + degree) + numKnots - 1;
			for (j = numKnots - 1; j >= 0; j--)
			{
				// Old knots above the current new knot move to their shifted slots, together with
				// the control points they govern.
				while (knots[j] <= knotVector[i] && i > ind)
				{
					index1 = index - degree - 1;
					index2 = i - degree - 1;
					index3 = dimension * index1;
					int index4 = dimension * index2;
					for (int k = 0; k < dimension; k++)
					{
						newControl[index3 + k] = controlVector[index4 + k];
					}
					if (rational)
					{
						newWeights[index1] = weights[index2];
					}
					newKnots[index] = knotVector[i];
					index--;
					i--;
				}
	
				index1 = index - degree - 1;
				index2 = index - degree;
				index3 = dimension * index1;
				int index5 = dimension * index2;
				for (int k = 0; k < dimension; k++)
				{
					newControl[index3 + k] = newControl[index5 + k];
				}
				if (rational)
				{
					newWeights[index1] = newWeights[index2];
				}
				for (int l = 1; l <= degree; l++)
				{
					index1 = index - degree + l;
					double alpha = newKnots[index + l] - knots[j];
					// A zero alpha gives the left point no share in the blend, so the right
					// neighbour is copied directly.
					if (alpha == 0.0)
					{
						index3 = dimension * (index1 - 1);
						index5 = dimension * index1;
						for (int k = 0; k < dimension; k++)
						{
							newControl[index3 + k] = newControl[index5+ k];
						}
						if (rational)
						{
							newWeights[index1 - 1] = newWeights[index1];
						}
					}
					else
					{
						double weight1 = rational ? newWeights[index1 - 1] : 1;
						double weight2 = rational ? newWeights[index1] : 1;
						alpha = alpha / (newKnots[index + l] - knotVector[(i - degree) + l]);
						index3 = dimension * (index1 - 1);
						index5 = dimension * index1;
						for (int k = 0; k < dimension; k++)
						{
							newControl[index3 + k] = (((alpha * newControl[index3 + k]) * weight1) +
								((1.0 - alpha) * newControl[index5 + k] * weight2));
						}
						if (rational)
						{
							newWeights[index1 - 1] = (alpha * newWeights[index1 - 1]) +
								((1.0 - alpha) * newWeights[index1]);
							index3 = dimension * (index1 - 1);
							for (int k = 0; k < dimension; k++)
							{
								newControl[index3 + k] = newControl[index3 + k] / newWeights[index1 - 1];
							}
						}
					}
				}
				// The knot is placed after its points are built, and index moves down for the next
				// smaller knot.
				newKnots[index] = knots[j];
				index--;
			}
			splineCurve.NumControlPointsInternal = numControlPoints + numKnots;
			splineCurve.ControlPointsInternal = newControl;
			splineCurve.KnotVectorInternal = newKnots;
			if (rational)
			{
				splineCurve.WeightsInternal = newWeights;
			}
		}

		/// <summary>
		/// Tries to remove knotParam up to numRemovals times and returns how many removals
		/// succeeded; the first knot, the last knot and values that are not knots return 0 at once.
		/// A removal is kept only if the recomputed points agree within tol (1e-6), compared as
		/// squared homogeneous distance against tol squared. The first failure ends the attempts,
		/// and a result of 0 leaves the curve untouched.
		/// </summary>
		public static int removeKnots(double knotParam, int numRemovals, IBSplineCurve splineCurve)
		{
			double[] U = splineCurve.getKnotVector();
			int np = splineCurve.NumControlPoints;
			double[] Pw = splineCurve.getControlPoints();
			int dim = splineCurve.Dimension;
			int p = splineCurve.getDegree();
			bool rational = splineCurve.Rational;
			double[] weights = splineCurve.getWeights();
			if (knotParam == U[0] || knotParam == U[U.Length - 1])
			{
				return 0;
			}
			int[] spanAndMultiplicity = findSpanAndMultiplicity(knotParam, splineCurve);
			int s = spanAndMultiplicity[1];
			if (s == 0) // nothing to remove
			{
				return 0;
			}
			// r is the last index holding knotParam and s is its multiplicity. first..last are the
			// points the next removal rewrites, widening by one on each side after each success.
			int r = spanAndMultiplicity[0];
			double tol = 0.000001;
			int n = np + p;
			int ord = p + 1;
			// Qdata holds replacements offset by off = first - 1, with both ends copied from the
			// unchanged neighbours.
			double[] Qdata = new double[dim * (numRemovals + ord)];
			double[] Qw = rational ? (new double[numRemovals + ord]) : null;
			// Example: r = 5, s = 1 and p = 3 give fout 3, where the final point shift starts.
			int fout = (2 * r - s - p) / 2;
			int last = r - s;
			int first = r - p;
			int t;
			for (t = 0; t < numRemovals; t++)
			{
				int off = first - 1;
				int i1;
				int i2;
				int j;
				int j2;
				double alfi, alfj;
				double w1, w2;
				bool remFlag = false;
				for (int l = 0; l < dim; l++)
				{
					Qdata[l] = Pw[dim * off + l];
					Qdata[dim * (last + 1 - off) + l] = Pw[dim * (last + 1) + l];
				}
				if (rational)
				{
					Qw[0] = weights[off];
					Qw[last + 1 - off] = weights[last + 1];
				}
				i1 = first;
				i2 = last;
				j = 1;
				j2 = last - off;
				// Points are solved inward from both ends, with Q[j] = (P[i1] - (1 - alfi)·Q[j-1])
				// / alfi on the left and Q[j2] = (P[i2] - alfj·Q[j2+1]) / (1 - alfj) on the right,
				// until the two sides meet.
				while ((i2 - i1) > t)
				{
					alfi = (knotParam - U[i1]) / (U[i1 + ord + t] - U[i1]);
					alfj = (knotParam - U[i2 - t]) / (U[i2 + ord] - U[i2 - t]);
					w1 = rational ? weights[i1] : 1.0;
					w2 = rational ? Qw[j - 1] : 1.0;
					for (int l = 0; l < dim; l++)
					{
						Qdata[dim * j + l] = ((w1 * Pw[dim * i1 + l]) - ((1.0 - alfi) * w2 * Qdata[dim * (j - 1) + l])) / alfi;
					}
					if (rational)
					{
						Qw[j] = (w1 - ((1.0 - alfi) * w2)) / alfi;
						for (int l = 0; l < dim; l++)
						{
							Qdata[dim * j + l] = Qdata[dim * j + l] / Qw[j];
						}
					}
					w1 = rational ? weights[i2] : 1.0;
					w2 = rational ? Qw[j2 + 1] : 1.0;
					for (int l = 0; l < dim; l++)
					{
						Qdata[dim * j2 + l] = ((w1 * Pw[dim * i2 + l]) - (alfj * w2 * Qdata[dim * (j2 + 1) + l])) / (1.0 - alfj);
					}
					if (rational)
					{
						Qw[j2] = (w1 - (alfj * w2)) / (1.0 - alfj);
						for (int l = 0; l < dim; l++)
						{
							Qdata[dim * j2 + l] = Qdata[dim * j2 + l] / Qw[j2];
						}
					}
					i1++;
					j++;
					i2--;
					j2--;
				}
				// If the sides crossed, their two solutions for the meeting point must coincide.
				// Otherwise the middle old point, which was not solved for, must be reproduced by
				// blending its solved neighbours.
				if ((i2 - i1) < t)
				{
	
					if (dim == 2)
					{
						if (weightedDistanceSquare(Qdata[2 * (j - 1)], Qdata[2 * (j - 1) + 1], rational ? Qw[j - 1] : 1.0,
								Qdata[2 * (j2 + 1)], Qdata[2 * (j2 + 1) + 1], rational ? Qw[j2 + 1] : 1.0) <= tol * tol)
						{
							remFlag = true;
						}
					}
					else if (weightedDistanceSquare(Qdata[3 * (j - 1)], Qdata[3 * (j - 1) + 1], Qdata[3 * (j - 1) + 2], rational ? Qw[j - 1] : 1.0,
								Qdata[3 * (j2 + 1)], Qdata[3 * (j2 + 1) + 1], Qdata[3 * (j2 + 1) + 2], rational ? Qw[j2 + 1] : 1.0) <= tol * tol)
					{
						remFlag = true;
					}
	
				}
				else
				{
					alfi = (knotParam - U[i1]) / (U[i1 + ord + t] - U[i1]);
					// get the middle one which is not reproduced
					w1 = rational ? Qw[j + t + 1] : 1.0;
					w2 = rational ? Qw[j - 1] : 1.0;
					double x = (alfi * w1 * Qdata[dim * (j + t + 1)]) + ((1.0 - alfi) * w2 * Qdata[dim * (j - 1)]);
					double y = (alfi * w1 * Qdata[dim * (j + t + 1) + 1]) + ((1.0 - alfi) * w2 * Qdata[dim * (j - 1) + 1]);
					double z = dim > 2 ? (alfi * w1 * Qdata[dim * (j + t + 1) + 2]) + ((1.0 - alfi) * w2 * Qdata[dim * (j - 1) + 2]) : 0.0;
					double w = rational ? (alfi * w1) + ((1.0 - alfi) * w2) : 1.0;
					if (rational)
					{
						x = x / w;
						y = y / w;
						if (dim > 2)
						{
							z = z / w;
						}
					}
	
					if (dim == 2)
					{
						if (weightedDistanceSquare(Pw[2 * i1], Pw[2 * i1 + 1], rational ? weights[i1] : 1.0, x, y, w) <= tol * tol)
						{
							remFlag = true;
						}
					}
					else if (dim == 3)
					{
						if (weightedDistanceSquare(Pw[dim * i1], Pw[dim * i1 + 1], Pw[dim * i1 + 2], rational ? weights[i1] : 1.0, x, y, z, w) <= tol * tol)
						{
							remFlag = true;
						}
					}
	
				}
				if (remFlag == false)
				{
					break;
				}
				i1 = first;
				i2 = last;
				while ((i2 - i1) > t)
				{
					for (int l = 0; l < dim; l++)
					{
						Pw[dim * i1 + l] = Qdata[dim * (i1 - off) + l];
						Pw[dim * i2 + l] = Qdata[dim * (i2 - off) + l];
					}
					if (rational)
					{
						weights[i1] = Qw[i1 - off];
						weights[i2] = Qw[i2 - off];
					}
					i1++;
					i2--;
				}
				first--;
				last++;
			}
			if (t == 0)
			{
				return t;
			}
			for (int k = r + 1; k <= n; k++)
			{
				U[k - t] = U[k];
			}
			// Starting from fout, i3 and j3 step outward in turn. Points after i3 then move down
			// to j3, closing the gap left by the t removed points.
			int j3 = fout;
			int i3 = j3;
			for (int k = 1; k < t; k++)
			{
				if (k % 2 == 1)
				{
					i3++;
				}
				else
				{
					j3--;
				}
			}
	
			for (int k = i3 + 1; k < np; k++)
			{
				for (int i = 0; i < dim; i++)
				{
					Pw[dim * j3 + i] = Pw[dim * k + i];
				}
				if (rational)
				{
					weights[j3] = weights[k];
				}
				j3++;
			}
			// element removed
			np -= t;
			// update control points
			splineCurve.ControlPointsInternal = Pw;
			splineCurve.WeightsInternal = weights;
			// update number of points
			splineCurve.NumControlPointsInternal = np;
			// update knot vector
			splineCurve.KnotVectorInternal = U;
			splineCurve.resetCachedData();
			return t;
		}


		/// <summary>
		/// Walks runs of equal knots and asks the curve to remove each run's value as many times as
		/// it occurs, returning the total removed. After any success it restarts from the front,
		/// because the knot vector has shifted. A run is submitted only when a different value
		/// follows it, so the final run is never submitted.
		/// </summary>
		public static int removeRedundantKnots(IBSplineCurve splineCurve)
		{
			// look for repeated knots
			int numRemoved = 0;
			double knot = splineCurve.getKnot(0);
			int multiplicity = 1;
			for (int i = 1; i < splineCurve.KnotVectorSize; i++)
			{
				double nextKnot = splineCurve.getKnot(i);
				if (knot == nextKnot)
				{
					multiplicity++;
				}
				else
				{
					int removed = splineCurve.removeKnots(knot, multiplicity);
					if (removed > 0)
					{
						numRemoved += removed;
						i = 1;
						knot = splineCurve.getKnot(0);
						multiplicity = 1;
					}
					else
					{
						knot = nextKnot;
						multiplicity = 1;
					}
				}
			}
			return numRemoved;
		}

		/// <summary>
		/// Reverses the curve's direction: points and weights are taken in reverse order and knot i
		/// becomes range - U[last - i]. Degree-2 knots [0,0,0,1,3,3,3] become [0,0,0,2,3,3,3]. The
		/// new domain starts at -U[0].
		/// </summary>
		public static void reverse(IBSplineCurve splineCurve)
		{
			int numControlPoints = splineCurve.NumControlPoints;
			double[] knotVector = splineCurve.getKnotVector();
			int degree = splineCurve.getDegree();
			int dimension = splineCurve.Dimension;
			double[] controlPoints = splineCurve.getControlPoints();
			double[] weights = splineCurve.getWeights();
			bool rational = splineCurve.Rational;
			double[] newControl = new double[dimension * numControlPoints];
			double[] newWeights = splineCurve.Rational ? new double[numControlPoints] : null;
			double[] newKnots = new double[numControlPoints + degree + 1];
			double range = knotVector[numControlPoints + degree] - knotVector[0];
			int j = numControlPoints - 1;
			for (int i = 0; i < numControlPoints; i++)
			{
				for (int k = 0; k < dimension; k++)
				{
					newControl[dimension * i + k] = controlPoints[dimension * j + k];
				}
				if (rational)
				{
					newWeights[i] = weights[j];
				}
				j--;
			}
			j = numControlPoints + degree;
			for (int i = 0; i <= numControlPoints + degree; i++)
			{
				newKnots[i] = range - knotVector[j];
				j--;
			}
			splineCurve.KnotVectorInternal = newKnots;
			splineCurve.ControlPointsInternal = newControl;
			splineCurve.WeightsInternal = newWeights;
			splineCurve.resetCachedData();
		}

		/// <summary>
		/// Cuts the curve at param, keeps the left or right piece and returns true. If param
		/// already has multiplicity of at least degree, the end knots included, it returns false
		/// and changes nothing. Raising the multiplicity to degree puts one control point on the
		/// curve at param, and both pieces share that point. Splitting degree-2 knots
		/// [0,0,0,1,2,3,3,3] at 1.5 gives 7 points: the left piece keeps 0..3 with
		/// [0,0,0,1,1.5,1.5,1.5], and the right keeps 3..6 with [1.5,1.5,1.5,2,3,3,3].
		/// </summary>
		public static bool split(double param, bool keepLeft, IBSplineCurve splineCurve)
		{
			int[] spanAndMultiplicity = findSpanAndMultiplicity(param, splineCurve);
			int span = spanAndMultiplicity[0];
			int multiplicity = spanAndMultiplicity[1];
			int degree = splineCurve.getDegree();
			int dimension = splineCurve.Dimension;
			bool rational = splineCurve.Rational;
			if (multiplicity < degree)
			{
				int numInsertions = degree - multiplicity;
				double[] knots = new double[numInsertions];
				for (int i = 0; i < numInsertions; i++)
				{
					knots[i] = param;
				}
				insertKnots(numInsertions, knots, splineCurve);
				double[] controlPoints = splineCurve.getControlPoints();
				int numControlPoints = splineCurve.NumControlPoints;
				double[] weights = splineCurve.getWeights();
				double[] knotVector = splineCurve.getKnotVector();
				// span was found before insertion. Subtracting the old multiplicity gives the
				// shared point's index: 3 for 1.5 above, and 2 for param 1, where one copy of 1
				// already existed.
				span -= multiplicity;
				if (keepLeft)
				{
					double[] newControl = new double[dimension * (span + 1)];
					double[] newWeights = rational ? new double[span + 1] : null;
					double[] newKnots = new double[span + 1 + (degree + 1)];
					for (int i = 0; i <= span; i++)
					{
						for (int k = 0; k < dimension; k++)
						{
							newControl[dimension * i + k] = controlPoints[dimension * i + k];
						}
						if (rational)
						{
							newWeights[i] = weights[i];
						}
						newKnots[i] = knotVector[i];
					}
					for (int i = 1; i <= degree + 1; i++)
					{
						newKnots[span + i] = param;
					}
					splineCurve.NumControlPointsInternal = span + 1;
					splineCurve.ControlPointsInternal = newControl;
					splineCurve.KnotVectorInternal = newKnots;
					splineCurve.WeightsInternal = newWeights;
					splineCurve.ClosedInternal = false;
				}
				else
				{
					int numRight = numControlPoints - span;
					double[] newControl = new double[dimension * numRight];
					double[] newWeights = rational ? new double[numRight] : null;
					// The length equals numRight + degree + 1.
					double[] newKnots = new double[numControlPoints + degree + 1 - (span + 1) + 1];
					for (int i = 0; i <= degree; i++)
					{
						newKnots[i] = param;
					}
					for (int i = 0; i < numRight; i++)
					{
						for (int k = 0; k < dimension; k++)
						{
							newControl[dimension * i + k] = controlPoints[dimension * (i + span) + k];
						}
						if (rational)
						{
							newWeights[i] = weights[i + span];
						}
						newKnots[degree + 1 + i] = knotVector[i + span + degree + 1];
					}
					splineCurve.NumControlPointsInternal = numRight;
					splineCurve.ControlPointsInternal = newControl;
					splineCurve.KnotVectorInternal = newKnots;
					splineCurve.WeightsInternal = newWeights;
					splineCurve.ClosedInternal = false;
				}
				splineCurve.resetCachedData();
				return true;
			}
			return false;
		}

		/// <summary>
		/// Builds a clamped uniform knot vector: degree + 1 zeros, then 1, 2, ... inside, then
		/// degree + 1 copies of numControlPoints - degree. Degree 2 with 5 points gives
		/// [0,0,0,1,2,3,3,3].
		/// </summary>
		public static double[] computeKnotVector(int degree, int numControlPoints, double[] controlPoints, double[] weights)
		{
			double[] knotVector = new double[numControlPoints + degree + 1];
			for (int i = 0; i <= degree; i++)
			{
				knotVector[i] = 0.0;
			}
			for (int i = degree + 1; i < numControlPoints; i++)
			{
				knotVector[i] = knotVector[i - 1] + 1.0;
			}
			for (int i = numControlPoints; i <= numControlPoints + degree; i++)
			{
				knotVector[i] = numControlPoints - degree;
			}
			return knotVector;
		}

		/// <summary>
		/// ders[k][j] is the k-th derivative, at u, of the degree-p basis function of control point
		/// i - p + j. ndu stores the basis functions of each degree in its upper triangle and the
		/// knot differences, which are the derivative denominators, in its lower triangle. The two
		/// rows of a swap roles between orders. The final loop scales order k by p!/(p-k)!, e.g. 6
		/// for k = 2 and p = 3. The caller in this class passes n = min(p, d).
		/// </summary>
		private static double[][] basisFuncDerivs(int i, double u, int p, int n, double[] U)
		{
			double[][] ndu = new double[p + 1][];
			for (int r = 0; r < p + 1; r++)
			{
				ndu[r] = new double[p + 1];
			}
			double[] left = new double[p + 1];
			double[] right = new double[p + 1];
			ndu[0][0] = 1.0;
			for (int j = 1; j <= p; j++)
			{
				left[j] = u - U[i + 1 - j];
				right[j] = U[i + j] - u;
				double saved = 0.0;
				for (int r = 0; r < j; r++)
				{
					ndu[j][r] = right[r + 1] + left[j - r];
					double temp = ndu[r][j - 1] / ndu[j][r];
					ndu[r][j] = saved + right[r + 1] * temp;
					saved = left[j - r] * temp;
				}
				ndu[j][j] = saved;
			}
			double[][] ders = new double[n + 1][];
			for (int k = 0; k < n + 1; k++)
			{
				ders[k] = new double[p + 1];
			}
			for (int j = 0; j <= p; j++)
			{
				ders[0][j] = ndu[j][p];
			}
			double[][] a = new double[2][];
			for (int k = 0; k < 2; k++)
			{
				a[k] = new double[p + 1];
			}
			for (int r = 0; r <= p; r++)
			{
				int s1 = 0;
				int s2 = 1;
				a[0][0] = 1.0;
				for (int k = 1; k <= n; k++)
				{
					double d = 0.0;
					int rk = r - k;
					int pk = p - k;
					if (r >= k)
					{
						a[s2][0] = a[s1][0] / ndu[pk + 1][rk];
						d = a[s2][0] * ndu[rk][pk];
					}
					int j1 = 1;
					if (rk < -1)
					{
						j1 = -rk;
					}
					int j2 = k - 1;
					if (r - 1 > pk)
					{
						j2 = p - r;
					}
					for (int j = j1; j <= j2; j++)
					{
						a[s2][j] = (a[s1][j] - a[s1][j - 1]) / ndu[pk + 1][rk + j];
						d += a[s2][j] * ndu[rk + j][pk];
					}
					if (r <= pk)
					{
						a[s2][k] = -a[s1][k - 1] / ndu[pk + 1][r];
						d += a[s2][k] * ndu[r][pk];
					}
					ders[k][r] = d;
					int swap = s1;
					s1 = s2;
					s2 = swap;
				}
			}
			int factor = p;
			for (int k = 1; k <= n; k++)
			{
				for (int j = 0; j <= p; j++)
				{
					ders[k][j] = ders[k][j] * factor;
				}
				factor *= p - k;
			}
			return ders;
		}

		/// <summary>
		/// Binomial table C(i, k) for 0 ≤ i, k ≤ d, with zero where k &gt; i. Each entry is
		/// i·(i-1)···(i-k+1) divided by k!, so C(4, 2) = 12 / 2 = 6.
		/// </summary>
		private static double[][] evalBinomialCoeff(int d)
		{
			double[][] bincoeff = new double[d + 1][];
			for (int i = 0; i < d + 1; i++)
			{
				bincoeff[i] = new double[d + 1];
			}
			for (int i = 0; i <= d; i++)
			{
				for (int k = 0; k <= d; k++)
				{
					if (k > i)
					{
						bincoeff[i][k] = 0.0;
					}
					else if (k == 0)
					{
						bincoeff[i][k] = 1.0;
					}
					else
					{
						double numerator = i;
						double denominator = k;
						for (int j = 1; j < k; j++)
						{
							numerator *= i - j;
							denominator *= j;
						}
						bincoeff[i][k] = numerator / denominator;
					}
				}
			}
			return bincoeff;
		}

		/// <summary>
		/// Binary search for s with knotVector[s] ≤ param &lt; knotVector[s+1], limited to degree
		/// .. numControlPoints - 1. The domain end knotVector[numControlPoints] gets the last span,
		/// because the half-open test would reject it. If the search stops moving, mid is returned:
		/// for degree-2 knots [0,0,0,1,2,3,3,3], param -1 yields 2 and param 5 yields 4.
		/// </summary>
		private static int findSpanLocal(int numControlPoints, int degree, double param, double[] knotVector)
		{
			if (param == knotVector[numControlPoints])
			{
				return numControlPoints - 1;
			}
			int low = degree;
			int high = numControlPoints;
			int mid = (low + high) / 2;
			while (param < knotVector[mid] || param >= knotVector[mid + 1])
			{
				if (param < knotVector[mid])
				{
					high = mid;
				}
				else
				{
					low = mid;
				}
				int next = (low + high) / 2;
				if (mid == next)
				{
					break;
				}
				mid = next;
			}
			return mid;
		}

		/// <summary>
		/// Coordinates are multiplied by their weights, and the weight difference counts as one
		/// more component. With both weights 1 this is the plain squared distance.
		/// </summary>
		private static double weightedDistanceSquare(double x1, double y1, double z1, double w1, double x2, double y2, double z2, double w2)
		{
			x1 *= w1;
			y1 *= w1;
			z1 *= w1;
			x2 *= w2;
			y2 *= w2;
			z2 *= w2;
			return (x2 - x1) * (x2 - x1) + (y2 - y1) * (y2 - y1) + (z2 - z1) * (z2 - z1) + (w2 - w1) * (w2 - w1);
		}

		private static double weightedDistanceSquare(double x1, double y1, double w1, double x2, double y2, double w2)
		{
			x1 *= w1;
			y1 *= w1;
			x2 *= w2;
			y2 *= w2;
			return (x2 - x1) * (x2 - x1) + (y2 - y1) * (y2 - y1) + (w2 - w1) * (w2 - w1);
		}
	}
}
