namespace com.renvonix.geometry
{
    /// <summary>
    /// Source of one PointUV value read through getPoint.
    /// </summary>
    public interface IPointProducerUV
    {
        PointUV getPoint();
    }
}
