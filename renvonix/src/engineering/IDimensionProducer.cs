/*
 * Yields a DimensionUV and its parameter, plus a base producer, a Sequence of dependent dimensions
 * and a DimensionFormatter.
 */
using com.renvonix.parametrics;
using com.objectspace.jgl;


namespace com.renvonix.engineering
{
	/// <summary>
	/// Summary description for IDimensionProducer.
	/// </summary>
	public interface IDimensionProducer
	{
		DimensionUV getDimension();
		IParameter getParameter();

		IDimensionProducer BaseDimension { get; }
		Sequence DependentDimensionSet { get; } 
		DimensionFormatter DimensionFormatter { get; } 
	}
}
