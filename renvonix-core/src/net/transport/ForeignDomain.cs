/*
 * Sealed streamable value pairing a domain's peer end point with a distance. It has one
 * constructor taking these values and another reading a NetDataInputStream, which runs
 * NetStreamable's constructor first. Every constructor, plus Equals, GetHashCode, toStream and
 * ToString, throws ObsoleteException, so the readonly fields are never assigned.
 */
using System;
using NetDataInputStream = com.renvonix.net.core.NetDataInputStream;
using NetDataOutputStream = com.renvonix.net.core.NetDataOutputStream;
using NetStreamable = com.renvonix.net.core.NetStreamable;
using ObsoleteException = com.renvonix.utils.ObsoleteException;

namespace com.renvonix.net.transport
{
	
	public sealed class ForeignDomain:NetStreamable
	{
		internal readonly PeerEndPoint domainPeerEndPoint;
		internal readonly int distance;
		
		public ForeignDomain(PeerEndPoint domainPeerEndPoint, int distance)
		{
			throw new ObsoleteException();
		}
		
		public ForeignDomain(NetDataInputStream stream):base(stream)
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
		
		public override void  toStream(NetDataOutputStream stream)
		{
			throw new ObsoleteException();
		}
		
		public  override System.String ToString()
		{
			throw new ObsoleteException();
		}
	}
}
