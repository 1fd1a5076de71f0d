/*
 * Transport-level connection to one peer end point, with nested null request and response
 * messages. Every constructor, including those of NullRequest and NullResponse, throws
 * ObsoleteException after its base constructor runs. Every method throws it as well: send,
 * sendNoWait, transact, the delivery methods, peer access, termination handling, Equals,
 * GetHashCode and ToString.
 */
using System;
using ISecuredMessage = com.renvonix.net.core.ISecuredMessage;
using NetContext = com.renvonix.net.core.NetContext;
using NetDataInputStream = com.renvonix.net.core.NetDataInputStream;
using NetDataOutputStream = com.renvonix.net.core.NetDataOutputStream;
using NetSubComponent = com.renvonix.net.core.NetSubComponent;
using Message = com.renvonix.net.core.Message;
using RequestMessage = com.renvonix.net.core.RequestMessage;
using ResponseMessage = com.renvonix.net.core.ResponseMessage;
using EventNotifier = com.renvonix.utils.EventNotifier;
using ObsoleteException = com.renvonix.utils.ObsoleteException;

namespace com.renvonix.net.transport
{
	
	public class Connection:NetSubComponent
	{
		/// <summary>
		/// Also marked as an ISecuredMessage; both of its constructors throw after RequestMessage's
		/// constructor runs.
		/// </summary>
		public  class NullRequest:RequestMessage, ISecuredMessage
		{
			public NullRequest(PeerEndPoint sourcePeerEndPoint, PeerEndPoint destinationPeerEndPoint):base(sourcePeerEndPoint, destinationPeerEndPoint)
			{
				throw new ObsoleteException();
			}
			
			public NullRequest(NetDataInputStream stream):base(stream)
			{
				throw new ObsoleteException();
			}
		}
		
		public  class NullResponse:ResponseMessage
		{
			public NullResponse(RequestMessage request):base(request)
			{
				throw new ObsoleteException();
			}
			
			public NullResponse(NetDataInputStream stream):base(stream)
			{
				throw new ObsoleteException();
			}
		}
		
		public PeerEndPoint peerEndPoint;
		
		private Transport transport;
		private Peer peer;
		
		/// <summary>
		/// C# runs this initializer before the NetSubComponent constructor, so the notifier is
		/// created even though the constructor body then throws.
		/// </summary>
		protected internal EventNotifier notifier = new EventNotifier();
		
		public Connection(NetContext context, Transport transport, PeerEndPoint peerEndPoint):base(context)
		{
			throw new ObsoleteException();
		}
		
		public  override bool Equals(System.Object that)
		{
			throw new ObsoleteException();
		}
		
		public  override int GetHashCode()
		{
			throw new ObsoleteException();
		}
		
		public virtual void  send(Message message)
		{
			throw new ObsoleteException();
		}
		
		public virtual void  sendNoWait(Message message)
		{
			throw new ObsoleteException();
		}
		
		public  override System.String ToString()
		{
			throw new ObsoleteException();
		}
		
		/// <summary>
		/// transact, deliverMessage and deliverRequest throw ObsoleteException without examining
		/// the message, so a null argument yields the same exception.
		/// </summary>
		public virtual ResponseMessage transact(RequestMessage request)
		{
			throw new ObsoleteException();
		}
		
		public virtual void  deliverMessage(Message message)
		{
			throw new ObsoleteException();
		}
		
		public virtual ResponseMessage deliverRequest(RequestMessage request)
		{
			throw new ObsoleteException();
		}
		
		virtual internal bool hasPeer()
		{
			throw new ObsoleteException();
		}
		
		virtual internal void  setPeer(Peer peer)
		{
			throw new ObsoleteException();
		}
		
		/// <summary>
		/// The termination callbacks take a TerminatedEvent, which cannot itself be constructed,
		/// and both handlers throw ObsoleteException.
		/// </summary>
		virtual protected internal void  onPeerTerminatedEvent(Peer peer, TerminatedEvent event_Renamed)
		{
			throw new ObsoleteException();
		}
		
		protected internal override void  onTerminated(TerminatedEvent event_Renamed)
		{
			throw new ObsoleteException();
		}
		
		private Peer getPeer()
		{
			throw new ObsoleteException();
		}
	}
}
