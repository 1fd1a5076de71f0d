/***************************************************************************

OrbEvent

***************************************************************************/
namespace com.renvonix.net
{
	using System;
	using System.Text;
	using HashSet = com.objectspace.jgl.HashSet;

	/// <summary>
	/// An event intended for an <seealso cref="OrbEventListener OrbEventListener"/>.
	/// </summary>
	[Serializable]
	public class OrbEvent
	{
        /// <summary>
        /// Event type for orb.getEvent(), the event type sent when an URL becomes
        /// successfully connected.
        /// </summary>
		public const int TYPE_URL_CONNECT = 1;

        /// <summary>
        /// Event type for orb.getEvent(), the event type sent when an URL becomes
        /// successfully disconnected.
        /// </summary>
		public const int TYPE_URL_DISCONNECT = 2;

        /// <summary>
        /// Event type for orb.getEvent(), the event type sent when a service is
        /// successfully added to the local ORB.
        /// </summary>
		public const int TYPE_ADD_SERVICE = 4;

        /// <summary>
        /// Event type for orb.getEvent(), the event type sent when a service is
        /// successfully removed from the local ORB.
        /// </summary>
		public const int TYPE_REMOVE_SERVICE = 8;

        /// <summary>
        /// Event type for orb.getEvent(), the event type sent when the log level
        /// for the underlying logger has been successfully changed.
        /// </summary>
		public const int TYPE_MODE_CHANGE = 16;

        /// <summary>
        /// Event type for orb.getEvent(), the event type sent when the local ORB
        /// has failed to reconnect after an established connection to one or
        /// more URLs is lost.
        /// </summary>
		public const int TYPE_RECONNECT_FAILURE = 32;

        /// <summary>
        /// Event type for orb.getEvent(), the event type sent when the local ORB
        /// fails to establish the initial connection to one or more URLs.
        /// </summary>
		public const int TYPE_CONNECT_FAILURE = 64;

        /// <summary>
        /// Event type for orb.getEvent(), the event type that allows the receiver
        /// to detect any event.
        /// </summary>
		public const int TYPE_ALL_EVENTS = unchecked((int)0xffffffff);

		/// <summary>
		/// Orb event masks used in LocalService to specify the types of orb events
		/// it wishes to receive.
		/// </summary>
		public static readonly int LOCAL_EVENTS = TYPE_URL_CONNECT | TYPE_URL_DISCONNECT | TYPE_MODE_CHANGE | TYPE_RECONNECT_FAILURE | TYPE_CONNECT_FAILURE;

		/// <summary>
		/// Each access to this property clones the set, so callers may add or remove entries on the
		/// result without touching the log kept by the event.
		/// </summary>
		internal virtual HashSet TravelLog
		{
			get
			{
				// Return a copy to prevent destructive changes.
				return (HashSet) travelLog.Clone();
			}
			
		}
		/// <summary>
		/// Versioning constant for serialized events; changing it breaks reading events serialized
		/// with the current value.
		/// </summary>
		private const long serialVersionUID = - 8178468685498328308L;
		/// <summary>
		/// Starts empty and only grows through addUrlToTravelLog; nothing in this class removes
		/// entries.
		/// </summary>
		private HashSet travelLog = new HashSet();

		/// <summary>
		/// The event type.  Valid values are:
		/// <ul>
		/// <li> <seealso cref="OrbEvent#TYPE_URL_CONNECT TYPE_URL_CONNECT"/>
		/// <li> <seealso cref="OrbEvent#TYPE_URL_DISCONNECT TYPE_URL_DISCONNECT"/>
		/// </ul>
		/// </summary>
		public readonly int type;

		/// <summary>
		/// The peer endpoint that originated this event.
		/// </summary>
		public readonly PeerEndPoint originPeerEndPoint;

		/// <summary>
		/// The hostname URL that started this event.
		/// Calls to listener.sendEvents(OrbEvent event) can generate events.
		/// The originating host name URL starts the event and is included in the
		/// event.  
		/// When the originating peer end point disconnects from the local orb,
		/// it will send and receive a limited number of events.
		/// By knowing the originating host name URL, this disconnected peer can
		/// may restore the connection to the orb if the origin of the event was
		/// the host name pinged by the disconnected peer.
		/// </summary>
		public readonly string originHostnameUrl;

		/// <summary>
		/// The ORB flags.
		/// </summary>
		public readonly int orbFlags;

		/// <summary>
		/// The ORB that reported this event.
		/// </summary>
		public readonly IOrb orb;

        /// <summary>
        /// Useful event context supplied by the remote OrbEventListener.
        /// </summary>
		public readonly string marker;

		/// <summary>
		/// The service around which this event occurred.
		/// </summary>
		public readonly IServiceAdapter service;

		/// <summary>
		/// The argument supplied with this event.
		/// </summary>
		public readonly object argument;

//----------------------------------------------------------------------------- 
public OrbEvent(int type, PeerEndPoint originPeerEndPoint, string originHostnameUrl, int orbFlags, IOrb orb, string marker, IServiceAdapter service, object argument)
//    -----------------------------------------------------------------------------
{
    // All fields are readonly, so an event is fixed once built; any of the reference arguments may
    // be null, and ToString still prints them.
    this.type = type;
    this.originPeerEndPoint = originPeerEndPoint;
    this.originHostnameUrl = originHostnameUrl;
    this.orbFlags = orbFlags;
    this.orb = orb;
    this.marker = marker;
    this.service = service;
    this.argument = argument;
}

/// <summary>
/// Get a printable description of the OrbEvent.
/// </summary>
public override System.String ToString()
{
    // Only the type, host name URL, marker and argument are printed; the peer end point, flags,
    // orb and service are left out.
    StringBuilder sb = new StringBuilder();
    sb.Append("OrbEvent:type=");
    // Type values are single bits so they can be OR-ed into masks such as LOCAL_EVENTS, but a
    // combined value like 3 has no case here and prints as <invalid>.
    switch (type)
    {
        case TYPE_URL_CONNECT:
            sb.Append("TYPE_URL_CONNECT");
            break;

        case TYPE_URL_DISCONNECT:
            sb.Append("TYPE_URL_DISCONNECT");
            break;

        case TYPE_ADD_SERVICE:
            sb.Append("TYPE_ADD_SERVICE");
            break;

        case TYPE_REMOVE_SERVICE:
            sb.Append("TYPE_REMOVE_SERVICE");
            break;

        case TYPE_MODE_CHANGE:
            sb.Append("TYPE_MODE_CHANGE");
            break;

        case TYPE_RECONNECT_FAILURE:
            sb.Append("TYPE_RECONNECT_FAILURE");
            break;

        case TYPE_CONNECT_FAILURE:
            sb.Append("TYPE_CONNECT_FAILURE");
            break;

        // TYPE_ALL_EVENTS is a mask rather than an event type, so an event built with it also
        // lands here.
        default:
            sb.Append("<invalid>");
            break;
    }
    sb.Append(",originHostnameUrl=");
    sb.Append(originHostnameUrl);
    sb.Append(",marker=");
    sb.Append(marker);
    sb.Append(",argument=");
    sb.Append(argument);
    return sb.ToString();
}

/// <summary>
/// A hook point for orb internals.
/// </summary>
internal virtual void addUrlToTravelLog(PeerEndPoint peerEndPoint)
{
    // Duplicates depend on the set's equality, and PeerEndPoint.Equals throws ObsoleteException,
    // so adding a second entry whose hash matches an existing one can throw.
    travelLog.add(peerEndPoint);
}
	}
}
