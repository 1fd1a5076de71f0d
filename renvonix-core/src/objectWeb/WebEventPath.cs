using System;
using com.renvonix.objectWeb;
using com.renvonix.utils;
using com.objectspace.jgl;
using ObsoleteException = com.renvonix.utils.ObsoleteException;

namespace com.renvonix.objectWeb
{
	
	/// <summary> Class for specifying the directions from an originating event's originator to some other
	/// destination object for event processing.  The last node in the sequence must be the
	/// destination object.
	/// 
	/// </summary>
	public class WebEventPath : ObjectWebComponent
	{
		#region instance count management
		static int instanceCount;
		public static int InstanceCount
		{
            get { throw new ObsoleteException(); }
		}
		#endregion

		
		/// <summary>
		/// Segments run in order from the originator, and the last one must name the destination
		/// object.
		/// </summary>
		private readonly com.objectspace.jgl.Array segments = new com.objectspace.jgl.Array();
		internal readonly int destinationObjectClassID;
		
		/// <summary>
		/// Set once the path has been closed; see ERROR_HOOK_NOT_TERMINATED and
		/// ERROR_HOOK_ALREADY_TERMINATED.
		/// </summary>
		private bool isTerminated;
		
		public WebEventPath(WebObjectClass objectClass)
		{
            throw new ObsoleteException();
		}
		
		/// <summary>
		/// Returns the path so that calls can be chained and then closed with end.
		/// </summary>
		public virtual WebEventPath addSegment(int objectClassID, int linkClassID, int linkDirection)
		{
            throw new ObsoleteException();
		}
		
		public virtual WebEventPath end()
		{
            throw new ObsoleteException();
		}
		
		public override bool Equals(System.Object that)
		{
            throw new ObsoleteException();
		}
		
		~WebEventPath()
		{
			lock (typeof(WebEventPath))
			{
				instanceCount--;
			}
		}

        internal virtual WebEventPathNode[] Segments
        {
            get { throw new ObsoleteException(); }
        }
		
		/// <summary>
		/// Uses the base hash while Equals is overridden, so equal paths need not hash alike.
		/// </summary>
		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	}
}
