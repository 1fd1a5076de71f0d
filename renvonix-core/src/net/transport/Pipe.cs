/*
 * Declares the abstract base for a message pipe, a NetSubComponent built from a NetContext and a
 * protocol name, and the contracts around it. IConnector builds a Pipe from an IProcessUrl,
 * IAcceptor builds one from an accepted NetSocket under an AcceptorCriteria, and BaseAcceptor adds
 * checkIdentity, which takes an IdentityMessage and returns a PeerEndPoint. ExceptionMessage and
 * IdentityMessage each pair a constructor that reads a NetDataInputStream with a toStream that
 * writes one. Every explicit constructor throws ObsoleteException. Pipe has only the one
 * constructor, so any subclass that chains to it, such as StreamPipe, fails during construction.
 */
using System;
using System.Net.Sockets;
using com.renvonix.utils;
using com.renvonix.net.core;
using com.renvonix.crypt;
using com.objectspace.jgl;

namespace com.renvonix.net.transport
{
	public
	abstract
	partial
	class	Pipe	: NetSubComponent
	{
		/// <summary>
		/// Groups a minimum and a maximum code version, held as int arrays, with two HashMaps. The
		/// constructor is internal, so only this assembly can call it, and it throws
		/// ObsoleteException before any field is assigned.
		/// </summary>
		public
		sealed
		class	AcceptorCriteria
		{
			internal	AcceptorCriteria(
				int[]		minimumAcceptCodeVersion,
				int[]		maximumAcceptCodeVersion,
				HashMap		blockedPeerEndPointMap,
				HashMap		acceptDomainMap)
			{
				throw new com.renvonix.utils.ObsoleteException();
			}

			internal	int[]		minimumAcceptCodeVersion;
			internal	int[]		maximumAcceptCodeVersion;
			internal	HashMap		blockedPeerEndPointMap;
			internal	HashMap		acceptDomainMap;
		}

		/// <summary>
		/// Wraps a NetException in a Message so it can be written by toStream and read back from a
		/// NetDataInputStream. Each constructor throws ObsoleteException once its base constructor
		/// returns.
		/// </summary>
		public		class	ExceptionMessage	: Message, IPipeMessage
		{
			public
			ExceptionMessage(
				PeerEndPoint		sourcePeerEndPoint,
				PeerEndPoint		destinationPeerEndPoint,
				NetException		exception)
				: base(sourcePeerEndPoint, destinationPeerEndPoint)
			{
				throw new com.renvonix.utils.ObsoleteException();
			}

			public
			ExceptionMessage(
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


			// IClonable

			public
			override
			Object
			Clone()
			{
				return null;
			}


			public	NetException	exception;
		}

		/// <summary>
		/// Carries a codeVersion array and a CryptoKey. The end-point constructor has no
		/// codeVersion parameter, and both constructors throw ObsoleteException.
		/// </summary>
		public		class	IdentityMessage	: Message, IPipeMessage
		{
			public
			IdentityMessage(
				PeerEndPoint		sourcePeerEndPoint, 
				PeerEndPoint		destinationPeerEndPoint,
				CryptoKey			cryptoKey)
				: base(sourcePeerEndPoint, destinationPeerEndPoint)
			{
				throw new com.renvonix.utils.ObsoleteException();
			}

			public
			IdentityMessage(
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


			// IClonable

			public
			override
			Object
			Clone()
			{
				return null;
			}


			public		int[]		codeVersion;
			public		CryptoKey	cryptoKey;

		}

		/// <summary>
		/// The message text is built in the base call before the body throws ObsoleteException. For
		/// example, details "read" gives "Timeout reading socket: read". A null details
		/// concatenates as an empty string, giving "Timeout reading socket: ".
		/// </summary>
		public		class	PipeReadTimeoutException	: NetException
		{
			public
			PipeReadTimeoutException(
				String	details)
				: base("Timeout reading socket: " + details, false)
			{
				throw new com.renvonix.utils.ObsoleteException();
			}
		}

		/// <summary>
		/// Follows the same pattern: "Protocol mismatch: required=" plus requiredProtocol goes to
		/// NetException, and then the body throws ObsoleteException.
		/// </summary>
		public		class	PipeProtocolException	: NetException
		{
			public
			PipeProtocolException(
				String	requiredProtocol)
				: base("Protocol mismatch: required=" + requiredProtocol, false)
			{
				throw new com.renvonix.utils.ObsoleteException();
			}
		}

		/// <summary>
		/// It declares no constructor, so it gets C#'s default one, which does not throw.
		/// Subclasses such as StreamPipe.Acceptor can therefore be created, but checkIdentity,
		/// compare and versionToString throw ObsoleteException when called.
		/// </summary>
		public
		abstract
		class BaseAcceptor	: IAcceptor
		{
			public
			abstract
			String
			Protocol
			{
				get;
			}


			public
			abstract
			Pipe
			accept(
				NetContext			context,
				NetSocket			socket, 
				AcceptorCriteria	acceptorCriteria);


			protected
			internal
			virtual
			PeerEndPoint
			checkIdentity(
				NetContext			context,
				IdentityMessage		identityMessage,
				AcceptorCriteria	acceptorCriteria)
			{
				throw new com.renvonix.utils.ObsoleteException();
			}


			private
			int
			compare(
				int[]	left,
				int[]	right)
			{
				throw new com.renvonix.utils.ObsoleteException();
			}


			private
			String
			versionToString(
				int[]	version)
			{
				throw new com.renvonix.utils.ObsoleteException();
			}
		}

		public		interface	IAcceptor
		{
			String
			Protocol
			{
				get;
			}


			Pipe
			accept(
				NetContext			context,
				NetSocket			socket,
				AcceptorCriteria	acceptorCriteria);
		}

		public		interface	IConnector
		{
			String
			Protocol
			{
				get;
			}


			bool
			OneWay
			{
				get;
			}


			Pipe
			connect(
				NetContext		context,
				IProcessUrl		processUrl);
		}

		public		abstract	IConnector	PipeConnector { get; }
		public		abstract	PeerEndPoint	RemotePeerEndPoint { get; }

		public
		Pipe(
			NetContext		context,
			String			protocol)
			: base(context)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}


		public
		virtual
		Message
		TerminationMessage
		{
			get { throw new com.renvonix.utils.ObsoleteException(); }
			set { throw new com.renvonix.utils.ObsoleteException(); }
		}


		public		abstract	void	writeMessage(Message	message);



		internal
		static
		void
		close(
			TcpClient	socket)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}


		internal
		static
		void
		close(
			NetSocket	socket)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}


		protected internal
		void
		reportMessageReceived(
			PeerEndPoint	peerEndPoint,
			int				serializedLength)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}


		protected internal
		void
		reportMessageSent(
			PeerEndPoint	peerEndPoint,
			int				serializedLength)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}


		protected internal
		void
		reportMessageReceived(
			Message			message)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}


		public		String		protocol;
		private		Message		terminationMessage;
	}
}
