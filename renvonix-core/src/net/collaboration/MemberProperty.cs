/*
 * Declares a serializable property with public owner, group, name and value fields. Its
 * constructor, Equals and GetHashCode each throw ObsoleteException, so an instance can't be built,
 * compared or hashed.
 */
using System;

using com.renvonix.utils;

namespace com.renvonix.net.collaboration
{
	[Serializable]
	public class MemberProperty
	{
		public CollaborationMember owner;
		public System.String name;
		public System.String group;
		public System.Object value_Renamed;
		
		/// <summary> for internal use only</summary>
		internal MemberProperty(CollaborationMember owner, System.String group, System.String name, System.Object value_Renamed)
		{
			throw new ObsoleteException();
		}

		public override bool Equals(object that)
		{
			throw new ObsoleteException();
		}
		public override int GetHashCode()
		{
			throw new ObsoleteException();
		}
	}
}
