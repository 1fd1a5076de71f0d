/*
 * 3D pair constraint that redeclares the two distance values its pair parent already declares.
 */
namespace com.renvonix.constraint{
	public interface IConstraintDistanceXYZ:IConstraintPairXYZ{
		double Distance{get;}
		double Distance2{get;}
	} // IConstraintDistanceXYZ
} // com.renvonix.constraint
