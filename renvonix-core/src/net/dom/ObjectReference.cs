using System;

using com.renvonix.utils;

using com.renvonix.net.core;

namespace com.renvonix.net.dom
{
	/// <summary>Uniquely identifies a managed object.
	/// 
	/// <P>To network optimize the reference, each object reference stores the class short name.
	/// This is to provide better exception messages for debugging purposes.
	/// 
	/// 
	/// </summary>
	public sealed class ObjectReference : NetStreamable
	{
		/// <summary>
		/// Short class name carried only for readable error messages, not for identity.
		/// </summary>
		public string ClassName
		{
			get
			{
                throw new ObsoleteException();
            }
		}
		internal PeerEndPoint peerEndPoint;
		/// <summary>
		/// Together with the peer endpoint this is meant to identify the object; className plays no
		/// part in identity.
		/// </summary>
		internal int objectId;
		/// <summary>
		/// Cached hash code field; GetHashCode throws, so this cannot be used as a dictionary key.
		/// </summary>
		internal int hashCode_Renamed_Field;
		internal String className;

		internal ObjectReference(NetContext context, IRemote object_Renamed)
		{
            throw new ObsoleteException();
        }

		internal ObjectReference(NetDataInputStream stream):base(stream)
		{
            throw new ObsoleteException();
        }


		/// <summary>
		/// Equals throws, so comparing or hashing references fails.
		/// </summary>
		public override bool Equals(Object that)
		{
            throw new ObsoleteException();
        }


		public override int GetHashCode()
		{
            throw new ObsoleteException();
        }

		public override void toStream(NetDataOutputStream stream)
		{
			throw new ObsoleteException();
		}


		public override String ToString()
		{
            throw new ObsoleteException();
        }
	}
}
