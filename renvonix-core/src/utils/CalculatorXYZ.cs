/*
 * Three-dimensional counterpart of CalculatorUV: it declares the same kinds of abstract fillet,
 * B-spline and intersection operations over XYZ types. It keeps its own static instance, set
 * through initializeClass and read through Singleton. Setting the UV calculator does not set this
 * one, so each needs its own initializeClass call.
 */
using System;
using com.objectspace.jgl;

using com.renvonix.geometry;
using com.renvonix.utils;

namespace com.renvonix.utils
{
  [Serializable()]
  public abstract class CalculatorXYZ
  {
    public const int SINGLETON = 0;
    public const int FIRST_SECOND_DISJOINT = 1;
    public const int FIRST_START_SECOND_START = 2;
    public const int FIRST_START_SECOND_END = 3;
    public const int FIRST_END_SECOND_START = 4;
    public const int FIRST_END_SECOND_END = 5;

    /// <summary>
    /// Separate from CalculatorUV's field and null until initializeClass runs; as a static field it
    /// is not serialized.
    /// </summary>
    private static CalculatorXYZ singleton;

    public static CalculatorXYZ Singleton
    {
      get
      {
        return singleton;
      }
    }

    public static void initializeClass (CalculatorXYZ singleton)
    {
      CalculatorXYZ.singleton = singleton;
    }

    public abstract CircularArcXYZ getFillet (AxisXYZ axisA, AxisXYZ axisB, double radius,
        PointXYZ indicator1, PointXYZ indicator2, PointXYZ[] help1, PointXYZ[] help2, int[] startPointIndicator);
    /// <summary>
    /// Unlike the UV version, this overload also takes optional derivative magnitudes for the two
    /// ends, and null passes no value.
    /// </summary>
    public abstract BSplineCurveXYZ createBSplineByInterpolation(double[] points, int degree,
      VectorXYZ slopeAtStart, VectorXYZ slopeAtEnd, VectorXYZ curvatureAtStart, VectorXYZ curvatureAtEnd,
      double? startDerivMagnitude, double? endDerviMagnitude);
    public abstract BSplineCurveXYZ createBSplineByInterpolation(int ipDegree, int ipPeriodicity,
      int ipRationality, int ipRigidity, double[] ipVectors, double[] ipParameters, int[] ipTypes,
      double[] ipWeights, int[] ipDurations);
    public abstract bool changeBSplineSlopeAtParameter(BSplineCurveXYZ curve, double parameter, VectorXYZ slope);
    /// <summary>
    /// Returns only a bool, so evaluated values reach the caller through the results array it
    /// supplies.
    /// </summary>
    public abstract bool evaluateBSplineAtParameter(BSplineCurveXYZ curve,
      double parameter, int numDerivatives, bool evaluateAtUpperSide, double[] results);
    /// <param name="first">Expected IGeometricEdge or IGeometricLoop</param>
    /// <param name="second">Expected IGeometricEdge or IGeometricLoop</param>
    /// <returns>IntersectionHolderXYZ</returns>
    public abstract IntersectionHolderXYZ findIntersectionPoints(object first, object second);
  }
}
