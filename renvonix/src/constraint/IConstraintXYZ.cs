/*
 * 3D constraint base that adds matching against one or two 3D figures.
 */
namespace com.renvonix.constraint{
	public interface IConstraintXYZ:IConstraint{
		bool matches(IReferenceFigureXYZ geometryA);
		bool matches(IReferenceFigureXYZ geometryA, IReferenceFigureXYZ geometryB);
	}
}
