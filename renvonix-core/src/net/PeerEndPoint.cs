namespace com.renvonix.net
{
	using System;
	using System.Text;
	using NetStreamable = com.renvonix.net.core.NetStreamable;
	using NetDataInputStream = com.renvonix.net.core.NetDataInputStream;
	using NetDataOutputStream = com.renvonix.net.core.NetDataOutputStream;

	/// <summary>PeerEndPoint are unique IDs for a peers.</summary>
	/// <remarks>PeerEndPoint are unique IDs for a peers.  
	/// Each PeerEndPoint is composed from the IP:port pair for
	/// the peerAddress as well as the IP:port pair for the ORB address.
	/// If these domain-assigned IP:port pairs are duplicated in that
	/// peer mask, then an instance ID is appended to this IP:port:instance#.
	/// The instance ID is typically assigned by the user.
	/// </remarks>
	[Serializable]
	public sealed class PeerEndPoint : NetStreamable, IProcessUrl
	{
		/// <summary>
		/// Versioning constant for serialized peer end points; keep it unchanged so existing
		/// serialized data stays readable.
		/// </summary>
		private const long serialVersionUID = 4223133522977780605L;
		public int instanceId;
		public ProcessEndPoint peerProcessEndPoint;
		public ProcessEndPoint domainProcessEndPoint;
		
		/// <summary>
		/// These properties remain for source compatibility; each getter throws ObsoleteException.
		/// </summary>
		public PeerEndPoint DomainPeerEndPoint
		{
			get
			{
				throw new com.renvonix.utils.ObsoleteException();
			}
			
		}
		public System.Net.IPAddress InetAddress
		{
			get
			{
				throw new com.renvonix.utils.ObsoleteException();
			}
			
		}
		public System.String Name
		{
			get
			{
				throw new com.renvonix.utils.ObsoleteException();
			}
			
		}
		public int Port
		{
			get
			{
				throw new com.renvonix.utils.ObsoleteException();
			}
			
		}
		public bool DomainServer
		{
			get
			{
				throw new com.renvonix.utils.ObsoleteException();
			}
			
		}
		
		private const System.String INVALID_PEER_END_POINT_STRING = "Invalid PeerEndPoint string";
		private const System.String PEER_COMPONENT_HEADER = "peer=";
		private const System.String DOMAIN_COMPONENT_HEADER = "domain=";
		private const System.String INSTANCE_COMPONENT_HEADER = "instance=";
		private const char COMPONENT_SEPERATOR_CHAR = ',';
		private const char CODE_CHAR = '_';
		
		/// <summary>
		/// Shared placeholder peer whose process end points are both the null process end point and
		/// whose instance is the domain ID; all callers get the same instance.
		/// </summary>
		public static readonly PeerEndPoint NULL_PEER_END_POINT = new PeerEndPoint();
		
		/// <summary>
		/// Domain's own process ID is set to 0 by convention.
		/// </summary>
		public const int DOMAIN_INSTANCE_ID = 0;

		/// <summary>
		/// Only NULL_PEER_END_POINT is built through this constructor, because every public
		/// constructor throws.
		/// </summary>
		private PeerEndPoint()
		{
			peerProcessEndPoint = ProcessEndPoint.NULL_PROCESS_END_POINT;
			domainProcessEndPoint = ProcessEndPoint.NULL_PROCESS_END_POINT;
			instanceId = DOMAIN_INSTANCE_ID;
		}

		/// <summary>
		/// Every public constructor throws ObsoleteException, so NULL_PEER_END_POINT is the only
		/// instance this class can produce.
		/// </summary>
		public PeerEndPoint(ProcessEndPoint peerProcessEndPoint, ProcessEndPoint domainProcessEndPoint, int instanceId)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}
		public PeerEndPoint(ProcessEndPoint peerProcessEndPoint)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}
		public PeerEndPoint(NetDataInputStream stream):base(stream)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}
		public PeerEndPoint(System.String peerEndPointString)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}
		public static int createInstanceId()
		{
			throw new com.renvonix.utils.ObsoleteException();
		}
		
		public static System.String encode(PeerEndPoint peerEndPoint)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}
		
		public static PeerEndPoint decode(System.String encodedPeerEndPoint)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}
		
		public IProcessUrl copyWithNewPort(int port)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}
		
		/// <summary>
		/// Equals throws, so hashed collections holding these throw as soon as two entries share a
		/// hash bucket.
		/// </summary>
		public override bool Equals(System.Object that)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}
		
		/// <summary>
		/// Returns a hash code value using only the peer process end point.
		/// Peers that are identical except for the instanceId therefore
		/// share the same bucket of a hashmap.
		/// </summary>
		public override int GetHashCode()
		{
			// Hashes only the peer process end point, so it matches GetHashCode of ProcessEndPoint
			// for the same address and port.
			return peerProcessEndPoint.GetHashCode();
		}
		
		public override void  toStream(NetDataOutputStream stream)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}

		/// <summary>Returns a printable String representation for this PeerEndPoint.</summary>
		/// <returns>a printable String representation for this PeerEndPoint.</returns>
		public override System.String ToString()
		{
			// Gives "peer=" + peer + ",domain=" + domain + ",instance=" + id; with
			// ProcessEndPoint's format an example is "peer=//x:80,domain=//y:90,instance=0".
			System.Text.StringBuilder buffer;
			
			buffer = new StringBuilder();
			buffer.Append(PEER_COMPONENT_HEADER);
			buffer.Append(peerProcessEndPoint.ToString());
			buffer.Append(COMPONENT_SEPERATOR_CHAR);
			buffer.Append(DOMAIN_COMPONENT_HEADER);
			buffer.Append(domainProcessEndPoint.ToString());
			buffer.Append(COMPONENT_SEPERATOR_CHAR);
			buffer.Append(INSTANCE_COMPONENT_HEADER);
			buffer.Append(instanceId);
			
			return buffer.ToString();
		}
	}
}
