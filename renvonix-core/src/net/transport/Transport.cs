/*
 * Declares a NetSubComponent built from two NetServerSockets, a domain ProcessUrl, a quick secret
 * and an observer. It holds two Server fields, Pipe.IAcceptor and Pipe.IConnector arrays, a
 * PeerManager and several HashMaps. Its private handlers take a Peer, Server or Connection
 * together with a message or TerminatedEvent, including the SubscribeToPeerTerminationMessage,
 * TerminatePeerRequest and ReportForeignDomainsMessage types declared alongside it. Every
 * constructor, property and method throws ObsoleteException.
 */
using System;
using System.Net.Sockets;
using com.renvonix.crypt;
using com.renvonix.net.core;
using com.renvonix.utils;
using com.objectspace.jgl;
using Guid = com.renvonix.utils.Guid;

namespace com.renvonix.net.transport
{
	public
	sealed
	class	Transport	: NetSubComponent
	{
		/// <summary>
		/// 60 * 1000 = 60,000 ms, one minute. Server.INTERVAL_CLOCK has the same value but is a
		/// separate constant, so changing one leaves the other unchanged.
		/// </summary>
		private	const	long	CLOCK_INTERVAL	= 60 * 1000;	// milliseconds

		/// <summary>
		/// Takes Server's constructor arguments plus a second NetServerSocket and a domain
		/// ProcessUrl. Field initializers run before base(context) and this body, so the five
		/// HashMaps and the SynchronizerFactory are created and then dropped when the body throws
		/// ObsoleteException.
		/// </summary>
		public
		Transport(
			NetContext					context,
			NetServerSocket				serverSocket,
			NetServerSocket				serverSocket2,
			ProcessUrl					domainProcessUrl,
			sbyte[]						quickSecret,
			IExtendedObserver			observer)
			: base(context)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}


		public
		override
		String
		ToString()
		{
			throw new com.renvonix.utils.ObsoleteException();
		}


		/// <summary>
		/// enableConnections, enableDomainConnections and setClientCodeVersionRange have the same
		/// signatures as the Server methods of those names. Here they throw ObsoleteException
		/// without reaching either Server.
		/// </summary>
		public
		void
		enableConnections(
			bool	enable)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}


		public
		void
		enableDomainConnections(
			ProcessEndPoint		domainProcessEndPoint,
			bool				enable,
			sbyte[]				secret)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}


		public
		Connection
		acquireConnection(
			PeerEndPoint	peerEndPoint)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}


		public
		bool
		canDomainTransportConnectDirect()
		{
			throw new com.renvonix.utils.ObsoleteException();
		}


		public
		void
		closePeerEndPoint(
			PeerEndPoint	peerEndPoint,
			bool			blockInTheFuture,
			int				reason)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}


		internal
		void
		acquirePeerForConnection(
			PeerEndPoint	remotePeerEndPoint,
			Connection		connection)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}


		public
		String
		getPeerProtocol(
			PeerEndPoint	peerEndPoint)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}


		public
		bool
		DomainConnectionOneWay { get { throw new com.renvonix.utils.ObsoleteException(); } }


		public
		PeerEndPoint
		translatePeerEndPoint(
			ProcessUrl	processUrl)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}


		public
		void
		setClientCodeVersionRange(
			int[]	minimumVersion,
			int[]	maximumVersion)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}


		public
		override
		void
		getProperties(
			PropertyTree	propertyTree)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}


		protected
		internal
		override
		void
		onTerminated(
			TerminatedEvent		@event)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}


		private
		Peer
		LocalDomainPeer { get { throw new com.renvonix.utils.ObsoleteException(); } }


		/// <summary>
		/// connectClientToClient, connectClientToDomain and connectDomainToDomain each return a
		/// Peer. The client-to-domain one takes a ProcessUrl, while the other two take a
		/// PeerEndPoint.
		/// </summary>
		private
		Peer
		connectClientToClient(
			PeerEndPoint	peerEndPoint)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}


		private
		Peer
		connectClientToDomain(
			ProcessUrl	domainProcessUrl)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}


		private
		Peer
		connectDomainToDomain(
			PeerEndPoint	domainPeerEndPoint)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}


		/// <summary>
		/// Guid here and in the broadcast methods is com.renvonix.utils.Guid through the using
		/// alias, not System.Guid.
		/// </summary>
		private
		Guid
		dropBreadcrumb(
			Guid	breadcrumb)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}


		private
		void
		broadcastForeignDomains(
			PeerEndPoint	excludePeerEndPoint,
			Guid			breadcrumb)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}


		private
		void
		broadcastPeerTermination(
			PeerEndPoint	peerEndPoint,
			PeerEndPoint	excludePeerEndPoint,
			Guid			breadcrumb)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}


		private
		PeerInfo
		getPeerInfo(
			PeerEndPoint	peerEndPoint)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}


		private
		void
		onClockClockEvent(
			NetClock		clock,
			long			eventTime)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}


		private
		void
		registerEventConnectors()
		{
			throw new com.renvonix.utils.ObsoleteException();
		}


		/// <summary>
		/// Each on-handler from here down takes a Peer, Server or Connection and a typed message or
		/// TerminatedEvent, and throws ObsoleteException when invoked.
		/// </summary>
		private
		void
		onConnectionTerminatedEvent(
			Connection		connection,
			TerminatedEvent	@event)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}


		private
		void
		onConnectTypeRequest(
			Peer					peer,
			ConnectTypeRequest		request)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}


		private
		void
		onMessage(
			Peer					peer,
			Message					message)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}


		private
		void
		onPeerTerminationNotifications(
			PeerTerminationNotification[]		peerTerminationNotifications)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}


		private
		void
		onRequestMessage(
			Peer					peer,
			RequestMessage			request)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}


		private
		void
		onPeerTerminatedEvent(
			Peer			peer,
			TerminatedEvent	@event)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}


		private
		void
		onPeerTerminatedMessage(
			Peer					peer,
			PeerTerminatedMessage	message)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}


		private
		void
		onReportForeignDomainsMessage(
			Peer						peer,
			ReportForeignDomainsMessage	message)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}


		private
		void
		onServerAcceptPipe(
			Server		server,
			Pipe		pipe)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}


		private
		void
		onServerTerminated(
			Server			server,
			TerminatedEvent	@event)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}


		private
		void
		onSubscribeToPeerTerminationMessage(
			Peer							peer,
			SubscribeToPeerTerminationMessage	message)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}


		private
		void
		onTerminatePeerRequest(
			Peer					peer,
			TerminatePeerRequest	request)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}


		private
		void
		removeStaleBreadcrumbs()
		{
			throw new com.renvonix.utils.ObsoleteException();
		}


		private
		void
		terminateStaleClientToClientPeers()
		{
			throw new com.renvonix.utils.ObsoleteException();
		}


		/// <summary>
		/// The jgl HashMap is used without type arguments, so keys and values are plain objects and
		/// every lookup needs a cast. All five maps start empty.
		/// </summary>
		private	HashMap		domainSecretMap			= new HashMap();
		private	HashMap		peerInfoMap				= new HashMap();

		private	HashMap		connectionMap			= new HashMap();
		private	SynchronizerFactory	synchronizerFactory		= new SynchronizerFactory();

		private	HashMap		breadcrumbMap			= new HashMap();
		private	HashMap		translateMap			= new HashMap();

		private Pipe.IAcceptor[]				serverPipeAcceptors;

		/// <summary>
		/// These four arrays share one element type and have no initializer, so each stays null
		/// until assigned.
		/// </summary>
		private Pipe.IConnector[]				pipeConnectorsStreamFirst;
		private Pipe.IConnector[]				pipeConnectorsHttpFirst;
		private Pipe.IConnector[]				pipeConnectorsStreamOnly;
		private Pipe.IConnector[]				pipeConnectorsHttpOnly;

		private Server			server;
		private Server			server2;

		private PeerManager	peerManager;

		private	bool				haveConnectedToDomain	= false;
	}
}
