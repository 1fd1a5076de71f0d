using System;
using com.renvonix.objectWeb;
using com.objectspace.jgl;
using ObsoleteException = com.renvonix.utils.ObsoleteException;

namespace com.renvonix.objectWeb
{
	
	/// <summary> Class for implementing distributed graph traversal algorithms.  Traversals are implemented in terms
	/// of the common search/query operations on graphs.  This is not a peer-to-peer spider protocol and
	/// does not depend on the isomorphism of the logical web's hyperlinked data structure and the network
	/// topology.
	/// </summary>
	public abstract class WebSpider : ObjectWebComponent
	{
        /// <summary>
        /// The depth of the current exploration.
        /// </summary>
        protected internal virtual int ExploreDepth
		{
            get { throw new ObsoleteException(); }
		}
		
		private WebObject CurrentObject
		{
            get { throw new ObsoleteException(); }
		}
		private WebObject PeerObject
		{
            get { throw new ObsoleteException(); }
		}
		
		/// <summary>
		/// The two stacks grow and shrink in step with the push and pop calls as the traversal goes
		/// deeper and returns.
		/// </summary>
		private readonly com.objectspace.jgl.Stack currentObjectStack = new com.objectspace.jgl.Stack();
		private readonly com.objectspace.jgl.Stack peerObjectStack = new com.objectspace.jgl.Stack();
		
		/// <summary>
		/// These are the return codes of onPeer: pass over the peer, go on into it, or end the
		/// traversal.
		/// </summary>
		protected internal const int CONTINUE = 0;
		protected internal const int EXPLORE = 1;
		protected internal const int STOP = 2;
		
		protected WebSpider()
		{
		}
		
		protected internal System.Object getObjectComponent(int componentID)
		{
            throw new ObsoleteException();
		}
		
		protected internal System.Object getPeerComponent(int componentID)
		{
            throw new ObsoleteException();
		}
		
		protected internal virtual void  onArrival(int currentObjectClassID, int currentObjectQualifier)
		{
            throw new ObsoleteException();
		}
		
		protected internal virtual void  onDeparture(int currentObjectClassID, int currentObjectQualifier)
		{
            throw new ObsoleteException();
		}		
		
        protected internal virtual int onPeer(int currentObjectClassID, int currentObjectQualifier, int peerObjectClassID, int peerObjectQualifier, int linkClassID, int linkDirection, int linkQualifier)
		{
            throw new ObsoleteException();
		}
		
		internal void  popCurrentObject()
		{
            throw new ObsoleteException();
		}
		
		internal void  popPeerObject()
		{
            throw new ObsoleteException();
		}
		
		internal void  pushCurrentObject(WebObject currentObject)
		{
            throw new ObsoleteException();
		}
		
		internal void  pushPeerObject(WebObject peerObject)
		{
            throw new ObsoleteException();
		}
	}
}
