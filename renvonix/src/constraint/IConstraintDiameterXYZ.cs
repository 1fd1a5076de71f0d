/*
 * 3D diameter constraint exposing its value and a check against a single figure.
 */
namespace com.renvonix.constraint{
	public interface IConstraintDiameterXYZ:IConstraintXYZ{
		double Diameter{get;}
		int check(IReferenceFigureXYZ figure);
	} // IConstraintDiameterXYZ
} // com.renvonix.constraint
