/*
 * 2D pair constraint that adds three-figure forms of check, returning an int code, and of matches,
 * returning a bool.
 */
namespace com.renvonix.constraint{
	public interface IConstraintMidPointUV:IConstraintPairUV{
		int check(
			IReferenceFigureUV figureA,
			IReferenceFigureUV figureB,
			IReferenceFigureUV figureC);
		bool matches(
			IReferenceFigureUV figureA,
			IReferenceFigureUV figureB,
			IReferenceFigureUV figureC);
	} // IConstraintMidPointUV
} // com.renvonix.constraint
