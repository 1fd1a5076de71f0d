/*
 * Declares a holder that observes one CollaborationContext and is itself observable, so observers
 * can subscribe to the holder instead of to the context. It stores the context, the channel that
 * goes with it, and the last ContextEvent it saw. The constructor, the CollaborationChannel getter
 * and every method throw com.renvonix.utils.ObsoleteException.
 */
using System;
using com.renvonix.executive;
using com.renvonix.executive.locale;

namespace com.renvonix.net.collaboration
{
	/// <summary>
	/// Both an ExtendedObservable and an IExtendedObserver, so update and wantUpdate are its
	/// observer side and addObserver is its observable side.
	/// </summary>
	public sealed class CollaborationContextHolder : com.renvonix.utils.ExtendedObservable, com.renvonix.utils.IExtendedObserver
	{
		private CollaborationContext collaborationContext;
		private CollaborationChannel channel;
		/// <summary>
		/// Last ContextEvent kept by the holder; CollaborationHolderEvent carries the same three
		/// values: context, channel and event.
		/// </summary>
		private ContextEvent lastContextEvent;
		
		public CollaborationContextHolder()
		{
			throw new com.renvonix.utils.ObsoleteException();
		}
		
		public CollaborationChannel CollaborationChannel
		{
			get
			{
				throw new com.renvonix.utils.ObsoleteException();
			}
			
		}
		public void  update(com.renvonix.utils.ExtendedObservable observable, System.Object argument)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}
		
		/// <summary>
		/// Observer filter paired with update; it throws ObsoleteException, like update.
		/// </summary>
		public bool wantUpdate(com.renvonix.utils.ExtendedObservable observable, System.Object argument)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}
		
		public override bool addObserver(com.renvonix.utils.IExtendedObserver observer)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}

		public CollaborationContext getCollaborationContext()
		{
			throw new com.renvonix.utils.ObsoleteException();
		}
		/// <summary>
		/// Sets the context and the channel together in one call; the body throws
		/// ObsoleteException.
		/// </summary>
		public void  setCollaborationContext(CollaborationContext collaborationContext, CollaborationChannel channel)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}
	}
}
