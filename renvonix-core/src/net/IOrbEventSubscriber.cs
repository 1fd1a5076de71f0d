/*
 * Remote receiver of orb events delivered through onOrbEvent.
 */
namespace com.renvonix.net
{
    public interface IOrbEventSubscriber : IRemote
	{
		void onOrbEvent(OrbEvent event_Renamed);
	}
}
