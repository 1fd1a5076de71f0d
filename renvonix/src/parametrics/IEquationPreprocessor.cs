/*
 * Read-only results of preprocessing an equation: unit-completed and normalized text, plus syntax
 * and dimensionality checks.
 */
namespace com.renvonix.parametrics
{
	public interface IEquationPreprocessor
	{
		string UnitCompletedForm { get; }
		bool DimensionalityValid { get; }
		bool SyntaxLegal { get; }
		string FinalNormalizedModelUnitForm { get; }
	} // IEquationPreprocessor
} // com.renvonix.parametrics
