/*
 * A key for a web object, made of a key type and a comparator object. The constructor, Equals and
 * GetHashCode throw ObsoleteException, so keys cannot be created, compared or hashed. The
 * finalizer decrements a shared instance count under a lock on the type.
 */
using System;
using com.renvonix.objectWeb;
using ObsoleteException = com.renvonix.utils.ObsoleteException;

namespace com.renvonix.objectWeb
{

	/// <summary> Class representing a key to an instance of WebObject (an object).</summary>
	public sealed class WebObjectKey
	{

		#region instance count management
		static int instanceCount;
		public static int InstanceCount
		{
            get { throw new ObsoleteException(); }
		}
		#endregion
		
		internal readonly System.Type keyClass;
		private readonly System.Object comparator;
		
		public WebObjectKey(System.Type keyClass, System.Object comparator)
		{
            throw new ObsoleteException();
		}
		
        public override bool Equals(object that)
        {
            throw new ObsoleteException();
        }

        ~WebObjectKey()
        {
            lock (typeof(WebObjectKey))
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
