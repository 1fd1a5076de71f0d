/*
 * Declares a state snapshot event with an identifier, a terminated flag, arrays of channels,
 * participants and session properties, and an int hints bit set. The HINT_ constants are single
 * bits 1, 2, 4, 8, 16, 32 and 64. The private constructor throws
 * com.renvonix.utils.ObsoleteException.
 */
namespace com.renvonix.net.collaboration
{
	public class CollaborationStateEvent:CollaborationEvent
	{
		public const int HINT_INVITEE_CHANGE = 1;
		/// <summary>
		/// Each hint shifts the previous one left by one bit, so hints can be combined:
		/// HINT_ADDED_PARTICIPANT | HINT_BATON_CHANGE = 8 | 32 = 40.
		/// </summary>
		public const int HINT_ADDED_APPLICANT = HINT_INVITEE_CHANGE << 1;
		public const int HINT_REMOVED_APPLICANT = HINT_ADDED_APPLICANT << 1;
		public const int HINT_ADDED_PARTICIPANT = HINT_REMOVED_APPLICANT << 1;
		public const int HINT_REMOVED_PARTICIPANT = HINT_ADDED_PARTICIPANT << 1;
		public const int HINT_BATON_CHANGE = HINT_REMOVED_PARTICIPANT << 1;
		public const int HINT_SESSION_PROPERTY_CHANGE = HINT_BATON_CHANGE << 1;
		
		public int identifier;
		public bool isTerminated;
		public CollaborationChannel[] channels;
		public CollaborationParticipant[] participants;
		public SessionProperty[] sessionProperties;
		public int hints;

		/// <summary>
		/// Private, so only code inside this class can create an instance, and this body throws
		/// ObsoleteException.
		/// </summary>
		private CollaborationStateEvent(int identifier, bool isTerminated, CollaborationChannel[] channels, CollaborationParticipant[] participants, SessionProperty[] sessionProperties, int hints)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}
	}
}
