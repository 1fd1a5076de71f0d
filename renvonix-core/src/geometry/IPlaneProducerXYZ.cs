namespace com.renvonix.geometry
{
    /// <summary>
    /// Source of one PlaneXYZ value read through getPlane.
    /// </summary>
    public interface IPlaneProducerXYZ
	{
		PlaneXYZ getPlane();
	}
}
