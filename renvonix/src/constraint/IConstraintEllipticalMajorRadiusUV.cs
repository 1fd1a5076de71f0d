/*
 * 2D constraint that produces an ellipse's major-radius value and checks it against one figure.
 */
namespace com.renvonix.constraint{
	public interface IConstraintEllipticalMajorRadiusUV:
		IConstraintUV,
		geometry.IDoubleValueProducer{
		double Radius{get;}
		int check(IReferenceFigureUV figure);
	} // IConstraintEllipticalMajorRadiusUV
} // com.renvonix.constraint
