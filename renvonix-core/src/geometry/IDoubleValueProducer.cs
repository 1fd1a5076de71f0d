namespace com.renvonix.geometry
{
    /// <summary>
    /// Source of one double value read through getValue.
    /// </summary>
    public interface IDoubleValueProducer
	{
		double getValue();
	}
}
