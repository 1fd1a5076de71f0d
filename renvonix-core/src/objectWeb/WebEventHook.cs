/*
 * Binds an event handler to an event class, an originating object class and an event path,
 * optionally narrowed by peer class, link class and link direction.
 */
using com.renvonix.objectWeb;
using ObsoleteException = com.renvonix.utils.ObsoleteException;

namespace com.renvonix.objectWeb
{
	/// <summary> Class for hooking event handlers to events.  Event hooks are attached to object classes.</summary>
    public sealed class WebEventHook : ObjectWebComponent
	{
		
		internal readonly WebEventHandler handler;
		internal readonly int eventClassID;
		internal readonly int originClassID;
		internal readonly int peerClassID;
		internal readonly int peerLinkClassID;
		internal readonly int peerLinkDirection;
		internal readonly WebEventPath path;
		
		public WebEventHook(WebEventHandler handler, int eventClassID, int originClassID, int peerClassID, int peerLinkClassID, int peerLinkDirection, WebEventPath path)
		{
            throw new ObsoleteException();
		}
		
		/// <summary>
		/// Passes -1 for the peer class, peer link class and peer link direction, after which the
		/// chained constructor throws ObsoleteException.
		/// </summary>
		public WebEventHook(WebEventHandler handler, int eventClassID, int originClassID, WebEventPath path):this(handler, eventClassID, originClassID, - 1, - 1, - 1, path)
		{
		}
	}
}
