namespace com.renvonix.net
{
	/// <summary>
	/// Marks an object that may be bound in the Orb and reached from another process.
	/// Local and remote objects are told apart by <c>obj is Proxy</c>.
	/// </summary>
	public interface IRemote
	{
	}
}
