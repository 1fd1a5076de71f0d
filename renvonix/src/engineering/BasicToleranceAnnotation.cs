using com.renvonix.utils;

namespace com.renvonix.engineering
{
	/// <summary>
	/// BasicToleranceAnnotation, added to the list of DimensionAnnotations to show the
    /// tolerance values for basic dimensions.
	/// </summary>
    public class BasicToleranceAnnotation: DimensionAnnotation
	{
		#region private constructors
    	/// <summary>
    	/// The private constructor blocks direct creation from outside this class.
    	/// </summary>
    	private BasicToleranceAnnotation()
		{
		}
	
		#endregion
	}	
}
