namespace com.renvonix.geometry
{
	/// <summary>
	/// The remote twin of IAxisProducerXYZ: an axis producer that may live in another process.
	/// </summary>
	public interface IRemoteAxisProducerXYZ : com.renvonix.net.IRemote, IAxisProducerXYZ
	{
	}
}
