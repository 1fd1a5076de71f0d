/*
 * 2D elliptical arc figure. Its parametric direction, limits and period come back through arrays
 * the caller supplies.
 */
namespace com.renvonix.constraint{
	public interface IReferenceEllipticalArcUV:IReferenceFigureUV{
		geometry.EllipticalArcUV EllipticalArc{get;}
		void getParametricDirection(double[] u,double[] v);
		void getParametricLimits(double[] upper,double[] lower);
		void getParametricPeriod(double[] period);
	} // IReferenceEllipticalArcUV
} // com.renvonix.constraint
