namespace com.renvonix.geometry
{
    /// <summary>
    /// Double value producer whose value can also be set.
    /// </summary>
    public interface IDoubleValueHolder : IDoubleValueProducer
	{
		void setValue(double value);
	}
}
