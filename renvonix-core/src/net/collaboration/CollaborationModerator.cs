/*
 * Declares the moderator that is meant to hold shared session state as a RemoteObservable. Its
 * fields cover the leader, name and properties, invitees, per-member data, chat history with a
 * sequence counter, a participant ID counter, and the current, previous and next baton holders
 * plus the requestor. Almost every public operation takes the calling ICollaborationContext as its
 * first argument, and private checkParticipant and getLocalMember overloads accept a context, a
 * peer end point or a member. The constructor, every property accessor and every method throw
 * com.renvonix.utils.ObsoleteException.
 */
using System;
using com.objectspace.jgl;
using com.renvonix.executive;
using com.renvonix.executive.locale;

namespace com.renvonix.net.collaboration
{
	/// <summary>
	/// Not sealed, and nearly all members are virtual, so subclasses can override them; each shown
	/// body throws ObsoleteException.
	/// </summary>
	public class CollaborationModerator : RemoteObservable, ICollaborationModerator, IRemoteObservable, IRemote, IOrbEventSubscriber
	{
		/// <summary>
		/// Private helper with no shown caller; throws ObsoleteException.
		/// </summary>
		private void  InitBlock()
		{
			throw new com.renvonix.utils.ObsoleteException();
		}
		public virtual Sequence ChatHistory
		{
			get
			{
				throw new com.renvonix.utils.ObsoleteException();
			}
			
		}
		public virtual int Identifier
		{
			get
			{
				throw new com.renvonix.utils.ObsoleteException();
			}
			
		}
		public virtual Sequence Invitees
		{
			get
			{
				throw new com.renvonix.utils.ObsoleteException();
			}
			
		}
		public virtual System.String Name
		{
			get
			{
				throw new com.renvonix.utils.ObsoleteException();
			}
			
		}
		/// <summary>
		/// Write-only property: there is no getter, and the setter throws ObsoleteException.
		/// </summary>
		public virtual SessionProperty SessionProperty
		{
			set
			{
				throw new com.renvonix.utils.ObsoleteException();
			}
			
		}
		/// <summary>
		/// FirstChannel and ContextData are protected internal, so only subclasses and this
		/// assembly can reach them; both accessors throw.
		/// </summary>
		protected internal virtual CollaborationChannel FirstChannel
		{
			get
			{
				throw new com.renvonix.utils.ObsoleteException();
			}
			
		}
		protected internal virtual object ContextData
		{
			set
			{
				throw new com.renvonix.utils.ObsoleteException();
			}
			
		}

		/// <summary>
		/// Private bool constants, AND = true and OR = false, of the same type as
		/// checkParticipant's compareMethod parameter, so a call can pass a named value instead of
		/// a bare literal.
		/// </summary>
		private const bool AND = true;
		private const bool OR = false;

		/// <summary>
		/// A new object instance that is equal to no other reference, so it can only be matched by
		/// identity.
		/// </summary>
		private static readonly object MEMBER_PROPERTIES_TIP_OFF = new object();
		
		/// <summary>
		/// Synchronizer instance created when the moderator is constructed; no code shown here
		/// calls it.
		/// </summary>
		private com.renvonix.utils.Synchronizer synchronizer = new com.renvonix.utils.Synchronizer();
		private CollaborationParticipant leader;
		private System.String name;
		private HashMap properties;
		/// <summary>
		/// Set of method names; registerAsynchronousReplicatedMethod takes a string method name of
		/// the same kind.
		/// </summary>
		private HashSet asynchronousReplicatedMethodSet = new HashSet();
		private HashMap inviteeMap = new HashMap();
		private HashMap memberDataMap = new HashMap();
		private SList chatHistory = new SList();
		private HashSet sessionPropertySet = new HashSet();
		private bool isTerminated;
		/// <summary>
		/// Counters for chat sequence numbers and participant IDs; CollaborationParticipant carries
		/// an int participantID.
		/// </summary>
		private int nextChatSequence;
		private int nextParticipantID;
		/// <summary>
		/// Four separate baton-role fields. CollaborationMember has one attribute bit for each of
		/// them: 16, 32, 64 and 128.
		/// </summary>
		private CollaborationParticipant currentBatonHolder;
		private CollaborationParticipant previousBatonHolder;
		private CollaborationParticipant nextBatonHolder;
		private CollaborationParticipant batonRequestor;
		private int hints;
		private PeerEndPoint localMemberOnlinePeerEndPoint;
		
		/// <summary>
		/// Takes the leader's context and user, a session name, a property map and an initial chat
		/// history; the body throws ObsoleteException.
		/// </summary>
		public CollaborationModerator(ICollaborationContext leaderCollaborationContext, com.renvonix.utils.User leaderUser, System.String name, HashMap properties, Sequence chatHistory)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}
		
		
		public virtual CollaborationChannel addChannel(ICollaborationContext collaborationContext, ICollaborationSessionAgent agent, System.String name, com.renvonix.utils.User user)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}
		
		public virtual void  addMonitor(ICollaborationMonitor monitor)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}
		
		public virtual void  assignBatonTo(ICollaborationContext collaborationContext, CollaborationParticipant participant)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}
		
		public virtual void  closeChannel(ICollaborationContext collaborationContext, CollaborationChannel channel)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}
		
		public virtual ICollaborationSessionAgent getLeaderSessionAgent(CollaborationChannel channel)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}
		
		public virtual MemberProperty getMemberProperty(ICollaborationContext collaborationContext, CollaborationMember member, System.String group, System.String name)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}
		
		/// <summary>
		/// Takes an array of ReplicationUpdate values from a session agent; throws
		/// ObsoleteException.
		/// </summary>
		public virtual void  issueReplicationUpdate(ICollaborationSessionAgent agent, ReplicationUpdate[] replicationUpdates)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}
		
		public virtual void  joinChannel(ICollaborationContext collaborationContext, ICollaborationSessionAgent joiningAgent, CollaborationChannel channel, com.renvonix.utils.User user)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}
		
		public virtual void  ping()
		{
			throw new com.renvonix.utils.ObsoleteException();
		}
		
		public virtual void  postBatonRequest(ICollaborationContext collaborationContext)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}
		
		public virtual void  postSessionMessage(LStringWithArguments message)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}
		
		public virtual void  relinquishBaton(ICollaborationContext collaborationContext, CollaborationParticipant participant)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}
		
		public virtual void  removeAgentForChannel(CollaborationChannel channel, ICollaborationSessionAgent agent)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}
		
		public virtual void  removeSessionProperty(SessionProperty sessionProperty)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}
		
		public virtual void  setMemberAttributes(ICollaborationContext collaborationContext, CollaborationMember member, int attributes)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}
		
		public virtual void  onOrbEvent(OrbEvent event_Renamed)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}
		
		/// <summary>
		/// Protected internal hooks for termination, session mode and participant changes; each
		/// throws ObsoleteException.
		/// </summary>
		protected internal virtual void  onCollaborationTerminate()
		{
			throw new com.renvonix.utils.ObsoleteException();
		}

		protected internal virtual void  onSessionModeChange(bool haveTarget)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}
		
		protected internal virtual void  onSessionParticipantsChange(com.renvonix.utils.User current, bool wasAdded, Sequence allParticipantUsers)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}
		
		protected internal virtual void  registerAsynchronousReplicatedMethod(System.String methodName)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}
		
		
		/// <summary>
		/// Overloaded on the caller's identity: one version takes a context, the other a peer end
		/// point. Each also takes required attribute bits, a bool comparison mode and an error
		/// resource ID; both throw ObsoleteException.
		/// </summary>
		private CollaborationParticipant checkParticipant(ICollaborationContext collaborationContext, int requiredAttributes, bool compareMethod, System.String ifNotErrorResourceID)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}
		
		private CollaborationParticipant checkParticipant(PeerEndPoint peerEndPoint, int requiredAttributes, bool compareMethod, System.String ifNotErrorResourceID)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}
		
		/// <summary>
		/// Three overloads look up a local member by member, by context or by peer end point; all
		/// throw ObsoleteException.
		/// </summary>
		private CollaborationMember getLocalMember(CollaborationMember member)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}
		
		private CollaborationMember getLocalMember(ICollaborationContext collaborationContext)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}
		
		private CollaborationMember getLocalMember(PeerEndPoint peerEndPoint)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}
		
		private void  noteChanges(System.Object argument)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}
		
		private void  noteStateChange()
		{
			throw new com.renvonix.utils.ObsoleteException();
		}

		private void  terminateModerator()
		{
			throw new com.renvonix.utils.ObsoleteException();
		}
	}
}
