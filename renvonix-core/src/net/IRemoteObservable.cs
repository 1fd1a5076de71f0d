/*
 * Remote subject that adds strong or weak observers and removes them.
 */
namespace com.renvonix.net
{
    public interface IRemoteObservable : IRemote
	{
		bool addObserver(IRemoteObserver observer);
		bool addWeakObserver(IRemoteObserver observer);
		void deleteObserver(IRemoteObserver observer);
	}
}
