using com.objectspace.jgl;

namespace com.renvonix.engineering;

/// <summary>
/// Lays out a group of dimensions that hang off one base dimension (a chain, for example):
/// formatDimensions arranges the dependent dimensions relative to the base one.
/// </summary>
public abstract class DimensionFormatter
{
	private IDimensionProducer baseDimensionProducer;
	private Sequence dependentDimensionProducers = new Array();

	public virtual IDimensionProducer BaseDimensionProducer
	{
		get { return baseDimensionProducer; }
		set { baseDimensionProducer = value; }
	}

	/// <summary>
	/// The IDimensionProducer objects laid out against the base dimension.
	/// </summary>
	public virtual Sequence DependentDimensionProducers
	{
		get { return dependentDimensionProducers; }
		set { dependentDimensionProducers = value ?? new Array(); }
	}

	public abstract void formatDimensions();
}
