/*
 * 2D pair constraint checked against two figures plus a reference point, returning an int code.
 */
namespace com.renvonix.constraint{
	public interface IConstraintIntersectionUV:IConstraintPairUV{
		int check(IReferenceFigureUV geometryA, IReferenceFigureUV geometryB, IReferencePointUV point);
	} // IConstraintIntersectionUV
} // com.renvonix.constraint
