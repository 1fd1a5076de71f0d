/*
 * Adds nothing; only code inside this class can construct it.
 */
namespace com.renvonix.engineering
{
	public class PlusMinusToleranceAnnotation : DeviationToleranceAnnotation
	{
		private PlusMinusToleranceAnnotation() : base()
		{
		}
	}

}
