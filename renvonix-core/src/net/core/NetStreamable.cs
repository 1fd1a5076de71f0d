using System;

using com.renvonix.utils;

namespace com.renvonix.net.core
{
	/// <summary>Indicates that a class can be serialized using JAS (JBuilder Renvonix Streams).
	/// 
	/// <P>Renvonix's serialization mechanism addresses shortcomings of Java's standard serialization.
	/// Specifically, JAS allows only the effective portions of an object to be transferred efficiently. Consider an
	/// object that refers to a large vector, but whose use of the vector is semantically sparse (i.e., most elements
	/// of the vector are empty). Java's standard serialization scheme would transmit the entire vector, even though
	/// most of its elements are not needed on the receiving end. In contrast, JAS transmits only the the non-empty
	/// elements.
	/// 
	/// <P>In addtion, Java's standard scheme is liberal. This leaves it ambiguous as to what to do when an object is deserialized
	/// but data is missing.
	/// 
	/// <p>Serialization of a serialized NetStreamable object is safe, which means that the serialization mechanism uses
	/// the object's serialized standardized na
	/// </summary>
	[Serializable]
	public abstract class NetStreamable
	{
		/// <summary>
		/// -1 marks the length as not yet computed.
		/// </summary>
		private int serializedLength = - 1;


		// SUPPORT FOR NET SERIALIZATION

		protected internal NetStreamable()
        {
        }

		/// <summary>
		/// Stream constructor throws, so no NetStreamable subclass can be read back.
		/// </summary>
		protected internal NetStreamable(NetDataInputStream stream)
		{
            throw new ObsoleteException();
        }


		/// <summary>
		/// Static entry point for reading any streamable; it throws.
		/// </summary>
		public static NetStreamable deserialize(NetDataInputStream stream)
		{
            throw new ObsoleteException();
        }


		/// <summary>
		/// serialize takes a context, toStream does not; subclasses override toStream, and both
		/// throw.
		/// </summary>
		public virtual void serialize(NetContext context, NetDataOutputStream stream)
		{
            throw new ObsoleteException();
        }


		public virtual void toStream(NetDataOutputStream stream)
		{
			throw new ObsoleteException();
		}


		public virtual int SerializedLength
		{
			get
			{
                throw new ObsoleteException();
            }
		}
	}
}
