namespace com.renvonix.utils
{
	/// <summary>
	/// INameProducer reached across the Orb.
	/// </summary>
	public interface IRemoteNameProducer : INameProducer, com.renvonix.net.IRemote
	{
	}
}
