/*
 * A user context with a public GUID identifier. Both constructors throw ObsoleteException after
 * the base constructor runs, so neither completes. The XML registration hook, Equals and
 * GetHashCode throw the same exception.
 */
using System;
using com.renvonix.xml;
using com.renvonix.crypt;
using com.renvonix.net;
using com.renvonix.utils;

namespace com.renvonix.admin
{
	[Serializable]
	public sealed class ImpersonationContext:UserContext,IXmlSerializable
	{
		private const long serialVersionUID = 4L;
		public com.renvonix.utils.Guid identifier;
		
		[Obsolete]
		public ImpersonationContext(BoundUser identityUser, com.renvonix.utils.Guid identifier):base(identityUser, PeerEndPoint.NULL_PEER_END_POINT)
		{
			{
				throw new ObsoleteException();
			}
		}


        [Obsolete]
		public ImpersonationContext():base(null, null)
		{
			{
				throw new ObsoleteException();
			}
		}

        [Obsolete]
		public void  onXmlSerializedClassRegistration()
		{
			{
				throw new ObsoleteException();
			}
		}
		
		public override bool Equals(System.Object that)
		{
			{
				throw new ObsoleteException();
			}
		}
		
		
		public override int GetHashCode()
		{
			{
				throw new ObsoleteException();
			}
		}
	}
}
