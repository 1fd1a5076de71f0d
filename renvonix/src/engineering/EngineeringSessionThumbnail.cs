/*
 * Describes a session for listing: its host name, bound user, session, peer end point and display
 * name, all fixed at construction. Two thumbnails count as equal when both the user and the
 * session match.
 */
using System;

using com.renvonix.admin;
using com.renvonix.net;

namespace com.renvonix.engineering
{
	
	[Serializable]
	public class EngineeringSessionThumbnail
	{
		public readonly string hostname;
		public readonly BoundUser user;
		public readonly IEngineeringSession session;
		public readonly PeerEndPoint peerEndPoint;
		public readonly string name;
		
		public EngineeringSessionThumbnail(string hostname, BoundUser user, IEngineeringSession session, PeerEndPoint peerEndPoint, string name)
		{
			this.hostname = hostname;
			this.user = user;
			this.session = session;
			this.peerEndPoint = peerEndPoint;
			this.name = name;
		}
		
		public  override bool Equals(System.Object that)
		{
			if ((System.Object) (that as EngineeringSessionThumbnail) == null)
				return false;
			EngineeringSessionThumbnail other = (EngineeringSessionThumbnail) that;
			// Host name, end point and name are ignored by this comparison. The user must be
			// non-null, because both Equals and GetHashCode call methods on it.
			return user.Equals(other.user) && session.Equals(other.session);
		}
		public override int GetHashCode()
		{
			// Hashing by user alone stays consistent with Equals, since equal thumbnails share a
			// user.
			return user.GetHashCode();
		}
	}
}
