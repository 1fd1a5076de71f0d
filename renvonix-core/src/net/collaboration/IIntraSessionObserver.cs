namespace com.renvonix.net.collaboration
{
	/// <summary>
	/// Marks an observer inside the session itself: it is updated at once instead of through the
	/// queued client notifications.
	/// </summary>
	public interface IIntraSessionObserver : IRemoteObserver
	{
	}
}
