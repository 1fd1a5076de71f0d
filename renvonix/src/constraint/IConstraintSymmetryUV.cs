/*
 * 2D pair constraint that adds three-figure forms of check, returning an int code, and of matches,
 * returning a bool.
 */
namespace com.renvonix.constraint{
	public interface IConstraintSymmetryUV:IConstraintPairUV{
		int check(
			IReferenceFigureUV figureA,
			IReferenceFigureUV figureB,
			IReferenceFigureUV figureC);
		bool matches(
			IReferenceFigureUV figureA,
			IReferenceFigureUV figureB,
			IReferenceFigureUV figureC);
	} // IConstraintSymmetryUV
} // com.renvonix.constraint
