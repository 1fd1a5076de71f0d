namespace com.renvonix.database
{
	using com.renvonix.utils;
	using System;

	/// <summary>
	/// Stores bytes
	/// </summary>
	public class ValueBytes: System.ICloneable, System.IComparable
	{
		/// <summary>The type of the bytes</summary>
		internal int type;

		/// <summary>The buffer containing the bytes</summary>
		internal sbyte[] buffer;

		/// <summary>The index within the buffer that the bytes start at</summary>
		internal int startsAt;

		/// <summary>The length of the bytes within the buffer</summary>
		internal int length;

		/// <summary>
		/// Raises ObsoleteException on every read.
		/// </summary>
		internal virtual long ValueHashCode
		{
			get
			{
				throw new ObsoleteException();
			}
		}

		internal ValueBytes()
		{
			throw new ObsoleteException();
		}

		/// <summary>
		/// Takes a slice of a buffer, from startsAt for length bytes. Construction raises before
		/// anything is stored.
		/// </summary>
		internal ValueBytes(int type, sbyte[] buffer, int startsAt, int length)
		{
			throw new ObsoleteException();
		}

		public virtual object Clone()
		{
			throw new ObsoleteException();
		}

		public virtual int CompareTo(object right)
		{
			throw new ObsoleteException();
		}

		/// <summary>
		/// Raises ObsoleteException.
		/// </summary>
		public override bool Equals(object that)
		{
			throw new ObsoleteException();
		}

		/// <summary>
		/// The only member of this class that does not raise. It returns the identity-based hash of
		/// object.
		/// </summary>
		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	}
}
