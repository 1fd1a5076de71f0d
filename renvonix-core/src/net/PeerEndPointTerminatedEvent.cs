/*
 * A NetEvent subtype with public peerEndPoint and reason fields; its constructor and ToString both
 * throw ObsoleteException, so neither one yields a value.
 */
namespace com.renvonix.net
{
	public sealed class PeerEndPointTerminatedEvent : NetEvent
	{
		public PeerEndPoint peerEndPoint;
		public int reason;

//-----------------------------------------------------------------------------
		public PeerEndPointTerminatedEvent(PeerEndPoint peerEndPoint, int reason)
        //-----------------------------------------------------------------------------
		{
            throw new com.renvonix.utils.ObsoleteException();
		}

	    public override System.String ToString()
        {
            throw new com.renvonix.utils.ObsoleteException();
        }
	}
}
