/*
 * B-spline curve contract: read degree, knots, control points and weights, evaluate points and
 * derivatives at a parameter, and remove knots. Write-only Internal setters load raw arrays, and
 * resetCachedData discards cached derived values.
 */
namespace com.renvonix.geometry
{
	public interface IBSplineCurve
	{
		int Dimension { get;}
		int KnotVectorSize { get;}
		int NumControlPoints { get;}
		bool Rational { get;}
		bool ClosedInternal { set;}
		double[] ControlPointsInternal { set;}
		double[] KnotVectorInternal { set;}
		int NumControlPointsInternal { set;}
		double[] WeightsInternal { set;}
		IBSplineCurve Definition { set;}
		bool evaluate(double parameter, int numDerivatives, bool evaluateAtUpperSide, double[] results);
		double[] getControlPoints();
		int getDegree();
		double getKnot(int index);
		double[] getKnotVector();
		double[] getWeights();
		int removeKnots(double knotParam, int numRemovals);
		void resetCachedData();
	}
}
