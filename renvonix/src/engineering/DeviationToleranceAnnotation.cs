/*
 * Empty abstract DimensionAnnotation subtype; only derived classes can be instantiated.
 */
namespace com.renvonix.engineering
{
	public abstract class DeviationToleranceAnnotation : DimensionAnnotation
	{
		protected internal DeviationToleranceAnnotation()
		{
		}
	}
}
