/*
 * Static constants set in the static constructor. The three property flags are the distinct bits
 * 1, 2 and 4, so they can be combined with OR. NULL_CHANNEL is -1. ALIAS_BATON_HOLDER is one
 * shared participant built from the null peer end point and a user named BatonHolder.
 */
namespace com.renvonix.net.collaboration
{
	public struct ICollaborationModerator_Fields
	{
		public static readonly int PROPERTY_BROADCAST;
		public static readonly int PROPERTY_EXCLUDE_ORIGIN;
		public static readonly int PROPERTY_PERSISTENT;
		public static readonly int NULL_CHANNEL;
		public static readonly CollaborationParticipant ALIAS_BATON_HOLDER;
		static ICollaborationModerator_Fields()
		{
			PROPERTY_BROADCAST = 1;
			PROPERTY_EXCLUDE_ORIGIN = 2;
			PROPERTY_PERSISTENT = 4;
			NULL_CHANNEL = - 1;
			ALIAS_BATON_HOLDER = new CollaborationParticipant(PeerEndPoint.NULL_PEER_END_POINT, new com.renvonix.utils.User(null, "BatonHolder"), 0, 0);
		}
	}
}
