/*
 * Declares a holder event with public fields for a context, a channel and a ContextEvent; its
 * internal constructor throws com.renvonix.utils.ObsoleteException.
 */
namespace com.renvonix.net.collaboration
{
	public class CollaborationHolderEvent
	{
		public ContextEvent contextEvent;
		public CollaborationChannel channel;
		public CollaborationContext collaborationContext;
		
		/// <summary>
		/// Internal, so only code in this assembly can call it.
		/// </summary>
		internal CollaborationHolderEvent(CollaborationContext collaborationContext, CollaborationChannel channel, ContextEvent contextEvent)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}
	}
}
