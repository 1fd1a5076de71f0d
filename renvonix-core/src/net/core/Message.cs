/*
 * Abstract base for network messages, holding source and destination peer endpoints, a sequence
 * number and a travel log, and implementing both NetStreamable and ICloneable. RequestMessage and
 * ResponseMessage derive from it. Every member body shown throws ObsoleteException when called.
 */
using System;

using com.renvonix.utils;

namespace com.renvonix.net.core
{
	public abstract class Message : NetStreamable, ICloneable
	{
		/// <summary>
		/// Static, so one counter is shared by every Message subclass and thread; it is read
		/// through the NextSequenceNumber property.
		/// </summary>
		private static short nextSequenceNumber = 0;

		public readonly PeerEndPoint sourcePeerEndPoint;
		public readonly PeerEndPoint destinationPeerEndPoint;
		public readonly short sequenceNumber;

		public TravelLog travelLog;

		private static short NextSequenceNumber
		{
			get
			{
                throw new ObsoleteException();
            }
		}

		protected internal Message(PeerEndPoint sourcePeerEndPoint, PeerEndPoint destinationPeerEndPoint, short sequenceNumber, TravelLog travelLog)
		{
            throw new ObsoleteException();
        }

		/// <summary>
		/// Takes the sequence number from the static NextSequenceNumber and passes a null travel
		/// log, so a message built this way starts without a log.
		/// </summary>
		protected internal Message(PeerEndPoint sourcePeerEndPoint, PeerEndPoint destinationPeerEndPoint):this(sourcePeerEndPoint, destinationPeerEndPoint, NextSequenceNumber, null)
        {
        }

		protected internal Message(NetDataInputStream stream):base(stream)
		{
            throw new ObsoleteException();
        }


		public virtual Object Clone()
		{
            throw new ObsoleteException();
        }


		public override String ToString()
		{
            throw new ObsoleteException();
        }

		public override void toStream(NetDataOutputStream stream)
		{
			throw new ObsoleteException();
		}


		public virtual void updateTravelLog(ProcessEndPoint processEndPoint, bool isDeparture)
		{
            throw new ObsoleteException();
        }

		public virtual void useTravelLog()
		{
            throw new ObsoleteException();
        }
	}
}
