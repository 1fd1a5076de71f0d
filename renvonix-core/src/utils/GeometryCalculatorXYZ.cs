/*
 * Answers 3D queries for axes, lines and B-spline curves, and throws NotSupportedException for
 * fillets, spline interpolation and slope changes. An intersection query turns each operand into
 * an axis with asAxis, intersects the two unbounded axes, then uses isOn to keep the point only if
 * it also lies on the segment of any line operand. The result is a holder with zero or one
 * triplet.
 */
using System;
using com.objectspace.jgl;

using com.renvonix.geometry;

using Array = com.objectspace.jgl.Array;

namespace com.renvonix.utils
{
  /// <summary>
  /// The 3D calculator the client installs through CalculatorXYZ.initializeClass: axis and line
  /// crossings and B-spline evaluation through the curve's own spline math.
  /// </summary>
  [Serializable()]
  public class GeometryCalculatorXYZ : CalculatorXYZ
  {
    public override CircularArcXYZ getFillet (AxisXYZ axisA, AxisXYZ axisB, double radius,
        PointXYZ indicator1, PointXYZ indicator2, PointXYZ[] help1, PointXYZ[] help2, int[] startPointIndicator)
    {
      throw new NotSupportedException("GeometryCalculatorXYZ.getFillet");
    }

    public override BSplineCurveXYZ createBSplineByInterpolation(double[] points, int degree,
      VectorXYZ slopeAtStart, VectorXYZ slopeAtEnd, VectorXYZ curvatureAtStart, VectorXYZ curvatureAtEnd,
      double? startDerivMagnitude, double? endDerviMagnitude)
    {
      throw new NotSupportedException("GeometryCalculatorXYZ.createBSplineByInterpolation");
    }

    public override BSplineCurveXYZ createBSplineByInterpolation(int ipDegree, int ipPeriodicity,
      int ipRationality, int ipRigidity, double[] ipVectors, double[] ipParameters, int[] ipTypes,
      double[] ipWeights, int[] ipDurations)
    {
      throw new NotSupportedException("GeometryCalculatorXYZ.createBSplineByInterpolation");
    }

    public override bool changeBSplineSlopeAtParameter(BSplineCurveXYZ curve, double parameter, VectorXYZ slope)
    {
      throw new NotSupportedException("GeometryCalculatorXYZ.changeBSplineSlopeAtParameter");
    }

    public override bool evaluateBSplineAtParameter(BSplineCurveXYZ curve,
      double parameter, int numDerivatives, bool evaluateAtUpperSide, double[] results)
    {
      // The curve fills results itself, and its success flag is passed straight back.
      return curve.evaluate(parameter, numDerivatives, evaluateAtUpperSide, results);
    }

    /// <summary>
    /// The crossing of two axes or lines (a line counts only between its ends).
    /// </summary>
    public override IntersectionHolderXYZ findIntersectionPoints(object first, object second)
    {
      // An empty sequence still gives a valid holder when nothing crosses.
      Sequence triplets = new Array();
      AxisXYZ a = asAxis(first), b = asAxis(second);
      // Any operand that is neither an axis nor a line, null included, makes asAxis return null
      // and the call throw.
      if (a == null || b == null)
        throw new NotSupportedException("GeometryCalculatorXYZ.findIntersectionPoints: " + first + ", " + second);
      // A null point means the unbounded axes do not cross.
      PointXYZ point = a.getIntersection(b);
      if (point != null && isOn(first, point) && isOn(second, point))
        triplets.add(new IntersectionTripletXYZ(point));
      return new IntersectionHolderXYZ(triplets);
    }

    private static AxisXYZ asAxis(object shape)
    {
      if (shape is AxisXYZ)
        return (AxisXYZ) shape;
      if (shape is LineXYZ)
        return ((LineXYZ) shape).asAxis();
      return null;
    }

    private static bool isOn(object shape, PointXYZ point)
    {
      // Only a line tests its segment, since an axis is unbounded. If one line's extension meets
      // another line, getIntersection finds that point, but this test rejects it.
      return !(shape is LineXYZ) || ((LineXYZ) shape).isPointOnSegment(point);
    }
  }
}
