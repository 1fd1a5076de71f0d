/*
 * Sealed transport request carrying two extra peer end points besides the source and destination.
 * Both constructors run the RequestMessage constructor, from end points or from a
 * NetDataInputStream, and then throw ObsoleteException. toStream throws as well, so the message
 * can be neither built nor serialised.
 */
using NetDataInputStream = com.renvonix.net.core.NetDataInputStream;
using NetDataOutputStream = com.renvonix.net.core.NetDataOutputStream;
using Message = com.renvonix.net.core.Message;
using RequestMessage = com.renvonix.net.core.RequestMessage;
using ObsoleteException = com.renvonix.utils.ObsoleteException;

namespace com.renvonix.net.transport
{
	public sealed class ConnectTypeRequest:RequestMessage, ITransportMessage
	{
		public PeerEndPoint peerEndPoint1;
		public PeerEndPoint peerEndPoint2;
		
		public ConnectTypeRequest(PeerEndPoint sourcePeerEndPoint, PeerEndPoint destinationPeerEndPoint, PeerEndPoint peerEndPoint1, PeerEndPoint peerEndPoint2):base(sourcePeerEndPoint, destinationPeerEndPoint)
		{
			throw new ObsoleteException();
		}
		
		public ConnectTypeRequest(NetDataInputStream stream):base(stream)
		{
			throw new ObsoleteException();
		}
		
		public override void  toStream(NetDataOutputStream stream)
		{
			throw new ObsoleteException();
		}
	}
}
