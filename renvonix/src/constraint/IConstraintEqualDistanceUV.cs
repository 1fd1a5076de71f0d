/*
 * 2D pair constraint that is matched and checked against a whole sequence of figures, and reports
 * a figure-type code.
 */
namespace com.renvonix.constraint{
	public interface IConstraintEqualDistanceUV:IConstraintPairUV{
		bool matches(objectspace.jgl.Sequence figures);
		int check(objectspace.jgl.Sequence figures);
		int FiguresType{get;}
	} // IConstraintEqualDistanceUV
} // com.renvonix.constraint
