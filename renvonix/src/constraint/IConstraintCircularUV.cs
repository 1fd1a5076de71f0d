/*
 * 2D circular-size constraint that also produces a double value. It reads as a diameter or a
 * radius and is checked against one figure.
 */
namespace com.renvonix.constraint{
	public interface IConstraintCircularUV:
		IConstraintUV,
		geometry.IDoubleValueProducer{
		int check(IReferenceFigureUV figure);
		double getDiameter();
		double getRadius();
		bool isDiameter();
		bool isRadius();
	} // IConstraintCircularUV
} // com.renvonix.constraint
