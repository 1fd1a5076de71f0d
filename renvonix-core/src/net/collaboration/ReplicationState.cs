/*
 * Holds a checksum and the next token value. Its constructor, Equals and GetHashCode each throw
 * ObsoleteException, so it cannot be created, compared or hashed.
 */
using System;

using com.renvonix.utils;

namespace com.renvonix.net.collaboration
{
	[Serializable]
	public class ReplicationState
	{
		internal long checksum;
		internal int nextReplicationTokenValue;
		

		internal ReplicationState(long checksum, int nextReplicationTokenValue)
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
	}
}
