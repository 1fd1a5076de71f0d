/*
 * A NetSubComponent and IThreadRunnable built from a NetServerSocket, an array of Pipe.IAcceptor,
 * a quick secret and an observer. Its enableConnections, enableDomainConnections and
 * setClientCodeVersionRange have the same signatures as Transport's methods of those names. The
 * constructor, Run and every other method throw ObsoleteException, so the field initializers run
 * and the object is then lost.
 */
using System.Net.Sockets;
using com.renvonix.crypt;
using com.renvonix.net.core;
using com.renvonix.utils;
using com.objectspace.jgl;

namespace com.renvonix.net.transport
{
	public
	sealed
	class	Server	: NetSubComponent,
				IThreadRunnable
	{
		/// <summary>
		/// 60 * 60 * 1000 = 3,600,000 ms, one hour. The int product fits easily before it widens to
		/// long.
		/// </summary>
		private		const	long	TIMEOUT_BLOCKED_PROCESS_URL	= 60 * 60 * 1000;	// milliseconds
		/// <summary>
		/// 60 * 1000 = 60,000 ms, one minute, the same value as Transport.CLOCK_INTERVAL.
		/// </summary>
		private		const	long	INTERVAL_CLOCK				= 60     * 1000;	// milliseconds

		internal
		Server(
			NetContext					context,
			NetServerSocket				serverSocket,
			Pipe.IAcceptor[]			pipeAcceptors,
			sbyte[]						quickSecret,
			IExtendedObserver			observer)
			: base(context)
		 {
			throw new com.renvonix.utils.ObsoleteException();
		}


		public
		void
		enableConnections(
			bool		enable)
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
		void
		blockPeerEndPoint(
			PeerEndPoint			peerEndPoint)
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


		private
		void
		checkBlockedPeerEndPoints()
		{
			throw new com.renvonix.utils.ObsoleteException();
		}


		private
		void
		onClockClockEvent(
			NetClock	clock,
			long		eventTime)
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


		public	void	Run() { throw new com.renvonix.utils.ObsoleteException(); }

		public		sbyte[]			quickSecret;

		private		Pipe.IAcceptor[]	pipeAcceptors;
		private		NetServerSocket		serverSocket						= null;
		private		long				socketAcceptCount					= 0L;
		private		long[]				pipeAcceptCounts					= null;
		private		bool				isAcceptingFromAll					= false;
		/// <summary>
		/// These four fields share names and types with Pipe.AcceptorCriteria's fields. The two
		/// HashMaps start empty rather than null, while the version arrays start null.
		/// </summary>
		private		int[]				minimumAcceptCodeVersion			= null;
		private		int[]				maximumAcceptCodeVersion			= null;
		private		HashMap				blockedPeerEndPointMap				= new HashMap();
		private		HashMap				acceptDomainMap						= new HashMap();
		private		bool				isAcceptingConnections				= false;
	}
}
