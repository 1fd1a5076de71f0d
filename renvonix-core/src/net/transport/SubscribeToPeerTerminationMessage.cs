/*
 * A RequestMessage that names a PeerEndPoint to subscribe to and carries a subscribing flag. Both
 * constructors and toStream throw ObsoleteException.
 */
using com.renvonix.net.core;

namespace com.renvonix.net.transport
{
	public
	sealed
	class	SubscribeToPeerTerminationMessage	: RequestMessage,
				ITransportMessage
	{
		public
		SubscribeToPeerTerminationMessage(
			PeerEndPoint		sourcePeerEndPoint,
			PeerEndPoint		destinationPeerEndPoint,
			PeerEndPoint		subscribeToPeerEndPoint,
			bool				isSubscribing)
			: base(sourcePeerEndPoint, destinationPeerEndPoint)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}


		public
		SubscribeToPeerTerminationMessage(
			NetDataInputStream	stream) 
			: base(stream)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}


		public
		override
		void
		toStream(
			NetDataOutputStream	stream)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}

		#region - Rigging for Legacy
		/// <summary>
		/// Internal, so only this assembly can reach these fields. They keep their defaults, null
		/// and false, because no constructor gets as far as assigning them.
		/// </summary>
		internal PeerEndPoint		subscribeToPeerEndPoint;
		internal bool				isSubscribing;
		#endregion Rigging for Legacy
	}
}
