/*
 * Declares a collaboration member with an int participant ID, boolean getters for leader and baton
 * roles, and two internal constructors. Both constructors chain to CollaborationMember's
 * constructor, which throws ObsoleteException, and every getter throws as well.
 */
using System;

namespace com.renvonix.net.collaboration
{
	/// <summary>
	/// The getters below correspond to CollaborationMember's LEADER and BATON_ bits, but each one
	/// throws ObsoleteException rather than testing them.
	/// </summary>
	public class CollaborationParticipant : CollaborationMember
	{
		public virtual bool BatonHolder
		{
			get
			{
				throw new com.renvonix.utils.ObsoleteException();
			}
			
		}
		public virtual bool BatonRequestor
		{
			get
			{
				throw new com.renvonix.utils.ObsoleteException();
			}
			
		}
		public virtual bool Leader
		{
			get
			{
				throw new com.renvonix.utils.ObsoleteException();
			}
			
		}
		public virtual bool PreviousBatonHolder
		{
			get
			{
				throw new com.renvonix.utils.ObsoleteException();
			}
		}
		public virtual bool NextBatonHolder
		{
			get
			{
				throw new com.renvonix.utils.ObsoleteException();
			}
		}

		/// <summary>
		/// Public mutable ID field.
		/// </summary>
		public int participantID;
		
		/// <summary>
		/// The base constructor runs first and throws ObsoleteException, so this body is not
		/// reached.
		/// </summary>
		internal CollaborationParticipant(PeerEndPoint peerEndPoint, com.renvonix.utils.User user, int attributes, int participantID):base(peerEndPoint, user, attributes)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}
		
		
		/// <summary>
		/// member.peerEndPoint and member.user are read before the base call, so a null member
		/// raises NullReferenceException before the base constructor's ObsoleteException.
		/// </summary>
		internal CollaborationParticipant(CollaborationMember member, int attributes, int participantID):base(member.peerEndPoint, member.user, attributes)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}

		/// <summary>
		/// Overrides the base Clone, which throws, and returns null without building a copy.
		/// </summary>
		override public System.Object Clone()
		{
			return null;
		}
	}
}
