/*
 * Base class for sessions registered with an ICollaborationSessionAgent. Construction stores the
 * agent and flags, registers the session with the agent to get its sessionID, and creates a new
 * Guid identifier and a default busy-body context. noteChanges logs, marks the session changed and
 * notifies its observers. closeSession detaches observers, unregisters from the agent, then clears
 * the origin map and source. Recorded data is read and written through the agent cast to
 * CollaborationSessionAgent. The checksum, size, token, transfer and invocation members throw
 * ObsoleteException.
 */
using System;

using com.renvonix.utils;

using com.objectspace.jgl;

namespace com.renvonix.net.collaboration
{
	public abstract class ReplicatingSession:RemoteObservable, IReplicatingSession
	{
        public int replicationFlags;
		/// <summary>
		/// Bit flags held in replicationFlags. Test one with (ReplicationFlags &amp;
		/// REPLICATION_REPLAY) != 0. Both flags set give the value 3.
		/// </summary>
		public const int REPLICATION_REPLAY = 1 << 0;
		public const int REPLICATION_CAN_JOIN_WITH_COPY = 1 << 1;
		
		internal int sessionID;
		private ICollaborationSessionAgent agent;
		
		public virtual ICollaborationSessionAgent CollaborationSessionAgent
		{
			get
			{
				return agent;
			}
			
		}
		
		public virtual int ReplicationFlags
		{
			get
			{
				return replicationFlags;
			}
		}
		
		public virtual long SessionChecksum
		{
			get
			{
				throw new ObsoleteException();
			}
		}
		public virtual long SessionSize
		{
			get
			{
				throw new ObsoleteException();
			}
		}
		
		public virtual int SessionID
		{
			get
			{
				return sessionID;
			}
		}
		
		/// <summary>
		/// Starts as a new BusyBodyContext and can be swapped through setBusyBodyContext. No null
		/// check is made, so it may later be null.
		/// </summary>
		private IBusyBodyContextObject busyBodyContext;
        private RemoteFile source;
        
		private long sessionChecksum;
        private com.renvonix.utils.Guid identifier;
        
		/// <summary>
		/// Emptied in closeSession, which releases whatever the session's lifetime put in it.
		/// </summary>
		private HashMap originMap = new HashMap();
		
		public virtual com.renvonix.utils.Guid Identifier
		{
			get
			{
				return identifier;
			}
		}
		
		public virtual IRemoteFileCallback RemoteFileCallback
		{
			get
			{
				if (agent == null)
					return null;
				return agent.RemoteFileCallback;
			}
		}
		
		internal virtual RemoteFile Source
		{
			get
			{
				return source;
			}
			
			set
			{
				source = value;
			}
		}
		
		protected internal virtual int NumberOfUpdatesRemaining
		{
			get
			{
				throw new ObsoleteException();
			}
		}
		
		protected internal virtual int ReplicationLevel
		{
			get
			{
				throw new ObsoleteException();
			}
		}
		
		/// <summary>
		/// The base constructor runs first. The agent must be non-null, because addSession is
		/// called on it below.
		/// </summary>
		protected internal ReplicatingSession(ICollaborationSessionAgent agent, int replicationFlags):base(agent)
		{
			this.agent = agent;
			this.replicationFlags = replicationFlags;
			this.busyBodyContext = new BusyBodyContext();
			// addSession receives this before identifier is assigned, and before any derived
			// constructor body has run. Code reached from addSession that reads Identifier sees
			// the unset value.
			this.sessionID = agent.addSession(this);
			this.identifier = com.renvonix.utils.Guid.NewGuid();
		}
		
		public ReplicatableObject getReplicatableObjectForToken(TokenValue tokenValue)
		{
			throw new ObsoleteException();
		}		  
		
		public virtual void  initializeTransfer(long size)
		{
			throw new ObsoleteException();
		}
		
		public virtual void  closeSession()
		{
			// Observers are detached first. A failure while unregistering from the agent is only
			// advised, so the map and source below are still cleared.
			deleteObservers();
			try
			{
				if (agent != null)
					agent.removeSession(sessionID);
			}
			catch (System.Exception exception)
			{
				ApplicationContext.advise("closeSession: exception = " + exception);
			}
			((Map) originMap).clear();
			source = null;
		}
		
		public virtual IBusyBodyContextObject getBusyBodyContext()
		{
			return busyBodyContext;
		}
		
		public object getRecordedData(object key1, object key2)
		{
			if (agent != null)
			{
				// The cast throws InvalidCastException if the agent is some other
				// ICollaborationSessionAgent. The method returns null when there is no agent.
				return ((CollaborationSessionAgent)agent).getRecordedData(key1, key2);
			}
			return null;
		}
		
		public virtual void  noteChanges()
		{
			// Passes a null argument, so observers are notified with null.
			noteChanges(null);
		}
		
		public virtual void  noteChanges(System.Object argument)
		{
			// A null argument is concatenated as an empty string, giving "noteChanges:
			// argument=,observable=...".
			ApplicationContext.logReplication("noteChanges: argument=" + (argument != null?argument.ToString():null) + ",observable=" + this);
			setChanged();
			notifyObservers(argument);
        }

        public void recordData(object key1, object key2, object data)
		{
			if (agent != null)
			{
				((CollaborationSessionAgent)agent).recordData(key1, key2, data);
			}
		}
		
		public virtual void  setBusyBodyContext(IBusyBodyContextObject value)
		{
			busyBodyContext = value;
		}

		public override string ToString()
		{
			// Keeps the type name after the last dot. Example: a type com.renvonix.x.FooSession
			// with sessionID 3 gives "FooSession(sessionID=3)". A name with no dot is kept whole,
			// because LastIndexOf returns -1.
			return this.GetType().FullName.Substring(this.GetType().FullName.LastIndexOf(".") + 1) + "(sessionID=" + sessionID + ")";
		}
		
		internal virtual ReplicatableObject getObjectForToken(TokenValue tokenValue)
		{
			throw new ObsoleteException();
		}
		
		/// <param name="origin"> the local identity for which the new token must be unique
		/// </param>
		internal virtual TokenValue getNextTokenValue(System.Object origin)
		{
			throw new ObsoleteException();
		}
		
		/// <summary> Store an object that is being introduced into this session locally.</summary>
		/// <param name="object">the object that is being introduced locally
		/// </param>
		/// <param name="condition">a user-defined piece of information used to control transition from one state
		/// to the next
		/// </param>
		/// <return> void 
		/// </return>
		internal virtual void  storeObject(ReplicatableObject object_Renamed, System.String condition)
		{
			throw new ObsoleteException();
		}
		
		protected internal void  preReplicateInvocation(System.String methodName, System.Type[] argumentClasses, System.Object[] arguments)
		{
			throw new ObsoleteException();
		}
		
		protected internal void  postReplicateInvocation()
		{
			throw new ObsoleteException();
		}
		
		private static long getHashCodeForObject(System.Object object_Renamed)
		{
			throw new ObsoleteException();
		}
		
		/// <summary>
		/// A memberless context object used as the default value for busyBodyContext.
		/// </summary>
		private class BusyBodyContext : IBusyBodyContextObject
		{
		}
	}
}
