using System;

using com.renvonix.utils;

using com.renvonix.net.core;
using com.renvonix.net.transport;

namespace com.renvonix.net.dom
{
	/// <summary>ProcessProxy provides fundamental remote method invocation (RMI) support for an arbitrary
	/// process. As such, it replaces the traditional client/server protocol. The role of a local
	/// process proxy in RMI is to send messages over a connection to its remote counterpart, which
	/// is a <code>RemoteProcessProxy</code>.
	/// 
	/// <p>To provide a high level of control over the performance of distributed method invocation,
	/// we use a protocol with three distinct steps:
	/// 
	/// <ol>
	/// 
	/// <li>Local proxy sends a message containing a serialized method result to a remote
	/// proxy over a connection.</li>
	/// 
	/// <li>Remote proxy sends another message containing a succes or error code back to the
	/// local proxy.</li>
	/// 
	/// <li>Local proxy sends yet another message back to the remote proxy which augments its
	/// serialized method result with serialized class data. This message can be overlapped with
	/// (i.e., executed asynchronously with) the invocation target's processing of the method.</li>
	/// 
	/// </ol>
	/// 
	/// <p>For message transmission, each process is assumed to know the name of
	/// one remote process which intermediates between itself and other remote processes.
	/// By default, the connection to either remote proxy is established on-demand asynchronously
	/// the first time a message needs to be sent. Both asynchronous and synchronous remote method
	/// invocation are supported.
	/// 
	/// <p>A remote process proxy is implemented by instantiating the remote proxy class
	/// and providing it with the Connection of an already connected
	/// Connector.
	/// </summary>
	/// <seealso cref="Connection">
	/// </seealso>
	/// <seealso cref="connect.Connector">
	/// </seealso>
	public abstract class ProcessProxy : NetSubComponent
	{
		/// <summary>
		/// Parameter list a proxy class constructor must have, (NetContext, ObjectReference), for
		/// proxies created by reflection.
		/// </summary>
		private static readonly Type[] PROXY_CONSTRUCTOR_ARGUMENT_CLASSES = new System.Type[]{typeof(NetContext), typeof(ObjectReference)};

		/// <summary>
		/// Would map object references to proxy connectors; never filled because the constructor
		/// throws.
		/// </summary>
		private com.objectspace.jgl.HashMap proxyConnectorMap = new com.objectspace.jgl.HashMap();


		internal virtual ProxyConnector ProxyConnector
		{
			set
			{
                // Setter only, no getter; it throws.
                throw new ObsoleteException();
            }
		}

		internal Connection connection;
		protected internal DistributedObjectManager dom;


		/// <summary>
		/// Always throws, so no concrete process proxy can be instantiated even though subclasses
		/// implement the abstract members.
		/// </summary>
		protected internal ProcessProxy(NetContext context, DistributedObjectManager dom, Connection connection):base(context)
        {
            throw new ObsoleteException();
        }

		public override bool Equals(Object that)
		{
            throw new ObsoleteException();
        }

		public override void getProperties(PropertyTree propertyTree)
		{
            throw new ObsoleteException();
        }


		public override int GetHashCode()
		{
            throw new ObsoleteException();
        }

		public override String ToString()
		{
            throw new ObsoleteException();
        }

		/// <summary>
		/// Abstract members that local and remote process proxies supply; no implementation appears
		/// here.
		/// </summary>
		internal abstract IRemote getObjectForMarker(String marker);

		internal abstract IRemote getObjectForReference(ObjectReference objectReference, bool acceptProxy);

		protected internal virtual Proxy getProxyForReference(ObjectReference objectReference)
		{
            throw new ObsoleteException();
        }


		internal abstract void onProxyConstructed(ObjectReference objectReference, ProxyReference proxyReference);

		internal abstract void onProxyFinalized(ObjectReference objectReference, ProxyReference proxyReference);

		/// <summary>
		/// isOneWay selects fire-and-forget; the return value is meaningless in that case.
		/// </summary>
		internal abstract Object onInvoke(ObjectReference objectReference, System.String methodName, System.Type[] argumentClasses, Object[] arguments, bool isOneWay);

		/// <summary>
		/// Lets a subclass veto termination.
		/// </summary>
		protected internal abstract bool canTerminate();

		/// <summary>
		/// Connection and terminate events are all routed here and throw.
		/// </summary>
		protected internal virtual void onConnectionTerminatedEvent(Connection connection, TerminatedEvent event_Renamed)
		{
            throw new ObsoleteException();
        }

		protected internal override void onTerminated(TerminatedEvent event_Renamed)
		{
            throw new ObsoleteException();
        }

		protected internal virtual void onTerminateEvent(NetComponent observable, TerminatedEvent event_Renamed)
		{
            throw new ObsoleteException();
        }


		private void  onProxyConnectorTerminatedEvent(ProxyConnector proxyConnector, TerminatedEvent exception)
		{
            throw new ObsoleteException();
        }
	}
}
