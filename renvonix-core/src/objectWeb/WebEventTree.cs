/*
 * An event dispatch structure holding two hash maps, which are created by field initializers
 * before the constructor body runs. Its methods take path nodes, class IDs, link directions,
 * objects and events, but the constructor and every method throw ObsoleteException. Only the
 * finalizer runs, and it decrements the shared instance count under a lock on the type.
 */
using com.renvonix.objectWeb;
using com.objectspace.jgl;
using ObsoleteException = com.renvonix.utils.ObsoleteException;

namespace com.renvonix.objectWeb
{
	/// <summary> Class that implements the internal event handling mechanism.</summary>
	public class WebEventTree : ObjectWebComponent
	{

		#region instance count management
		static int instanceCount;
		public static int InstanceCount
		{
            get { throw new ObsoleteException(); }
		}
		#endregion

		private readonly com.objectspace.jgl.HashMap eventToOriginMap = new com.objectspace.jgl.HashMap();
		private readonly com.objectspace.jgl.HashMap nodeMap = new com.objectspace.jgl.HashMap();
		
		internal WebEventTree()
		{
            throw new ObsoleteException();
		}
		
		~WebEventTree()
		{
			lock (typeof(WebEventTree))
			{
				instanceCount--;
			}
		}
		
        /// <summary>
        /// Takes a node plus an object class, a link class and a direction, the same three values
        /// that make up a WebEventPathNode.
        /// </summary>
        internal virtual WebEventPathNode descend(WebEventPathNode node, int objectClassID, int linkClassID, int linkDirection)
		{
            throw new ObsoleteException();
        }

        internal virtual WebEventPathNode getRootNode(int eventClassID, int originClassID, int peerClassID, int peerLinkClassID, int peerLinkDirection)
        {
            throw new ObsoleteException();
        }
		
        internal virtual void invoke(WebEventPathNode node, WebObject obj, WebEvent e)
        {
            throw new ObsoleteException();
        }

        internal virtual void registerEventHook(WebEventHook eventHook)
        {
            throw new ObsoleteException();
        }
		
		private int getNodeKey(WebEventPathNode node)
		{
            throw new ObsoleteException();
		}
	}
}
