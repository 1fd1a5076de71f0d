/*
 * Declares the abstract session agent that tracks nested replication, routes observer
 * notifications and keeps replicating sessions with their update history. A replicationLevel
 * counter marks replication in progress. While it is above zero, notifications for ordinary
 * observers stay queued in the thread negotiator; clearReplicating flushes them when the count
 * returns to zero. A static, lock-guarded map from each thread to a stack of sessions records
 * which sessions are capturing objects. The nested SessionManager assigns session IDs and sums
 * checksums and sizes under its own lock. Several members throw
 * com.renvonix.utils.ObsoleteException.
 */
using System;
using com.objectspace.jgl;
using com.renvonix.executive.locale;

namespace com.renvonix.net.collaboration
{
	/// <summary>
	/// Also acts as RemoteObservable's auxiliary notifier through notify below, which decides
	/// whether an observer is updated at once or queued.
	/// </summary>
	public abstract class CollaborationSessionAgent : ICollaborationSessionAgent, IRemoteObserver, IRemote, RemoteObservable.IRemoteAuxiliaryNotifier
	{
		/// <summary>
		/// Public compile-time constant, so its string value is copied into any calling code when
		/// that code is compiled.
		/// </summary>
		public const System.String ORIGIN_THREAD_ID = "CollaborationSessionAgent.OriginThreadID";
		
		/// <summary>
		/// Condition labels; onStoreObject takes a string condition argument of the same type.
		/// </summary>
		internal const System.String CONDITION_UPDATE_DESERIALIZATION = "update deserialization";
		internal const System.String CONDITION_UPDATE_SERIALIZATION = "update serialization";
		internal const System.String CONDITION_OBJECT_CONSTRUCTION = "object construction";
		
		/// <summary>
		/// Object whose reference matches no other, so it can only be recognised by identity.
		/// </summary>
		private static readonly System.Object SUSPENDED = new System.Object();
		
		/// <summary>
		/// Static, so it is shared by every agent. Keys are threads and values are Stacks of
		/// sessions. stopCapturingObjects reads and changes it only while holding the
		/// typeof(CollaborationSessionAgent) lock.
		/// </summary>
		private static readonly HashMap threadToSessionMap = new HashMap();
		
		/// <summary>
		/// Static counter shared by all agents; allocateSequenceNumber, which would read it, throws
		/// ObsoleteException.
		/// </summary>
		private static long nextSequenceNumber;
		
		/// <summary>
		/// The readonly fields can only be set in the constructor; the constructor shown assigns
		/// sessionManager, threadNegotiator and replicationFlags.
		/// </summary>
		private readonly SessionManager sessionManager;
		private readonly EventRecorder recorder;
		private readonly int replicationFlags;
		private readonly IThreadNegotiator threadNegotiator;
		/// <summary>
		/// Nesting depth of replication. isReplicating is true when it is above zero, and
		/// clearReplicating lowers it by one.
		/// </summary>
		private int replicationLevel;
		private int replicationThreadID;
		private IRemoteFileCallback remoteFileCallback;
		private SList updateHistoryList;
		/// <summary>
		/// Two dedicated lock objects, so update methods and update history can be guarded
		/// separately.
		/// </summary>
		private readonly System.Object updateMethodSynchronizer = new System.Object();
		private readonly System.Object updateHistorySynchronizer = new System.Object();
		private ICollaborationModerator moderator;
		private CollaborationChannel channel;
		private bool isLeader;
		private EventPlayer player;
		private object updateOrigin;
		private long currentSequenceNumber;
		private bool collaborationInProgress;
		/// <summary>
		/// Queue that runQueuedThreads checks once replication has fully unwound.
		/// </summary>
		private readonly Queue replicatedThreadQueue = new Queue();
		
		/// <summary>
		/// Both flags start true.
		/// </summary>
		private bool isReplicationInSync = true;
		private bool areSessionNotificationsEnabled = true;
		
		private SList preInitializationUpdateList = new SList();
		
		public virtual int NumberOfUpdatesRemaining
		{
			get
			{
				throw new com.renvonix.utils.ObsoleteException();
			}
			
		}
		public virtual int ReplicationLevel
		{
			get
			{
				throw new com.renvonix.utils.ObsoleteException();
			}
		}
		public virtual object ContextData
		{
			set
			{
				throw new com.renvonix.utils.ObsoleteException();
			}
		}
		public virtual IRemoteFileCallback RemoteFileCallback
		{
			get
			{
				return remoteFileCallback;
			}

		}
		protected internal virtual ICollaborationModerator Moderator
		{
			get
			{
				throw new com.renvonix.utils.ObsoleteException();
			}

		}
		internal virtual EventPlayer Player
		{
			set
			{
				throw new com.renvonix.utils.ObsoleteException();
			}

		}
		
		
		/// <summary>
		/// The targetObjectType argument is accepted but not stored. Each agent gets its own
		/// SessionManager and its own negotiator from the factory singleton.
		/// </summary>
		protected internal CollaborationSessionAgent(int targetObjectType, int replicationFlags)
		{
			this.sessionManager = new SessionManager();
			this.threadNegotiator = ThreadNegotiatorFactory.Singleton.newNegotiator();
			this.replicationFlags = replicationFlags;
		}
		
		public abstract ICollaborationModerator hostCollaborationModerator(ICollaborationContext param1, com.renvonix.utils.User param2, System.String param3, HashMap param4, Sequence param5);
		
		public static bool shouldEnablePlayback()
		{
			throw new com.renvonix.utils.ObsoleteException();
		}
		
		public void update(IRemoteObservable observable, object argument)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}
		
		/// <summary>
		/// Delivers one observer notification; any exception is reported and swallowed, and the
		/// method returns true in every case.
		/// </summary>
		public virtual bool notify(IRemoteObserver observer, IRemoteObservable observable, object argument)
		{
			try
			{
				// IIntraSessionObserver observers are updated synchronously on the calling thread,
				// even during replication.
				if (observer is IIntraSessionObserver)
				{
					observer.update(observable, argument);
				}
				else
				{
					// Other observers go through the negotiator queue. The queue is flushed at
					// once only when replicationLevel is 0; otherwise the notification waits until
					// clearReplicating brings the level back to 0.
					this.threadNegotiator.queueClientNotification(observer, observable, argument);
					if (!isReplicating())
					{
						this.threadNegotiator.flushClientNotifications();
					}
				}
			}
			catch (System.Exception exception)
			{
				// report is called with both flags false, so a failure in one observer does not
				// reach RemoteObservable's caller.
				com.renvonix.utils.ApplicationContext.report(exception, false, false);
			}
			return true;
		}
		
		/// <summary>
		/// IDs come from SessionManager's counter: the first session gets 0, the next 1, and so on.
		/// IDs of removed sessions are not reused.
		/// </summary>
		public int addSession(IReplicatingSession session)
		{
			return sessionManager.addSession(session);
		}

		public void flushReplicationUpdates()
		{
			throw new com.renvonix.utils.ObsoleteException();
		}

		public Sequence getReplicationHistory(Out checksumOut, Out sizeOut)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}
		
		/// <summary>
		/// For example, level 2 after two nested replications gives true, and level 0 gives false.
		/// </summary>
		public bool isReplicating()
		{
			return this.replicationLevel > 0;
		}
		
		public ReplicatableObject lookupObjectForToken(ReplicationToken token)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}
		
		public ReplicatingSession lookupSession(int sessionID)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}

		/// <summary>
		/// Forwards only when a recorder exists; otherwise it does nothing.
		/// </summary>
		public void noteInitialized()
		{
			if (recorder != null)
			{
				this.recorder.noteInitialized();
			}
		}

		/// <summary>
		/// Unwinds one level of replication. It pops this thread's capture stack, lowers the level,
		/// logs a divider once the outermost level is left, and always unlocks the negotiator.
		/// </summary>
		public void postReplicateInvocation(ReplicatingSession session)
		{
			try
			{
				com.renvonix.utils.ApplicationContext.logReplication("postReplicateInvocation");
				stopCapturingObjects(this);
				clearReplicating();
				// True only after the outermost replication has ended, for example when going from
				// level 1 to 0 but not from 2 to 1.
				if (replicationLevel == 0)
				{
					com.renvonix.utils.ApplicationContext.logReplication("----- Origin (channel=" + (channel != null ? channel.ToString() : null) + ",session=" + (session != null ? session.ToString() : null) + ") " + "---------------");
				}
			}
			finally
			{
				// Done in finally, so the negotiator is unlocked even if stopCapturingObjects, the
				// assertion or the notification flush throws.
				this.threadNegotiator.unlock();
			}
		}
		
		/// <summary>
		/// Any exception from recording is passed to advise as text and swallowed, so this method
		/// returns normally.
		/// </summary>
		public void postSessionMessage(LStringWithArguments message)
		{
			try
			{
				recordSessionMessage(message);
			}
			catch (System.Exception exception)
			{
				com.renvonix.utils.ApplicationContext.advise("postSessionMessage: " + exception.ToString());
			}
		}

		public void preReplicateInvocation(ReplicatingSession session, System.String methodName, System.Type[] argumentClasses, System.Object[] arguments)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}
		
		/// <summary>
		/// Removes the session from the manager. Only removing session ID 0, the first ID handed
		/// out, also detaches this agent from the channel at the moderator, and only when a
		/// moderator is set.
		/// </summary>
		public void removeSession(int sessionID)
		{
			com.renvonix.utils.ApplicationContext.logReplication("removeSession: channel=" + (channel != null ? channel.ToString() : null) + ",sessionID=" + sessionID);
			sessionManager.removeSession(sessionID);
			if (moderator != null && sessionID == 0)
			{
				this.moderator.removeAgentForChannel(channel, this);
			}
		}
		
		public virtual void  runThreadInCurrentContext(ReplicatingSession session, System.String threadName, bool isLowPriority, IThreadRunnable runnable)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}

		public void startCollaborating(ICollaborationModerator moderator, CollaborationChannel channel, Sequence replicationHistory, long checksum, long size)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}

		public void stopCollaborating()
		{
			throw new com.renvonix.utils.ObsoleteException();
		}

		public override System.String ToString()
		{
			throw new com.renvonix.utils.ObsoleteException();
		}

		internal static void  onStoreObject(ReplicatingSession session, ReplicatableObject object_Renamed, System.String condition)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}
		
		protected internal virtual void  onStartCollaborating()
		{
			throw new com.renvonix.utils.ObsoleteException();
		}

		protected internal virtual void  onStopCollaborating()
		{
			throw new com.renvonix.utils.ObsoleteException();
		}
		
		/// <summary>
		/// Returns null when no player is set, so null cannot tell "no player" apart from "nothing
		/// recorded".
		/// </summary>
		internal object getRecordedData(System.Object key1, System.Object key2)
		{
			if (this.player != null)
			{
				return this.player.getRecordedData(key1, key2);
			}
			return null;
		}
		
		/// <summary>
		/// Silently ignored when no recorder is set.
		/// </summary>
		internal void recordData(System.Object key1, System.Object key2, System.Object data)
		{
			if (this.recorder != null)
			{
				this.recorder.recordData(key1, key2, data);
			}
		}
		
		private static long allocateSequenceNumber()
		{
			throw new com.renvonix.utils.ObsoleteException();
		}

		private static void captureObjectsForSession(object caller, ReplicatingSession session, object origin)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}
		
		private static void resumeCapturingObjects()
		{
			throw new com.renvonix.utils.ObsoleteException();
		}

		/// <summary>
		/// Ends object capture for the current thread by popping its most recent session.
		/// </summary>
		private static void stopCapturingObjects(object caller)
		{
			// Locks on the class's Type object, which every agent shares, so access to the static
			// map is serialized across instances.
			lock (typeof(CollaborationSessionAgent))
			{
				com.renvonix.utils.ApplicationContext.logReplication("stopCapturingObjects (" + (caller != null ? caller.ToString() : null) + ")");
				SupportClass.ThreadClass currentThread = SupportClass.ThreadClass.Current();
				Stack sessionStack = (Stack) threadToSessionMap.get(currentThread);
				if (sessionStack != null)
				{
					// Example: a stack of [A, B] becomes [A] and stays in the map; a second call
					// empties it.
					sessionStack.pop();
					if (sessionStack.isEmpty())
					{
						// An emptied stack is removed, so a thread with no active capture has no
						// entry left in the map.
						threadToSessionMap.remove(currentThread);
					}
				}
				else
				{
					// Calling it with no stack for this thread only logs and returns; nothing is
					// thrown.
					com.renvonix.utils.ApplicationContext.logReplication("stopCapturingObjects: ERROR not capturing objects");
				}
			}
		}

		private static void suspendCapturingObjects()
		{
			throw new com.renvonix.utils.ObsoleteException();
		}
		
		/// <summary>
		/// Lowers the replication level by one; at 0 it flushes queued notifications and then runs
		/// queued threads.
		/// </summary>
		private void clearReplicating()
		{
			com.renvonix.utils.ApplicationContext.logReplication("clearReplicating: level changing " + replicationLevel + " -> " + (replicationLevel - 1));
			// Guards against unbalanced calls. If assert does not throw, a level of 0 goes to -1,
			// the == 0 test below fails, no flush happens, and isReplicating reads false.
			com.renvonix.utils.ErrorHandling.assert((replicationLevel > 0), "clearReplicating: WARNING - level corrupted, = " + replicationLevel);
			this.replicationLevel = replicationLevel - 1;
			if (this.replicationLevel == 0)
			{
				// Notifications are flushed before the queued threads run.
				this.threadNegotiator.flushClientNotifications();
				runQueuedThreads();
			}
		}
		
		private void invokeReplicationUpdate(ReplicationUpdate replicationUpdate)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}

		private void logInvocation(System.String caller, System.String methodName, System.Type[] argumentClasses, object[] arguments)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}
		
		private void recordReplicationUpdate(ReplicationUpdate replicationUpdate)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}
		
		/// <summary>
		/// Only records when a recorder is set; postSessionMessage wraps this call.
		/// </summary>
		private void recordSessionMessage(LStringWithArguments message)
		{
			if (this.recorder != null)
			{
				this.recorder.recordSessionMessage(message);
			}
		}
		
		/// <summary>
		/// Does nothing when the queue is empty. Otherwise it sets up the negotiator handoff and
		/// then throws ObsoleteException.
		/// </summary>
		private void runQueuedThreads()
		{
			if (!this.replicatedThreadQueue.isEmpty())
			{
				this.threadNegotiator.setupHandoff();
				throw new com.renvonix.utils.ObsoleteException();
			}
		}
		
		private void setReplicating()
		{
			throw new com.renvonix.utils.ObsoleteException();
		}
		
	    /// <summary>
	    /// Holds sessions by ID and the replication history. Every method locks on the manager
	    /// instance, so these operations never interleave with each other.
	    /// </summary>
	    private class SessionManager
	    {
		    internal virtual void addReplicationUpdate(ReplicationUpdate replicationUpdate)
		    {
			    lock (this)
			    {
				    replicationHistory.add(replicationUpdate);
			    }
		    }
			
		    internal virtual int addSession(IReplicatingSession session)
		    {
			    int sessionID;
			    lock (this)
			    {
				    // Post-increment: the current value is returned and the counter then advances,
				    // so IDs run 0, 1, 2, … per manager.
				    sessionID = this.nextSessionID++;
				    sessionMap.put(sessionID, session);

				    return sessionID;
			    }
		    }

		    /// <summary>
		    /// Writes the total checksum and size into whichever Out holders are non-null, then
		    /// returns the history's Clone().
		    /// </summary>
		    internal virtual Sequence getReplicationHistory(Out checksumOut, Out sizeOut)
		    {
			    lock (this)
			    {
				    // calculateChecksumAndSize takes the same lock again; C# locks are re-entrant
				    // for the thread that already holds them, so this does not deadlock.
				    long[] checksumAndSize = calculateChecksumAndSize();
				    if (checksumOut != null)
				    {
					    checksumOut.Argument = checksumAndSize[0];
				    }
				    if (sizeOut != null)
				    {
					    sizeOut.Argument = checksumAndSize[1];
				    }
				    return (Sequence) replicationHistory.Clone();
			    }
		    }
		
		    internal virtual ReplicatingSession lookupSession(int sessionID)
		    {
			    lock (this)
			    {
				    return (ReplicatingSession) sessionMap.get(sessionID);
			    }
		    }
		
		    internal virtual void removeSession(int sessionID)
		    {
			    lock (this)
			    {
				    sessionMap.remove(sessionID);
			    }
		    }
			
		    /// <summary>
		    /// Sums over all sessions: checksums 5 and 7 with sizes 100 and 20 give [12, 120]. With
		    /// no sessions the result is [0, 0].
		    /// </summary>
		    internal virtual long[] calculateChecksumAndSize()
		    {
			    lock (this)
			    {
				    long[] checksumAndSize = new long[2];
				    System.Collections.IEnumerator sessions = ((Map) sessionMap).elements();
				    while (sessions.MoveNext())
				    {
					    IReplicatingSession session = (IReplicatingSession) sessions.Current;

					    checksumAndSize[0] += session.SessionChecksum;
					    checksumAndSize[1] += session.SessionSize;
				    }
				
				    return checksumAndSize;
			    }
		    }
			
		    private readonly HashMap sessionMap = new HashMap();
		    private readonly com.objectspace.jgl.Array replicationHistory = new com.objectspace.jgl.Array();
		    /// <summary>
		    /// Starts at 0, so the first session added gets ID 0, which removeSession treats
		    /// specially.
		    /// </summary>
		    private int nextSessionID = 0;
	    }
	}
}
