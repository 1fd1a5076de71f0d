/*
 * 2D dependence constraint that adds a check against a single figure, returning an int code.
 */
namespace com.renvonix.constraint{
	public interface IConstraintDependenceUV:IConstraintUV{
		int check(IReferenceFigureUV figure);
	} // IConstraintDependenceUV
} // com.renvonix.constraint
