namespace com.renvonix.geometry
{
    /// <summary>
    /// UV point producer whose point can also be replaced.
    /// </summary>
    public interface IPointHolderUV : IPointProducerUV
	{
		void setPoint(PointUV point);
	}
}
