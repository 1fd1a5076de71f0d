namespace com.renvonix.geometry
{
    /// <summary>
    /// Source of one PointXYZ value read through getPoint.
    /// </summary>
    public interface IPointProducerXYZ
	{
		PointXYZ getPoint();
	}
}
