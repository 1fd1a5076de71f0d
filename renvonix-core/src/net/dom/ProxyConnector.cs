/*
 * NetSubComponent that ties one Proxy to its ProcessProxy and ObjectReference; the Proxy finalizer
 * calls its onProxyFinalized. Every member shown throws ObsoleteException when called.
 */
using System;

using com.renvonix.utils;

using com.renvonix.net.core;

namespace com.renvonix.net.dom
{
	/// <summary>Invokes methods on a remote peer proxy object and makes the results idenitical to a remote reference.</summary>
	public sealed class ProxyConnector : NetSubComponent
	{
		// PROPERTIES

		public const System.String PROPERTY_INVOKE_ONEWAY = "oneway";


		internal ObjectReference objectReference;

		private ProcessProxy processProxy;
		private ProxyReference proxyReference;

		/// <summary>
		/// Holds the proxy through a WeakReference, so the connector does not keep the proxy alive
		/// and the proxy's finalizer can still run.
		/// </summary>
		private System.WeakReference proxyWeakReference;


		internal Proxy Proxy
		{
			get
			{
                throw new ObsoleteException();
			}
		}


		/// <summary>
		/// Takes the proxy as an argument along with its ProcessProxy and ObjectReference; the base
		/// constructor reads context.threadPool first.
		/// </summary>
		internal ProxyConnector(NetContext context, ProcessProxy processProxy, ObjectReference objectReference, Proxy proxy):base(context)
		{
            throw new ObsoleteException();
		}


		public override void getProperties(PropertyTree propertyTree)
		{
            throw new ObsoleteException();
        }


		public override String ToString()
		{
            throw new ObsoleteException();
        }


		internal Object onInvoke(String methodName, System.Type[] argumentClasses, Object[] arguments)
		{
            throw new ObsoleteException();
        }

		internal void onProxyFinalized()
		{
            throw new ObsoleteException();
        }

		protected internal override void onTerminated(TerminatedEvent terminatedEvent)
		{
            throw new ObsoleteException();
        }
	}
}
