/*
 * 2D pair constraint that produces a distance value and exposes its direction vector.
 */
namespace com.renvonix.constraint{
	public interface IConstraintDistanceUV:
		IConstraintPairUV,
		geometry.IDoubleValueProducer{
		geometry.VectorUV Direction{get;}
		double Distance{get;}
	} // IConstraintDistanceUV
} // com.renvonix.constraint
