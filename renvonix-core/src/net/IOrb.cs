/*
 * Remote orb that peers register with and can ping, and that takes event subscriptions, filtered
 * by an event mask or by one peer end point.
 */
namespace com.renvonix.net
{
    public interface IOrb : IOrbEventSubscriber, IRemote
	{
		IRemote getPointOfContact();
		void ping(object object_Renamed);
		PeerOrbInfo registerClient(IOrb peerOrb, PeerOrbInfo peerOrbInfo);
		void subscribeToEvents(IOrbEventSubscriber subscriber, int eventMask, PeerEndPoint specificPeerEndPoint);
		void unsubscribeToEvents(IOrbEventSubscriber subscriber, PeerEndPoint specificPeerEndPoint);
	}
}
