/*
 * A concrete Pipe for the "Stream" protocol: both constructors pass Protocols.STREAM to Pipe. One
 * starts from an IProcessUrl; the other starts from a remote PeerEndPoint and an existing
 * SocketHandler. The nested Connector and Acceptor implement IConnector and BaseAcceptor, and the
 * private SocketHandler holds a NetSocket with reader and writer streams. PingMessage is a Message
 * sent from the local end point to PeerEndPoint.NULL_PEER_END_POINT. Every explicit constructor
 * throws ObsoleteException, and both StreamPipe constructors also reach Pipe's throwing
 * constructor first.
 */
using System;
using System.IO;
using System.Net.Sockets;
using com.renvonix.utils;
using com.renvonix.net.core;
using com.objectspace.jgl;

namespace com.renvonix.net.transport
{
	public
	sealed
	class	StreamPipe	: Pipe,
				IThreadRunnable
	{
		/// <summary>
		/// The unchecked casts let literals above 127 wrap into sbyte's -128..127 range. Without
		/// them, the constant conversions would not compile.
		/// </summary>
		private		static	readonly	sbyte[]		MAGIC_MARKER_BYTES	= { 10, unchecked((sbyte) 188), unchecked((sbyte) 222), unchecked((sbyte) 240) };
		private		const	int			MAGIC_MARKER		= 180150000;

		// static

		private		static	Acceptor	acceptor;
		private		static	Connector	connector;

		public
		static
		IAcceptor
		getAcceptor()
		{
			throw new com.renvonix.utils.ObsoleteException();
		}


		public
		static
		IConnector
		getConnector()
		{
			throw new com.renvonix.utils.ObsoleteException();
		}


		/// <summary>
		/// It has no explicit constructor, so new Connector() succeeds, but Protocol, OneWay and
		/// connect each throw ObsoleteException.
		/// </summary>
		public
		class	Connector	: IConnector
		{
			public
			String
			Protocol { get { throw new com.renvonix.utils.ObsoleteException(); } }


			public
			bool
			OneWay { get { throw new com.renvonix.utils.ObsoleteException(); } }


			public
			Pipe
			connect(
				NetContext	context,
				IProcessUrl	processUrl)
			{
				throw new com.renvonix.utils.ObsoleteException();
			}
		}


		public
		class	Acceptor	: BaseAcceptor
		{
			/// <summary>
			/// Because the map is static, every Acceptor shares this one map, and the static
			/// removePipe, doesPipeExistForSocket and getPipeForSocket can reach it. readonly fixes
			/// only the reference, so entries can still change.
			/// </summary>
			private		static	readonly	HashMap	peerEndPointToPipeMap = new HashMap();

			//BaseAcceptor

			public
			override
			String
			Protocol { get { throw new com.renvonix.utils.ObsoleteException(); } }


			public
			override
			Pipe
			accept(
				NetContext			context,
				NetSocket			socket,
				AcceptorCriteria	acceptorCriteria)
			{
				throw new com.renvonix.utils.ObsoleteException();
			}


			internal
			static
			void
			removePipe(
				StreamPipe	pipe)
			{
				throw new com.renvonix.utils.ObsoleteException();
			}


			private
			static
			bool
			doesPipeExistForSocket(
				PeerEndPoint	remotePeerEndPoint)
			{
				throw new com.renvonix.utils.ObsoleteException();
			}


			private
			static
			StreamPipe
			getPipeForSocket(
				NetContext		context,
				SocketHandler	socketHandler,
				PeerEndPoint	remotePeerEndPoint)
			{
				throw new com.renvonix.utils.ObsoleteException();
			}
		}


		/// <summary>
		/// Private to StreamPipe and built either from an IProcessUrl or from an accepted
		/// NetSocket. readMessage takes an int timeout and terminate takes a Message. Every member
		/// throws ObsoleteException.
		/// </summary>
		private
		class	SocketHandler
		{
			internal
			SocketHandler(
				NetContext	context,
				IProcessUrl	processUrl)
			{
				throw new com.renvonix.utils.ObsoleteException();
			}


			internal
			SocketHandler(
				NetContext	context,
				NetSocket	socket)
			{
				throw new com.renvonix.utils.ObsoleteException();
			}


			internal
			bool
			Alive { get { throw new com.renvonix.utils.ObsoleteException(); } }


			internal
			void
			terminate(
				Message		terminationMessage)
			{
				throw new com.renvonix.utils.ObsoleteException();
			}


			internal
			Message
			readMessage(
				int	timeout)
			{
				throw new com.renvonix.utils.ObsoleteException();
			}


			internal
			void
			writeMessage(
				Message	message)
			{
				throw new com.renvonix.utils.ObsoleteException();
			}


			private		NetContext					context;
			private		NetSocket						socket;
			private		BinaryReader				socketDataInputStream;
			private		MemoryStream				headerOutputByteArrayStream;
			private		BinaryWriter				headerOutputDataStream;
			private		NetDataOutputStream			messageOutputDataStream;
			private		bool						isTerminated						=	false;
		}



		// Commands

		public
		class	PingMessage	: Message, IPipeMessage
		{
			/// <summary>
			/// Source and destination are worked out in the base call. A null context therefore
			/// raises NullReferenceException there, before the body's ObsoleteException.
			/// </summary>
			public
			PingMessage(
				NetContext		context)
				: base(context.LocalPeerEndPoint, PeerEndPoint.NULL_PEER_END_POINT)
			{
				throw new com.renvonix.utils.ObsoleteException();
			}


			public
			PingMessage(
				NetDataInputStream	stream)
				: base(stream)
			{
				throw new com.renvonix.utils.ObsoleteException();
			}


			// IClonable

			public
			override
			Object
			Clone()
			{
				return null;
			}
		}


		/// <summary>
		/// With no access modifier, both constructors are private, so only code inside StreamPipe,
		/// including its nested Connector and Acceptor, can call them.
		/// </summary>
		StreamPipe(
			NetContext					context,
			IProcessUrl					processUrl)
			: base(context, Protocols.STREAM)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}


		StreamPipe(
			NetContext					context,
			PeerEndPoint				remotePeerEndPoint,
			SocketHandler				socketHandler)
			: base(context, Protocols.STREAM)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}


		public	override	Pipe.IConnector	PipeConnector { get { throw new com.renvonix.utils.ObsoleteException(); } }
		public	override	PeerEndPoint	RemotePeerEndPoint { get { throw new com.renvonix.utils.ObsoleteException(); } }


		public
		void
		Run()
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


		public
		override
		void
		writeMessage(
			Message	message)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}


		private
		PeerEndPoint
		connect()
		{
			throw new com.renvonix.utils.ObsoleteException();
		}


		private
		SocketHandler
		getSocketHandler(
			bool	reconnect)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}


		private
		void
		setSocketHandler(
			SocketHandler	sockethandler)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}


		protected
		internal
		override
		void
		onOneObserver()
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


		private		object				stateSynchronizer				= new object();

		private		IProcessUrl			processUrl;
		private		PeerEndPoint		remotePeerEndPoint				=	null;
		private		SocketHandler			socketHandler					=	null;
		private		EventNotifier		notifier						=	new EventNotifier();
		private		bool				hasReaderThreadBeenStarted		=	false;
	}
}
