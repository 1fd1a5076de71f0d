/*
 * Abstract request message with a ResponseMessage field; both constructors chain to Message, for
 * endpoints or for stream data, then throw ObsoleteException.
 */
using com.renvonix.utils;

using com.renvonix.net.core;

namespace com.renvonix.net.core
{
	public abstract class RequestMessage : Message
    {
        public ResponseMessage response;


		protected internal RequestMessage(PeerEndPoint sourcePeerEndPoint, PeerEndPoint destinationPeerEndPoint):base(sourcePeerEndPoint, destinationPeerEndPoint)
		{
            throw new ObsoleteException();
        }

		protected internal RequestMessage(NetDataInputStream stream):base(stream)
		{
            throw new ObsoleteException();
        }
	}
}
