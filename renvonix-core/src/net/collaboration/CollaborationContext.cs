/*
 * Declares the client-side collaboration context: a sealed observable that implements
 * ICollaborationContext, IRemoteObserver and IOrbEventSubscriber. Its members cover baton roles,
 * channels, invitees, chat history, local properties and per-member attributes. Its fields hold a
 * thread broker, the local user and member, a channel activator, a moderator reference, an update
 * router, a property cache and channel sets and maps keyed by channel state. The constructor,
 * every property getter and every method body throw com.renvonix.utils.ObsoleteException, so a
 * call to any of them ends in that exception instead of a result.
 */
using System;
using com.objectspace.jgl;
using com.renvonix.executive;
using com.renvonix.executive.locale;

namespace com.renvonix.net.collaboration
{
	/// <summary>
	/// Sealed, so these interface implementations cannot be overridden. CollaborationModerator's
	/// operations take an ICollaborationContext as their first argument, which is the interface
	/// this class implements.
	/// </summary>
	public sealed class CollaborationContext : com.renvonix.utils.ExtendedObservable, ICollaborationContext, IRemoteObserver, IRemote, IOrbEventSubscriber
	{
		/// <summary>
		/// Private helper with no shown caller; calling it throws ObsoleteException.
		/// </summary>
		private void  InitBlock()
		{
			throw new com.renvonix.utils.ObsoleteException();
		}
		/// <summary>
		/// Each of the read-only properties from here down, covering baton requestor, channel
		/// count, chat history, invitees, moderator, next and previous baton holder, self member,
		/// baton passing and termination, has a getter that throws ObsoleteException and no setter.
		/// </summary>
		public CollaborationParticipant BatonRequestor
		{
			get
			{
				throw new com.renvonix.utils.ObsoleteException();
			}
			
		}
		public int ChannelCount
		{
			get
			{
				throw new com.renvonix.utils.ObsoleteException();
			}
			
		}
		public Sequence ChatEventHistory
		{
			get
			{
				throw new com.renvonix.utils.ObsoleteException();
			}
			
		}
		public Sequence Invitees
		{
			get
			{
				throw new com.renvonix.utils.ObsoleteException();
			}
			
		}
		public ICollaborationModerator Moderator
		{
			get
			{
				throw new com.renvonix.utils.ObsoleteException();
			}
			
		}
		public CollaborationParticipant NextBatonHolder
		{
			get
			{
				throw new com.renvonix.utils.ObsoleteException();
			}
			
		}
		public CollaborationParticipant PreviousBatonHolder
		{
			get
			{
				throw new com.renvonix.utils.ObsoleteException();
			}
			
		}
		/// <summary>
		/// Public mutable field with no accessor logic, so reading or writing it on an instance
		/// completes without the exception that every other member throws.
		/// </summary>
		public PeerEndPoint localPeerEndPoint;
		public CollaborationMember SelfMember
		{
			get
			{
				throw new com.renvonix.utils.ObsoleteException();
			}
			
		}
		public bool PassingBaton
		{
			get
			{
				throw new com.renvonix.utils.ObsoleteException();
			}
			
		}
		public bool Terminated
		{
			get
			{
				throw new com.renvonix.utils.ObsoleteException();
			}
			
		}
		/// <summary>
		/// Fields for the update broker, local user, channel activator and moderator, typed by
		/// interface or by class. No code shown assigns them, since the constructor throws first.
		/// </summary>
		private com.renvonix.utils.IThreadBroker updateThreadBroker;
		private com.renvonix.utils.User thisUser;
		private ICollaborationChannelActivator channelActivator;
		private ICollaborationModerator moderator;
		
		private CollaborationMember thisMember;
		
		/// <summary>
		/// The collection fields below are created by inline initializers, which run before the
		/// constructor body. They are therefore allocated even though the constructor then throws.
		/// </summary>
		private com.renvonix.utils.Router updateRouter = new com.renvonix.utils.Router();
		
		private SList propertyCache = new SList();
		
		/// <summary>
		/// Backing flag whose name sets it apart from the Terminated property; the property getter
		/// throws rather than reading it.
		/// </summary>
		private bool isTerminated_Renamed_Field;
		private HashMap localProperties = new HashMap();
		/// <summary>
		/// Separate sets for channels that are out of sync and channels that are closed, plus
		/// pending and confirmed maps of channel agents.
		/// </summary>
		private HashSet channelsOutOfSyncSet = new HashSet();
		private HashSet channelsClosedSet = new HashSet();
		private HashMap pendingChannelAgentMap = new HashMap();
		private HashMap confirmedChannelAgentMap = new HashMap();
		
		/// <summary>
		/// Flag paired with inviteesCache below: a cached invitee sequence together with a marker
		/// saying whether that cache is current.
		/// </summary>
		private bool isInviteesCacheCurrent;
		private Sequence inviteesCache;
		
		/// <summary>
		/// Throws ObsoleteException after the field initializers above have run, so new
		/// CollaborationContext(...) never returns an instance.
		/// </summary>
		public CollaborationContext(com.renvonix.utils.IThreadBroker updateThreadBroker, com.renvonix.utils.User thisUser, ICollaborationChannelActivator channelActivator)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}
		
		/// <summary>
		/// IRemoteObserver callback for remote observables; its body throws ObsoleteException.
		/// </summary>
		public void  update(IRemoteObservable observable, System.Object argument)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}
		
		/// <summary>
		/// IOrbEventSubscriber callback; throws ObsoleteException.
		/// </summary>
		public void  onOrbEvent(OrbEvent event_Renamed)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}
		
		public CollaborationChannel addChannel(ICollaborationSessionAgent agent, System.String name)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}
		
		/// <summary>
		/// Overrides the ExtendedObservable registration and returns bool; throws
		/// ObsoleteException.
		/// </summary>
		public override bool addObserver(com.renvonix.utils.IExtendedObserver observer)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}

		public bool canEdit()
		{
			throw new com.renvonix.utils.ObsoleteException();
		}
		
		public bool canSave()
		{
			throw new com.renvonix.utils.ObsoleteException();
		}

		public void  channelIsReady(CollaborationChannel channel)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}
		
		public void  checkSession()
		{
			throw new com.renvonix.utils.ObsoleteException();
		}

		public void  closeChannel(CollaborationChannel channel)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}
		
		public CollaborationChannel getActiveChannel()
		{
			throw new com.renvonix.utils.ObsoleteException();
		}
		
		public CollaborationParticipant getBatonHolder()
		{
			throw new com.renvonix.utils.ObsoleteException();
		}
		
		/// <summary>
		/// Channel lookup comes in two forms, by identifier here and by position with
		/// getChannelByIndex below; both throw ObsoleteException.
		/// </summary>
		public CollaborationChannel getChannelByIdentifier(int identifier)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}
		
		public CollaborationChannel getChannelByIndex(int index)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}
		
		public CollaborationParticipant getLeader()
		{
			throw new com.renvonix.utils.ObsoleteException();
		}

		public object getLocalProperty(System.String name)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}
		
		public MemberProperty getMemberProperty(CollaborationMember member, System.String group, System.String name)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}
		
		public bool isBatonHolder()
		{
			throw new com.renvonix.utils.ObsoleteException();
		}
		
		public bool isLeader()
		{
			throw new com.renvonix.utils.ObsoleteException();
		}
		
		public bool isParticipant(CollaborationParticipant participant)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}
		
		public bool isSelf(CollaborationMember member)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}
		
		public void  joinChannel(ICollaborationSessionAgent agent, CollaborationChannel channel)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}
		
		public ICollaborationModerator leadCollaboration(ICollaborationSessionAgent agent, System.String name, HashMap properties, Sequence chatHistory)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}
		
		public void  postSessionMessage(LStringWithArguments message)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}

		public void  requestBaton()
		{
			throw new com.renvonix.utils.ObsoleteException();
		}

		/// <summary>
		/// Takes a force flag alongside the channel; the body throws ObsoleteException.
		/// </summary>
		public void  setActiveChannel(CollaborationChannel channel, bool force)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}

		public void  setLocalProperty(System.String name, object value_Renamed)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}

		public void  setMemberAttributes(CollaborationMember member, int attributes)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}
		
		/// <summary>
		/// Public terminate() with no arguments; the private overload below takes an int reason
		/// instead. Both throw ObsoleteException.
		/// </summary>
		public void  terminate()
		{
			throw new com.renvonix.utils.ObsoleteException();
		}
		
		
		private void  terminate(int reason)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}
	}
}
