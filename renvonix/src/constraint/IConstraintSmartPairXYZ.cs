/*
 * 3D pair constraint that also reports an actual constraint type code.
 */
namespace com.renvonix.constraint{
	public interface IConstraintSmartPairXYZ:IConstraintPairXYZ{
		int	ActualConstraintType{get;}
	} // IConstraintSmartPairXYZ
} // com.renvonix.constraint
