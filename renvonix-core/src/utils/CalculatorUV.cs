/*
 * Declares abstract two-dimensional geometry operations (expression evaluation, intersections,
 * connected figures, fillets, and B-spline interpolation, slope change and evaluation). It also
 * holds one static instance that callers reach through Singleton. initializeClass must be called
 * with a concrete subclass before Singleton is used; until then Singleton returns null.
 */
using System;
using com.objectspace.jgl;

using com.renvonix.geometry;
using com.renvonix.utils;

namespace com.renvonix.utils
{
  [Serializable()]
  public abstract class CalculatorUV
  {
    /// <summary>
    /// The SINGLETON code is the value 0 in this numbering and is separate from the Singleton
    /// property.
    /// </summary>
    public const int SINGLETON = 0;
    public const int FIRST_SECOND_DISJOINT = 1;
    public const int FIRST_START_SECOND_START = 2;
    public const int FIRST_START_SECOND_END = 3;
    public const int FIRST_END_SECOND_START = 4;
    public const int FIRST_END_SECOND_END = 5;

    /// <summary>
    /// Static fields are not serialized, so [Serializable] does not carry this instance along with
    /// a serialized calculator.
    /// </summary>
    private static CalculatorUV singleton;

    public static CalculatorUV Singleton
    {
      get
      {
        return singleton;
      }
    }

    /// <summary>
    /// Replaces any earlier instance; passing null makes Singleton return null again.
    /// </summary>
    public static void initializeClass (CalculatorUV singleton)
    {
      CalculatorUV.singleton = singleton;
    }

    /// <param name="expression">String</param>
    /// <returns>double</returns>
    public abstract double? evaluateExpression (string expression);
    /// <param name="first">Expected ITopologicalEdge or ITopologicalLoop</param>
    /// <param name="second">Expected ITopologicalEdge or ITopologicalLoop</param>
    /// <returns>IntersectionHolderUV</returns>
    public abstract IntersectionHolderUV findIntersectionPoints (object first, object second);
    /// <summary>
    /// Offsets and codes arrive as untyped Sequence containers, so the compiler does not check
    /// their element types.
    /// </summary>
    public abstract Sequence getConnectedFigures (Sequence offsets, Sequence codes);
    public abstract bool hasConstantTerms (string expression);
    public abstract CircularArcUV getFillet (AxisUV axisA, AxisUV axisB, double radius,
        PointUV indicator1, PointUV indicator2, PointUV[] help1, PointUV[] help2, int[] startPointIndicator);
    public abstract BSplineCurveUV createBSplineByInterpolation(double[] points, int degree,
      VectorUV slopeAtStart, VectorUV slopeAtEnd, VectorUV curvatureAtStart, VectorUV curvatureAtEnd);
    /// <summary>
    /// Overload that takes the interpolation data as parallel arrays plus integer settings, instead
    /// of a point array with slope and curvature end conditions.
    /// </summary>
    public abstract BSplineCurveUV createBSplineByInterpolation(int degree, int periodicity,
      int rationality, int rigidity, double[] ipVectors, double[] ipParameters, int[] ipTypes,
      double[] ipWeights, int[] ipDurations);
    public abstract bool changeBSplineSlopeAtParameter(BSplineCurveUV curve, double parameter, VectorUV slope);
    /// <returns>bool</returns>
    public abstract bool evaluateBSplineAtParameter(BSplineCurveUV curve,
      double parameter, int numDerivatives, bool evaluateAtUpperSide, double[] results);
  }
}
