namespace com.renvonix.constraint{
	public interface IReferenceRectangleUV:IReferenceFigureUV{
		// get the increasing Parametric Direction 
		void getParametricDirection(double[] u,double[] v);
		void getParametricLimits(double[] upper,double[] lower);
		void getParametricPeriod(double[] period);
	} // IReferenceRectangleUV
} // com.renvonix.constraint
