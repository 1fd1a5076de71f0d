namespace com.renvonix.geometry
{
	/// <summary>
	/// The remote twin of IPointProducerXYZ: a point producer that may live in another process.
	/// </summary>
	public interface IRemotePointProducerXYZ : com.renvonix.net.IRemote, IPointProducerXYZ
	{
	}
}
