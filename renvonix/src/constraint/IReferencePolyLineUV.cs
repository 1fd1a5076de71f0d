/*
 * 2D polyline figure with a direction, base point and polyline value. Its parametric direction,
 * limits and period are written into arrays the caller supplies.
 */
namespace com.renvonix.constraint{
	public interface IReferencePolyLineUV:IReferenceFigureUV{
		geometry.VectorUV Direction{get;}
		geometry.PointUV BasePoint{get;}
		geometry.PolyLineUV PolyLine{get;}

		// get the increasing Parametric Direction 
		void getParametricDirection(double[] u,double[] v);
		void getParametricLimits(double[] upper,double[] lower);
		void getParametricPeriod(double[] period);
	} // IReferencePolyLineUV
} // com.renvonix.constraint
