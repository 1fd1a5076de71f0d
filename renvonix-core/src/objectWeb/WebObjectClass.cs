using System;
using com.renvonix.objectWeb;
using com.objectspace.jgl;
using ObsoleteException = com.renvonix.utils.ObsoleteException;

namespace com.renvonix.objectWeb
{
	
	/// <summary> Class that provides methods for common operations on a collection of objects that contains one component per object
	/// that is used as the key.  For example, in a class where the first component is a name of type string, one could
	/// use the get, set, remove, and add methods to operate on the collection of all objects with a given name.  Note
	/// the objects all have the same type (tuple sizes, and components types).</summary>
	/// <remarks> No object with multiple users is allowed to hold a physical reference (pointer) to another object with
	/// multiple users: this is enforced by introducing the concept of links between objects (this is really a virtualization
	/// of pointers).  WebObjectClass implements the mechanism for mapping instances of WebObject to and from keys.  This is
	/// necessary for implementing links: a link must have the key (not a reference) of the peer of a relationship, but we
	/// need the reference to operate on it.  Furthermore, WebObjectClass is also a type of WebObject and therefore also
	/// implements links.
	/// </remarks>
	public class WebObjectClass : ObjectWebComponent
	{
		#region instance count management
		static int instanceCount;
		public static int InstanceCount
		{
            get { throw new ObsoleteException(); }
		}
		#endregion

		
		internal readonly System.String name;
		internal readonly int objectClassID;
		
		private readonly WebObjectComponentClass[] componentClasses;
		
		/// <summary>
		/// One key map per key component, each mapping that component's key to its object.
		/// </summary>
		private readonly com.objectspace.jgl.HashMap[] keyMaps;
		
		private readonly WebClassEventHandler classEventHandler;
		
		/// <summary>
		/// Set once and only from a constructor; see ERROR_EVENT_HOOKS_ALREADY_SET and
		/// ERROR_EVENT_HOOKS_NOT_CONSTRUCTOR.
		/// </summary>
		private WebEventHook[] eventHooks;
		
		private ObjectWeb objectWeb;
		
		public WebObjectClass(System.String name, int objectClassID, WebObjectComponentClass[] componentClasses, WebClassEventHandler classEventHandler)
		{
            throw new ObsoleteException();
		}
		
		~WebObjectClass()
		{
			lock (typeof(WebObjectClass))
			{
				instanceCount--;
			}
		}
		
		/// <summary>
		/// The number of components must equal the number of component classes
		/// (ERROR_WRONG_NUMBER_OF_COMPONENTS), and the keys must be new (ERROR_OBJECT_EXISTS).
		/// </summary>
		internal virtual void  addObject(System.Object[] components, int qualifier)
		{
            throw new ObsoleteException();
		}
		
		internal virtual bool doesObjectExist(int keyComponentID, System.Object key)
		{
            throw new ObsoleteException();
		}
		
        internal virtual void  fireEventToAll(int eventClassID, System.Object eventData)
		{
            throw new ObsoleteException();
		}
		
		internal virtual int getComponentIndex(int componentID)
		{
            throw new ObsoleteException();
		}
		
		internal virtual WebObject getObject(int keyComponentID, System.Object key)
		{
            throw new ObsoleteException();
		}
		
		internal virtual System.Object getObjectComponent(int keyComponentID, System.Object key, int componentID)
		{
            throw new ObsoleteException();
		}
		
		internal virtual System.Object[] getObectComponents(int componentID)
		{
            throw new ObsoleteException();
		}
		
		internal virtual void  removeObject(int keyComponentID, System.Object key)
		{
            throw new ObsoleteException();
		}
		
		internal virtual void  removeObject(WebObject obj)
		{
            throw new ObsoleteException();
		}

        internal virtual void  runEvent(WebEvent e)
		{
            throw new ObsoleteException();
		}
		
		/// <summary>
		/// Writes are refused for a component that cannot be replaced and for a null where null is
		/// not allowed; see ATTRIBUTE_CAN_REPLACE and ATTRIBUTE_CAN_BE_NULL.
		/// </summary>
		internal virtual void  setObjectComponent(int keyComponentID, System.Object key, int componentID, System.Object component)
		{
            throw new ObsoleteException();
		}
		
		protected internal virtual WebEventHook[] EventHooks
		{
            set { throw new ObsoleteException(); }
		}
		
        internal virtual bool EventsEnabled
		{
            get { throw new ObsoleteException(); }
		}
		
		internal virtual int ObjectCount
		{
            get { throw new ObsoleteException(); }
		}
		
		internal virtual ObjectWeb ObjectWeb
		{
            set { throw new ObsoleteException(); }
		}
		
		/// <summary>
		/// These hooks lead to the class event handler with TYPE_ADD, TYPE_REMOVE or TYPE_UPDATE.
		/// </summary>
		private void  onAddObject(WebObject obj)
		{
            throw new ObsoleteException();
		}
		
		private void  onRemoveObject(WebObject obj)
		{
            throw new ObsoleteException();
		}
		
		private void  onUpdateObject(WebObject obj)
		{
            throw new ObsoleteException();
		}
	}
}
