using System;

using com.renvonix.utils;

using com.renvonix.net.core;

namespace com.renvonix.net.dom
{
	/// <summary>Identifies a proxy object and its peer.
	/// 
	/// <P>For efficiency reasons, process proxies have a limited role in enforcing unique identification of
	/// proxy objects. Since the primary task of process proxies is to efficiently transport serialized messages,
	/// there is no guarantee that a given proxy object is constructed only once in a process on a distributed object
	/// space. However, each local process proxy maintains an internal map which maps <code>ProxyReference</code>
	/// objects to local proxy objects.
	/// 
	/// <P>Note that the identity hash code for this object and the extra data is prefixed in front of the field objects
	/// regardless in case the toStream() method for NetStreamable is not called.
	/// 
	/// </summary>
	public sealed class ProxyReference : NetStreamable
	{
		/// <summary>
		/// Peer endpoint plus identity hash code identify a proxy; the class note says the same
		/// proxy may still be built more than once.
		/// </summary>
		internal PeerEndPoint peerEndPoint;
		internal int identityHashCode;


		/// <summary>
		/// Both constructors throw, so no reference is created from a proxy or a stream.
		/// </summary>
		public ProxyReference(NetContext context, Proxy proxy)
		{
            throw new ObsoleteException();
        }

		public ProxyReference(NetDataInputStream stream):base(stream)
		{
            throw new ObsoleteException();
        }


		/// <summary>
		/// Equals and GetHashCode throw, so the proxy map keyed by these references cannot be used.
		/// </summary>
		public override bool Equals(Object that)
		{
            throw new ObsoleteException();
        }


		public override int GetHashCode()
		{
            throw new ObsoleteException();
        }

		public override void toStream(NetDataOutputStream stream)
		{
			throw new ObsoleteException();
		}


		public override String ToString()
		{
            throw new ObsoleteException();
        }


		internal void getProperties(PropertyTree propertyTree)
		{
            throw new ObsoleteException();
        }
	}
}
