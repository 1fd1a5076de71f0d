/*
 * 2D constraint base that adds matching against one or two 2D figures.
 */
namespace com.renvonix.constraint{
	public interface IConstraintUV:IConstraint{
		bool matches(IReferenceFigureUV geometryA);
		bool matches(IReferenceFigureUV geometryA, IReferenceFigureUV geometryB);
	}
}
