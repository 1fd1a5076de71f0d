namespace com.renvonix.constraint{
	/// <summary>
	/// An angle between two sketch figures; which quadrant it measures is given by the bits in
	/// IConstraintAngleUV_Fields.
	/// </summary>
	public interface IConstraintAngleUV:
		IConstraintPairUV{
	} // IConstraintAngleUV
} // com.renvonix.constraint
