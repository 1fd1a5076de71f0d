namespace com.renvonix.engineering
{
    /// <summary>   A maximum tolerance annotation. </summary>
    ///
    /// <remarks>   C10 6/21/2023. </remarks>
    public class MAXToleranceAnnotation : SimpleDimensionAnnotation
	{
        /// <summary>
        /// The private constructor means no instance can be created outside this class.
        /// </summary>
        private MAXToleranceAnnotation()
        { }
	}
}
