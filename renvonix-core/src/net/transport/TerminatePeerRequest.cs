/*
 * A RequestMessage with no fields of its own, only the source and destination handed to
 * RequestMessage. Either constructor throws ObsoleteException after the base call.
 */
using com.renvonix.net.core;

namespace com.renvonix.net.transport
{
	public
	sealed
	class	TerminatePeerRequest	: RequestMessage,
				ITransportMessage
	{
		public
		TerminatePeerRequest(
			PeerEndPoint		sourcePeerEndPoint,
			PeerEndPoint		destinationPeerEndPoint) 
			: base(sourcePeerEndPoint, destinationPeerEndPoint)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}


		public
		TerminatePeerRequest(
			NetDataInputStream	stream) 
			: base(stream)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}
	}
}
