/*
 * Declares the abstract, cloneable, serializable base for collaboration members, identified by a
 * peer end point and a user and described by an int bit set of attributes. The ATTRIBUTE_
 * constants are single bits: 1, 2, 4, 8, 16, 32, 64, 128 and 256. Two masks group them into
 * leader-modifiable rights and baton-state bits. The constructor, the Active getter and every
 * method throw com.renvonix.utils.ObsoleteException.
 */
using System;

namespace com.renvonix.net.collaboration
{
	[System.Serializable]
	public abstract class CollaborationMember : System.ICloneable
	{
		public virtual bool Active
		{
			get
			{
				throw new com.renvonix.utils.ObsoleteException();
			}
			
		}
		/// <summary>
		/// Bit set built from the ATTRIBUTE_ flags below; for example ATTRIBUTE_ACTIVE |
		/// ATTRIBUTE_LEADER is 1 | 8 = 9.
		/// </summary>
		private int attributes;
		
		public const int ATTRIBUTE_ACTIVE = 1;
		/// <summary>
		/// Each flag shifts the previous one left by one bit, giving 2 here, then 4, 8, 16, 32, 64,
		/// 128 and finally 256 for ATTRIBUTE_CAN_SAVE.
		/// </summary>
		public const int ATTRIBUTE_FREE_PASS = ATTRIBUTE_ACTIVE << 1;
		public const int ATTRIBUTE_CAN_EDIT = ATTRIBUTE_FREE_PASS << 1;
		public const int ATTRIBUTE_LEADER = ATTRIBUTE_CAN_EDIT << 1;
		public const int ATTRIBUTE_BATON_CURRENT = ATTRIBUTE_LEADER << 1;
		public const int ATTRIBUTE_BATON_PREVIOUS = ATTRIBUTE_BATON_CURRENT << 1;
		public const int ATTRIBUTE_BATON_NEXT = ATTRIBUTE_BATON_PREVIOUS << 1;
		public const int ATTRIBUTE_BATON_REQUESTOR = ATTRIBUTE_BATON_NEXT << 1;
		public const int ATTRIBUTE_CAN_SAVE = ATTRIBUTE_BATON_REQUESTOR << 1;
		
		/// <summary>
		/// ATTRIBUTE_CAN_EDIT | ATTRIBUTE_CAN_SAVE = 4 | 256 = 260. Being static readonly rather
		/// than const, it cannot appear where C# requires a constant, such as a case label.
		/// </summary>
		public static readonly int LEADER_MODIFY_MASK = ATTRIBUTE_CAN_EDIT | ATTRIBUTE_CAN_SAVE;
		
		/// <summary>
		/// The four baton bits: 16 | 32 | 64 | 128 = 240. It contains no bit from
		/// LEADER_MODIFY_MASK, so the two masks never overlap.
		/// </summary>
		public static readonly int STATE_MODIFY_MASK = ATTRIBUTE_BATON_CURRENT | ATTRIBUTE_BATON_PREVIOUS | ATTRIBUTE_BATON_NEXT | ATTRIBUTE_BATON_REQUESTOR;
		
		/// <summary>
		/// Public mutable identity fields. CollaborationParticipant's copy constructor reads them
		/// from another member.
		/// </summary>
		public PeerEndPoint peerEndPoint;
		public com.renvonix.utils.User user;
		
		/// <summary>
		/// protected internal, so it is reachable from subclasses or from this assembly; the body
		/// throws ObsoleteException.
		/// </summary>
		protected internal CollaborationMember(PeerEndPoint peerEndPoint, com.renvonix.utils.User user, int attributes)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}
		
		public virtual bool canEdit()
		{
			throw new com.renvonix.utils.ObsoleteException();
		}
		
		public virtual bool canSave()
		{
			throw new com.renvonix.utils.ObsoleteException();
		}
		
		public virtual System.Object Clone()
		{
			throw new com.renvonix.utils.ObsoleteException();
		}
		
		/// <summary>
		/// Equals and GetHashCode are both overridden, and both throw ObsoleteException, so using a
		/// member as a hash key or comparing it ends in that exception.
		/// </summary>
		public override bool Equals(System.Object that)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}
		
		public virtual int getAttributes()
		{
			throw new com.renvonix.utils.ObsoleteException();
		}

		public override int GetHashCode()
		{
			throw new com.renvonix.utils.ObsoleteException();
		}
		
		public override System.String ToString()
		{
			throw new com.renvonix.utils.ObsoleteException();
		}

		/// <summary>
		/// Internal setter, unlike the public getAttributes; it throws ObsoleteException.
		/// </summary>
		internal virtual void  setAttributes(int attributes)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}
	}
}
