/*
 * Names a link type with a string and an integer ID. The constructor throws ObsoleteException, and
 * the finalizer decrements a shared instance count under a lock on the type.
 */
using System;
using com.renvonix.objectWeb;
using ObsoleteException = com.renvonix.utils.ObsoleteException;

namespace com.renvonix.objectWeb
{
	/// <summary> Class for identifying types of links.</summary>
	public class WebLinkClass : ObjectWebComponent
	{
		#region instance count management
		static int instanceCount;
		public static int InstanceCount
		{
            get { throw new ObsoleteException(); }
		}
		#endregion

		public readonly System.String name;
		public readonly int linkClassID;
		
		public WebLinkClass(System.String name, int linkClassID)
		{
            throw new ObsoleteException();
		}
		
		~WebLinkClass()
		{
			lock (typeof(WebLinkClass))
			{
				instanceCount--;
			}
		}
	}
}
