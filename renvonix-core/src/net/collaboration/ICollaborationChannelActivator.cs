/*
 * Tracks the active collaboration channel for each context, switches channels through
 * activateChannel with an optional force flag, and is told when a channel is ready.
 */
namespace com.renvonix.net.collaboration
{
	public interface ICollaborationChannelActivator
	{
		CollaborationChannel getActiveChannel(CollaborationContext collaborationContext);
		
		void activateChannel(CollaborationContext callingContext, CollaborationChannel channel, bool force);
		
		void channelIsReady(CollaborationChannel channel);
	}
}
