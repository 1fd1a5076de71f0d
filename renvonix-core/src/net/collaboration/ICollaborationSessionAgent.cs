/*
 * Remote session agent that observes changes and drives replication. It registers replicating
 * sessions under integer IDs, wraps replicated method calls between preReplicateInvocation and
 * postReplicateInvocation, and resolves replication tokens to objects. startCollaborating takes
 * pending updates with a checksum and size, the same items getReplicationHistory hands back
 * through its Out parameters. stopCollaborating ends collaboration, and hostCollaborationModerator
 * creates a moderator for a leader.
 */
using System;

using com.objectspace.jgl;

namespace com.renvonix.net.collaboration
{
    using com.renvonix.executive.locale;
    using com.renvonix.net;
    using com.renvonix.utils;

    public interface ICollaborationSessionAgent : IRemoteObserver, RemoteObservable.IRemoteAuxiliaryNotifier
	{
        object ContextData { set;}
        int NumberOfUpdatesRemaining { get;}
        int ReplicationLevel { get;}
        IRemoteFileCallback RemoteFileCallback { get;}

        int addSession(IReplicatingSession session);
        void flushReplicationUpdates();
        Sequence getReplicationHistory(Out checksumOut, Out sizeOut);
        ICollaborationModerator hostCollaborationModerator(ICollaborationContext leaderCollaborationContext, User leaderUser, String name, HashMap properties, Sequence chatHistory);
        bool isReplicating();
        ReplicatableObject lookupObjectForToken(ReplicationToken token);
        ReplicatingSession lookupSession(int sessionID);
        void noteInitialized();
        void postReplicateInvocation(ReplicatingSession session);
        void postSessionMessage(LStringWithArguments message);
        /// <summary>
        /// Receives the method name, argument types and argument values of the call being
        /// replicated.
        /// </summary>
        void preReplicateInvocation(ReplicatingSession session, String methodName, Type[] argumentClasses, Object[] arguments);
        void removeSession(int sessionID);
        void runThreadInCurrentContext(ReplicatingSession session, String threadName, bool isLowPriority, IThreadRunnable runnable);
        void startCollaborating(ICollaborationModerator moderator, CollaborationChannel channel, Sequence pendingUpdates, long checksum, long size);
        void stopCollaborating();
	}
}
