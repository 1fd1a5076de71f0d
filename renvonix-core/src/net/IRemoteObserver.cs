/*
 * Remote observer called with its observable and an argument.
 */
namespace com.renvonix.net
{
    public interface IRemoteObserver : IRemote
	{
		void update(IRemoteObservable observable, object argument);
	}
}
