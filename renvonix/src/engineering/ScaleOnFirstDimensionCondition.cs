/*
 * Three named scaling modes, stored as the integers zero, one and two.
 */
namespace com.renvonix.engineering
{ 
	public enum ScaleOnFirstDimensionCondition
	{
		NoScaling = 0,
		PerformScaling = 1,
		CheckAndPerformWhenPossible = 2
	} // ScaleOnFirstDimensionCondition
} // com.renvonix.engineering
