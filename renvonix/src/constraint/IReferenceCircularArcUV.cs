/*
 * 2D circular arc figure. Its parametric direction, limits and period are returned by filling
 * arrays the caller supplies.
 */
namespace com.renvonix.constraint{
	public interface IReferenceCircularArcUV:IReferenceFigureUV{
		geometry.CircularArcUV CircularArc{get;}

		// get the increasing Parametric Direction 
		void getParametricDirection(double[] u,double[] v);
		void getParametricLimits(double[] upper,double[] lower);
		void getParametricPeriod(double[] period);
	} // IReferenceCircularArcUV
} // com.renvonix.constraint
