/*
 * One segment of an event path, given by an object class ID, a link class ID and a link direction.
 * Its finalizer decrements a shared instance counter under a lock on the type.
 */
using System;
using com.renvonix.objectWeb;
using ObsoleteException = com.renvonix.utils.ObsoleteException;

namespace com.renvonix.objectWeb
{
	
	/// <summary> Class representing a single segment of an event path.</summary>
	public class WebEventPathNode : ObjectWebComponent
	{

		#region instance count management
		static int instanceCount;
		public static int InstanceCount
		{
            get { throw new ObsoleteException(); }
		}
		#endregion

		internal readonly int objectClassID;
		internal readonly int linkClassID;
		internal readonly int linkDirection;
		
		internal WebEventPathNode(int objectClassID, int linkClassID, int linkDirection)
		{
            throw new ObsoleteException();
		}
		
		/// <summary>
		/// Equals and GetHashCode both throw ObsoleteException, so nodes cannot be compared or
		/// hashed.
		/// </summary>
		public override bool Equals(System.Object that)
		{
            throw new ObsoleteException();
		}
		
		~WebEventPathNode()
		{
			lock (typeof(WebEventPathNode))
			{
				instanceCount--;
			}
		}
		
		public override int GetHashCode()
		{
            throw new ObsoleteException();
        }
    }
}
