/*
 * An empty subclass whose private constructor blocks outside creation.
 */
namespace com.renvonix.engineering
{
	public class PlusPlusToleranceAnnotation : DeviationToleranceAnnotation
	{
		private PlusPlusToleranceAnnotation() : base()
		{
		}
	}

}
