namespace com.renvonix.geometry
{
	/// <summary>
	/// The remote twin of IVectorProducerXYZ: a vector producer that may live in another process.
	/// </summary>
	public interface IRemoteVectorProducerXYZ : com.renvonix.net.IRemote, IVectorProducerXYZ
	{
	}
}
