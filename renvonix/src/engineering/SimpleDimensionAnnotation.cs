/*
 * An abstract DimensionAnnotation that adds only a protected internal constructor.
 */
namespace com.renvonix.engineering
{
	public abstract class SimpleDimensionAnnotation : DimensionAnnotation
	{
		protected internal SimpleDimensionAnnotation()
		{
		}
	}
}
