/*
 * Declares a serializable moderator event with a type (TYPE_JOIN = 0 or TYPE_LEAVE = 1), a user, a
 * long duration and a free-form argument; its internal constructor throws
 * com.renvonix.utils.ObsoleteException.
 */
using System;

namespace com.renvonix.net.collaboration
{
	[System.Serializable]
	public class CollaborationModeratorEvent
	{
		public const int TYPE_JOIN = 0;
		public const int TYPE_LEAVE = 1;
		
		/// <summary>
		/// Public mutable fields; type is meant to hold one of the TYPE_ constants above.
		/// </summary>
		public int type;
		public com.renvonix.utils.User user;
		public long duration;
		public System.Object argument;
		
		/// <summary>
		/// Internal, so only this assembly can call it.
		/// </summary>
		internal CollaborationModeratorEvent(int type, com.renvonix.utils.User user, long duration, System.Object argument)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}
	}
}
