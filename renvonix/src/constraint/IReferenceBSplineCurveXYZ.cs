/*
 * 3D B-spline figure exposing its curve and keeping dependent curves; removing one returns a bool.
 */
namespace com.renvonix.constraint{
	public interface IReferenceBSplineCurveXYZ:IReferenceFigureXYZ{
		geometry.BSplineCurveXYZ BSpline{get;}
		void addDependentBSplineCurveXYZ(geometry.IBSplineCurve bSplineCurve);
		bool removeDependentBSplineCurveXYZ(geometry.IBSplineCurve bSplineCurve);
	} // IReferenceBSplineCurveXYZ
} // com.renvonix.constraint
