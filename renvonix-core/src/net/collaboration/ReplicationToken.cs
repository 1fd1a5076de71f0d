/*
 * Pairs a session id with a TokenValue. Its constructor, Equals, GetHashCode and ToString each
 * throw ObsoleteException, so no token can be created or compared.
 */
using System;

using com.renvonix.utils;

namespace com.renvonix.net.collaboration
{
	[Serializable]
	public class ReplicationToken
	{
		public int sessionID;
		public TokenValue tokenValue;
		
		internal ReplicationToken(int sessionID, TokenValue tokenValue)
		{
			throw new ObsoleteException();
		}

		public override bool Equals(object that)
		{
			throw new ObsoleteException();
		}
		public override int GetHashCode()
		{
			throw new ObsoleteException();
		}
		public override string ToString()
		{
			throw new ObsoleteException();
		}
	}
}
