/*
 * Remote observable moderator for one collaboration session, with an integer identifier, a name,
 * invitees and chat history. Callers pass their collaboration context on most calls: to add, join
 * or close channels, request, assign or relinquish the baton, read member properties and set
 * member attributes. Agents send replication updates through issueReplicationUpdate, monitors
 * attach through addMonitor, and session messages and properties are posted or removed here.
 */
using System;

namespace com.renvonix.net.collaboration
{
    using com.renvonix.executive.locale;
    using com.renvonix.utils;
    using com.objectspace.jgl;

    public interface ICollaborationModerator : IRemoteObservable
    {
        Sequence ChatHistory { get;}
        int Identifier { get;}
        Sequence Invitees { get;}
        String Name { get;}
        SessionProperty SessionProperty { set;}
        CollaborationChannel addChannel(ICollaborationContext collaborationContext, ICollaborationSessionAgent agent, String name, User user);
        void addMonitor(ICollaborationMonitor monitor);
        void assignBatonTo(ICollaborationContext collaborationContext, CollaborationParticipant participant);
        void closeChannel(ICollaborationContext collaborationContext, CollaborationChannel channel);
        MemberProperty getMemberProperty(ICollaborationContext collaborationContext, CollaborationMember member, String group, String name);
        void issueReplicationUpdate(ICollaborationSessionAgent agent, ReplicationUpdate[] replicationUpdates);
        void joinChannel(ICollaborationContext collaborationContext, ICollaborationSessionAgent agent, CollaborationChannel channel, User user);
        void ping();
        /// <summary>
        /// Takes no participant, so the caller is identified only by its collaboration context.
        /// </summary>
        void postBatonRequest(ICollaborationContext collaborationContext);
        void postSessionMessage(LStringWithArguments message);
        void relinquishBaton(ICollaborationContext collaborationContext, CollaborationParticipant participant);
        void removeAgentForChannel(CollaborationChannel channel, ICollaborationSessionAgent agent);
        void removeSessionProperty(SessionProperty sessionProperty);
        void setMemberAttributes(ICollaborationContext collaborationContext, CollaborationMember member, int attributes);
    }
}
