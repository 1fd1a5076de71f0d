/*
 * Records which user works from which peer endpoint and whether that user is an administrator; the
 * values are fixed at construction. Equality and hashing use only the endpoint, so contexts for
 * different users at the same endpoint are equal.
 */
using System;
using com.renvonix.net;

namespace com.renvonix.admin
{
	[Serializable]
	public class UserContext : IUserContext
	{
		private const long serialVersionUID = -1180612274247392832L;

		public virtual BoundUser User
		{
			get
			{
				return user;
			}
		}

		public virtual PeerEndPoint PeerEndPoint
		{
			get
			{
				return peerEndPoint;
			}
		}

		public virtual PeerEndPoint ClientPeerEndPoint
		{
			get
			{
				// Returns the virtual PeerEndPoint property, so a subclass override of that
				// property changes this result too.
				return PeerEndPoint;
			}
		}

		public virtual bool Administrator
		{
			get
			{
				return isAdministrator;
			}
		}

		private BoundUser user;
		private PeerEndPoint peerEndPoint;
		private bool isAdministrator;

		/// <summary>
		/// Creates a non-administrator context.
		/// </summary>
		public UserContext(BoundUser user, PeerEndPoint clientPeerEndPoint) : this(user, clientPeerEndPoint, false)
		{
		}

		public UserContext(BoundUser user, PeerEndPoint clientPeerEndPoint, bool isAdministrator)
		{
			this.user = user;
			this.peerEndPoint = clientPeerEndPoint;
			this.isAdministrator = isAdministrator;
		}

		public override bool Equals(System.Object that)
		{
			// Accepts any IUserContext, not only this class, and compares that object's
			// PeerEndPoint with this one; that endpoint must be non-null.
			if (!(that is IUserContext))
			{
				return false;
			}
			return ((IUserContext) that).PeerEndPoint.Equals(peerEndPoint);
		}

		public override int GetHashCode()
		{
			// Hashes only the endpoint, matching Equals; a null endpoint makes this throw
			// NullReferenceException.
			return peerEndPoint.GetHashCode();
		}

		public override System.String ToString()
		{
			// Requires a non-null user.
			return user.ToString();
		}
	}
}
