namespace com.renvonix.geometry
{
	/// <summary>
	/// The remote twin of IPlaneProducerXYZ: a plane producer that may live in another process.
	/// </summary>
	public interface IRemotePlaneProducerXYZ : com.renvonix.net.IRemote, IPlaneProducerXYZ
	{
	}
}
