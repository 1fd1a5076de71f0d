/*
 * 3D radius constraint exposing its value and a check against a single figure.
 */
namespace com.renvonix.constraint{
	public interface IConstraintRadiusXYZ:IConstraintXYZ{
		double Radius{get;}
		int check(IReferenceFigureXYZ figure);
	} // IConstraintRadiusXYZ
} // com.renvonix.constraint
