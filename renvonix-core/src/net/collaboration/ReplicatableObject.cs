using System;

using com.renvonix.executive.locale;
using com.renvonix.utils;

using com.objectspace.jgl;

namespace com.renvonix.net.collaboration
{
	/// <summary>
	/// Base for objects replicated inside a session; every member shown here throws
	/// ObsoleteException.
	/// </summary>
	[Serializable]
	public abstract class ReplicatableObject : TraceableObject
	{
		private TokenValue tokenValue;

		/// <summary> The session in which this object resides and is being replicated</summary>
		[NonSerialized]
		private ReplicatingSession session;
		internal virtual ReplicatingSession Session
		{
			get
			{
				throw new ObsoleteException();
			}
		}
		
		public virtual ReplicationToken makeReplicationToken()
		{
			throw new ObsoleteException();
		}
		
		/// <param name="source"> an abstract representation of where this object's file has come from
		/// </param>
		public virtual void updateDomain(RemoteFile source)
		{
			throw new ObsoleteException();
		}
		
		internal virtual TokenValue getTokenValue()
		{
			throw new ObsoleteException();
		}
		
		internal virtual void setTokenValue(ReplicatingSession session, TokenValue tokenValue)
		{
			throw new ObsoleteException();
		}
	}
}
