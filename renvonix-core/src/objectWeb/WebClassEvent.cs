/*
 * Describes an add, remove or update applied to objects of one object class, with the affected
 * components and an object count. It tracks live instances in a shared static counter that the
 * finalizer decrements.
 */
using System;
using com.renvonix.objectWeb;
using ObsoleteException = com.renvonix.utils.ObsoleteException;

namespace com.renvonix.objectWeb
{
	
	/// <summary> Class for events that operate on an object class.
	/// 
	/// </summary>
	public class WebClassEvent
	{

		#region instance count management
		static int instanceCount;
		public static int InstanceCount
		{
            get { throw new ObsoleteException(); }
		}
		#endregion

		public const int TYPE_ADD = 0;
		public const int TYPE_REMOVE = 1;
		public const int TYPE_UPDATE = 2;
		
		public readonly int type;
		public readonly int objectCount;
		
		private readonly WebObjectClass objectClass;
		private readonly System.Object[] components;
		
		internal WebClassEvent(int type, WebObjectClass objectClass, System.Object[] components, int objectCount)
		{
            throw new ObsoleteException();

		}
		
		~WebClassEvent()
		{
			// Locking on the type object serializes the decrements from concurrent finalizer runs.
			lock (typeof(WebClassEvent))
			{
				instanceCount--;
			}
		}
		
		public virtual System.Object getObjectComponent(int componentID)
		{
            throw new ObsoleteException();
		}
	}
}
