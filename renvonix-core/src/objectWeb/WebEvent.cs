/*
 * An event raised on one object instance, carrying an event class ID, arbitrary data, the
 * originating object, an optional peer object with its link class, direction and qualifier, and a
 * current object. The constructor, component getters, qualifier properties, fireEvent,
 * removeCurrentObject, runSpider and the CurrentObject setter all throw ObsoleteException. Only
 * the finalizer runs, and it decrements the shared instance count under a lock on the type.
 */
using System;
using com.renvonix.objectWeb;

using com.objectspace.jgl;
using ObsoleteException = com.renvonix.utils.ObsoleteException;

namespace com.renvonix.objectWeb
{
	
	/// <summary> Class for events that operate on an object instance.
	/// 
	/// </summary>
	public sealed class WebEvent
	{
		#region instance count management
		static int instanceCount;
		public static int InstanceCount
		{
            get { throw new ObsoleteException(); }
		}
		#endregion

		public readonly int eventClassID;
		public readonly System.Object eventData;
		
		internal readonly WebObject originator;
		internal readonly WebObject peer;
		internal readonly int peerLinkClassID;
		internal readonly int peerLinkDirection;
		internal readonly int peerLinkQualifier;
		
		/// <summary>
		/// This is the only field not marked readonly, so it can change after construction, as the
		/// internal CurrentObject setter allows.
		/// </summary>
		private WebObject currentObject;
		
		internal WebEvent(int eventClassID, WebObject originator, WebObject peer, int peerLinkClassID, int peerLinkDirection, int peerLinkQualifier, System.Object eventData)
		{
            throw new ObsoleteException();
		}
		
		~WebEvent()
		{
			lock (typeof(WebEvent))
			{
				instanceCount--;
			}
		}
		
		public void  fireEvent(int eventClassID, System.Object eventData)
		{
            throw new ObsoleteException();
		}
		
		public System.Object getObjectComponent(int componentID)
		{
            throw new ObsoleteException();
		}
		
		public System.Object getOriginatorComponent(int componentID)
		{
            throw new ObsoleteException();
		}
		
		public System.Object getPeerComponent(int componentID)
		{
            throw new ObsoleteException();
		}
		
		public int OriginatorQualifier
		{
            get { throw new ObsoleteException(); }
		}
		
        public int PeerQualifier
        {
            get { throw new ObsoleteException(); }
        }
		
		public void  removeCurrentObject()
		{
            throw new ObsoleteException();
		}
		
		public void  runSpider(WebSpider spider)
		{
            throw new ObsoleteException();
		}
		
        internal WebObject CurrentObject
        {
            set { throw new ObsoleteException(); }
        }


    }
}
