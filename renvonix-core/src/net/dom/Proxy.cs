/*
 * Abstract IRemote class for proxies, holding the local endpoint, the initial object reference, a
 * connector and a suspension flag. Most members throw ObsoleteException, but the finalizer does
 * real work through the connector.
 */
using System;

using com.renvonix.net.core;
using com.renvonix.utils;

namespace com.renvonix.net.dom
{
	/// <summary>A proxy represents remote references to objects. Each proxy is
	/// a peer of the remote object it represents.</summary>
	public abstract class Proxy : IRemote
	{
		public virtual PeerEndPoint PeerEndPoint
		{
			get
			{
                throw new ObsoleteException();
			}
		}

		public virtual bool Local
		{
			get
			{
                throw new ObsoleteException();
			}
		}

        internal virtual ObjectReference ObjectReference
		{
			get
			{
                throw new ObsoleteException();
			}
		}

		internal ProxyReference proxyReference;

		private Synchronizer synchronizer = new Synchronizer();

		private PeerEndPoint localPeerEndPoint;
		private ObjectReference initialObjectReference;
		private ProxyConnector proxyConnector;

		/// <summary>
		/// Starts false, so a new proxy is not suspended.
		/// </summary>
		private bool isSuspended = false;


		protected internal Proxy(NetContext context, ObjectReference initialObjectReference)
		{
            throw new ObsoleteException();
		}


		public override bool Equals(Object that)
		{
            throw new ObsoleteException();
        }


        /// <summary>
        /// .NET finalizes an object even when its constructor threw, so this code cannot assume
        /// that either field was ever set.
        /// </summary>
        ~Proxy()

        {
            // Returns early when either the initial reference or the connector is null, because
            // both are used below.
            if (initialObjectReference == null || proxyConnector == null)
            {
                return;
            }
            // Locks on the initial ObjectReference, so this notification cannot overlap other code
            // that locks the same instance.
            lock (initialObjectReference)
            {
                proxyConnector.onProxyFinalized();
            }
        }


        public virtual void getProperties(PropertyTree propertyTree)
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


		internal void installProxyConnector(ProxyConnector proxyConnector)
		{
            throw new ObsoleteException();
        }


		protected internal Object invokeMethod(String methodName, System.Type[] argumentClasses, Object[] arguments)
		{
            throw new ObsoleteException();
        }


		internal void resume()
		{
            throw new ObsoleteException();
        }

		internal void suspend()
		{
            throw new ObsoleteException();
        }
	}
}
