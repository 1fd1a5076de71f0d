/*
 * Names an event type with an ID. IDs 0 to 3 are well-known events pre-built in a static table,
 * and user events start at ID 100.
 */
using System;
using com.renvonix.objectWeb;
using ObsoleteException = com.renvonix.utils.ObsoleteException;

namespace com.renvonix.objectWeb
{
	
	/// <summary> Class for identifying types of events.</summary>
	public class WebEventClass : ObjectWebComponent
	{

		#region instance count management
		static int instanceCount;
		public static int InstanceCount
		{
            get { throw new ObsoleteException(); }
		}
		#endregion		

		// Well-Known events
		public const int EVENT_SET_LINK = 0;
		public const int EVENT_REMOVE_LINK = 1;
		public const int EVENT_SET_QUALIFIER = 2;
		public const int EVENT_SET_LINK_QUALIFIER = 3;
		// First non-well-known event gets this ID
		public const int EVENT_USER = 100;
		
		/// <summary>
		/// Each entry sits at the index equal to its ID, so WELL_KNOWN_EVENTS[EVENT_SET_QUALIFIER]
		/// is the Set Qualifier entry, and new well-known events must keep that order.
		/// </summary>
		internal static readonly WebEventClass[] WELL_KNOWN_EVENTS = new WebEventClass[]{new WebEventClass("Set Link", EVENT_SET_LINK), new WebEventClass("Remove Link", EVENT_REMOVE_LINK), new WebEventClass("Set Qualifier", EVENT_SET_QUALIFIER), new WebEventClass("Set Link Qualifier", EVENT_SET_LINK_QUALIFIER)};
		
		public readonly System.String name;
		public readonly int eventClassID;
		
		public WebEventClass(System.String name, int eventClassID)
		{
            throw new ObsoleteException();
		}
		
		~WebEventClass()
		{
			lock (typeof(WebEventClass))
			{
				instanceCount--;
			}
		}
	}
}
