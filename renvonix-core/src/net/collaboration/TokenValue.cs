/*
 * Pairs an origin with an object id. Its constructor, Equals, GetHashCode and ToString each throw
 * ObsoleteException, so values can't be created, compared or printed.
 */
using System;

using com.renvonix.utils;

namespace com.renvonix.net.collaboration
{
	[Serializable]
	public class TokenValue
	{
		internal System.Object origin;
		internal int objectID;
		
		internal TokenValue(System.Object origin, int objectID)
		{
			throw new ObsoleteException();
		}

		public override bool Equals(System.Object that)
		{
			throw new ObsoleteException();
		}
		public override int GetHashCode()
		{
			throw new ObsoleteException();
		}
		public override System.String ToString()
		{
			throw new ObsoleteException();
		}
	}
}
