/*
 * Keeps the shape of a pooled byte-array holder, but every constructor, property and method body,
 * including those of both nested types, throws ObsoleteException. Because all three constructors
 * throw, no instance can be built through them, and the streams that wrap this type fail the same
 * way.
 */
using System;
using ObsoleteException = com.renvonix.utils.ObsoleteException;
using SupportClass = global::SupportClass;

namespace com.renvonix.utils
{
	[Obsolete]
	public sealed class ManagedByteArray
	{
		private const int BLOCK_SIZE = 1024;
		private const string ERROR_RELEASED = "Method cannot be called after releasing";
		private static readonly sbyte[] EMPTY_BYTE_ARRAY = new sbyte[0];

		private int capacity;
		private int length;

		/// <summary>
		/// Field initializers run before a constructor body, so this assignment happens and then
		/// the constructor throws.
		/// </summary>
		private sbyte[] byteArray = EMPTY_BYTE_ARRAY;

		public ManagedByteArray()
		{
			throw new ObsoleteException();
		}

		public ManagedByteArray(int length)
		{
			throw new ObsoleteException();
		}

		public ManagedByteArray(sbyte[] sourceByteArray)
		{
			throw new ObsoleteException();
		}

		public sbyte[] ByteArray
		{
			get
			{
				// The exception leaves the lock block, and the monitor on this is released as it
				// propagates.
				lock (this)
				{
					throw new ObsoleteException();
				}
			}
		}

		public int Length
		{
			get
			{
				lock (this)
				{
					throw new ObsoleteException();
				}
			}

			set
			{
				lock (this)
				{
					throw new ObsoleteException();
				}
			}
		}

		public void readFully(System.IO.Stream fromStream, int length)
		{
			lock (this)
			{
				throw new ObsoleteException();
			}
		}

		public void release()
		{
			lock (this)
			{
				throw new ObsoleteException();
			}
		}

		public sbyte[] toByteArray()
		{
			lock (this)
			{
				throw new ObsoleteException();
			}
		}

		private class ByteArrayManager
		{
			/// <summary>
			/// Static state of the nested type; the SList is created when ByteArrayManager is first
			/// touched, before any of its methods throws.
			/// </summary>
			private static readonly com.objectspace.jgl.SList freeList = new com.objectspace.jgl.SList();
			private static int totalAllocated;
			private static int totalCollected;
			private static int currentAllocated;
			private static int currentAllocatedSize;
			private static int logCounter;

			internal static sbyte[] allocateByteArray(int minLength)
			{
				lock (typeof(ByteArrayManager))
				{
					throw new ObsoleteException();
				}
			}

			internal static void cacheByteArray(sbyte[] byteArray)
			{
				lock (typeof(ByteArrayManager))
				{
					throw new ObsoleteException();
				}
			}

			private static void onChange()
			{
				lock (typeof(ByteArrayManager))
				{
					throw new ObsoleteException();
				}
			}
		}

		private class ByteArrayHolder
		{
			internal readonly int length;
			private readonly WeakReference reference;

			internal ByteArrayHolder(sbyte[] byteArray)
			{
				throw new ObsoleteException();
			}

			internal sbyte[] ByteArray
			{
				get
				{
					throw new ObsoleteException();
				}
			}
		}
	}
}
