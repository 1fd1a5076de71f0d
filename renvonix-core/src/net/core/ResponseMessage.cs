/*
 * Abstract reply to a RequestMessage.
 */
using com.renvonix.utils;

namespace com.renvonix.net.core
{
	public abstract class ResponseMessage : Message
	{
		/// <summary>
		/// Swaps the request's endpoints and reuses its sequence number and travel log, so the
		/// reply pairs with the request.
		/// </summary>
		protected internal ResponseMessage(RequestMessage request):base(request.destinationPeerEndPoint, request.sourcePeerEndPoint, request.sequenceNumber, request.travelLog)
		{
            throw new ObsoleteException();
        }

		protected internal ResponseMessage(NetDataInputStream stream):base(stream)
		{
            throw new ObsoleteException();
        }
	}
}
