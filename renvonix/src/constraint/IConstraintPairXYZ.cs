/*
 * 3D two-figure constraint carrying its angles, distances, bound type, half-space and orientation
 * codes, plus check, helper data and matching against one or two figures. AngleAxis is its only
 * settable member.
 */
namespace com.renvonix.constraint{
	public interface IConstraintPairXYZ:IConstraintXYZ{
		geometry.AngleUV Angle{get;}
		geometry.AngleUV Angle2{get;}
		IReferenceFigureXYZ AngleAxis{get;set;}
		double Distance{get;}
		double Distance2{get;}
		ConstraintBoundTypeXYZ BoundType{get;}
		int FirstHalfspace{get;}
		int SecondHalfspace{get;}
		int Orientation{get;}
		bool Aligned{get;}
		bool AntiAligned{get;}
		bool Unspecified{get;}
		int check(IReferenceFigureXYZ geometryA, IReferenceFigureXYZ geometryB);
		object getHelpData(IReferenceFigureXYZ figure);
		bool matches(IReferenceFigureXYZ figureA,IReferenceFigureXYZ figureB);
		bool matches(IReferenceFigureXYZ figure);
	} // IConstraintPairXYZ
} // namespace com.renvonix.constraint
