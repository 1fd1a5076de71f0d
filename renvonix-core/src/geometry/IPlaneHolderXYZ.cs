namespace com.renvonix.geometry
{
    /// <summary>
    /// Plane producer whose plane can also be replaced.
    /// </summary>
    public interface IPlaneHolderXYZ : IPlaneProducerXYZ
	{
		void setPlane(PlaneXYZ plane);
	}
}
