using System;
using com.renvonix.objectWeb;
using com.objectspace.jgl;
using ObsoleteException = com.renvonix.utils.ObsoleteException;

namespace com.renvonix.objectWeb
{
	/// <summary> Class for holding data and constructing logical collections of data where *all* of the users
	/// use the same key.  A class with 2 components would have the a 3-tuple <objectClassID, comp0, comp1> as its state.</summary>
	/// <remarks>  WebObject encapsulates the functionality required to perform client requests upon an object
	/// in a web.  WebObject also provides the implementation of the object web's links.  Internally, links
	/// are represented by a class that associates ObjectLinkKeys with logical references to a
	/// WebObject.  The mechanism for locating the corresponding WebObject given an ObjectLinkKey is implemented
	/// by WebObjectClass.
	/// </remarks>
	public sealed class WebObject : ObjectWebComponent
	{
		#region instance count management
		static int instanceCount;
		public static int InstanceCount
		{
            get { throw new ObsoleteException(); }
		}
		#endregion

		
		internal readonly WebObjectClass objectClass;
		/// <summary>
		/// Components are stored by position, and getComponentIndex maps a component ID to its
		/// slot.
		/// </summary>
		internal readonly System.Object[] components;
		
		/// <summary>
		/// Qualifier bits are changed through a mask and value pair; ERROR_ILLEGAL_QUALIFIER covers
		/// setting reserved bits.
		/// </summary>
		private int qualifier;
		
		/// <summary>
		/// A link holds the peer's key rather than a reference, and WebObjectClass resolves that
		/// key to the object.
		/// </summary>
		private readonly SList linkSet = new SList();
		
		internal WebObject(WebObjectClass objectClass, System.Object[] components, int qualifier)
		{
            throw new ObsoleteException();
		}
		
		~WebObject()
		{
			lock (typeof(WebObject))
			{
				instanceCount--;
			}
		}
		
		// User Methods
		
		internal bool doesLinkExist(WebObject toObject, int linkClassID)
		{
            throw new ObsoleteException();
		}
		
		
		// Event Methods
		
		internal void  fireEvent(int eventClassID, WebObject peer, int peerLinkClassID, int peerLinkDirection, int peerLinkQualifier, System.Object eventData)
		{
            throw new ObsoleteException();
		}
		
		internal void  fireEvent(int eventClassID, WebObject peer, int peerLinkClassID, int peerLinkDirection, int peerLinkQualifier)
		{
            throw new ObsoleteException();
		}
		
		internal void  fireEvent(int eventClassID, System.Object eventData)
		{
            throw new ObsoleteException();
        }
		
        internal void  fireEvent(int eventClassID)
		{
            throw new ObsoleteException();
        }
		
		internal int getQualifier()
		{
            throw new ObsoleteException();
		}
		
		internal void  removeAllLinks()
		{
            throw new ObsoleteException();
		}
		
		internal void  removeLink(WebObject toObject, int linkClassID)
		{
            throw new ObsoleteException();
		}
		
		internal void  removeLinksToClass(int linkClassID)
		{
            throw new ObsoleteException();
		}

        /// <summary>
        /// objectStack records the objects visited while an event moves down its path in the event
        /// tree.
        /// </summary>
        internal void runEvent(WebEventTree eventTree, SList objectStack, WebEvent e, WebEventPathNode currentNode)
		{
            throw new ObsoleteException();
		}
		
		internal void  runSpider(WebSpider spider)
		{
            throw new ObsoleteException();
		}
		
		internal void  setLink(WebObject toObject, int linkClassID, int linkQualifier)
		{
            throw new ObsoleteException();
		}
		
		internal void  setLinkQualifier(WebObject toObject, int linkClassID, int mask, int value)
		{
            throw new ObsoleteException();
		}
		
		internal void  setQualifier(int mask, int value)
		{
            throw new ObsoleteException();
		}

        
		
		// Private Methods ------
		
        private ObjectLink findLink(WebObject toObject, bool local)
		{
            throw new ObsoleteException();
        }
	}
}
