/*
 * 2D constraint that produces an ellipse's minor-radius value and checks it against one figure.
 */
namespace com.renvonix.constraint{
	public interface IConstraintEllipticalMinorRadiusUV:
		IConstraintUV,
		geometry.IDoubleValueProducer{
		double Radius{get;}
		int check(IReferenceFigureUV figure);
	} // IConstraintEllipticalMinorRadiusUV
} // com.renvonix.constraint
