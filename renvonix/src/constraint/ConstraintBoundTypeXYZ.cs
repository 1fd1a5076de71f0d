/*
 * Bound kinds for 3D pair constraints. Unknown is 0, so a default-initialized value reads as
 * Unknown.
 */
namespace com.renvonix.constraint{
	public enum ConstraintBoundTypeXYZ{
		Unknown=0,
		Logical=1,
		Equality=2,
		GreaterThanOrEqual=3,
		LessThanOrEqual=4,
		Bounded=5,
		Free=6
	}
}
