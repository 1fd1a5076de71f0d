namespace com.renvonix.net.collaboration
{
	/// <summary>
	/// Marks an object that watches a collaboration moderator.
	/// </summary>
	public interface ICollaborationMonitor : IRemote
	{
	}
}
