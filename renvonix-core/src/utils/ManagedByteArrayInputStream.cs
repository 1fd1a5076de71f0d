/*
 * Subclasses Stream with Java-style members that all throw ObsoleteException, while most Stream
 * overrides do nothing. Close, Flush, SetLength and Write have empty bodies; Seek, Read, Length
 * and Position report 0; and every Can flag is false. Neither constructor can complete.
 */
using com.objectspace.jgl;
using ObsoleteException = com.renvonix.utils.ObsoleteException;
using SupportClass = global::SupportClass;

namespace com.renvonix.utils
{
	[System.Obsolete]
	public class ManagedByteArrayInputStream : System.IO.Stream
	{
		public ManagedByteArrayInputStream(ManagedByteArray managedByteArray)
			: this(managedByteArray, 0, managedByteArray.Length)
		{
			throw new ObsoleteException();
		}

		private ManagedByteArray managedByteArray;
		private int endPosition;
		private int currentPosition;

		private int markAt = -1;

		public ManagedByteArrayInputStream(ManagedByteArray managedByteArray, int offset, int length)
		{
			throw new ObsoleteException();
		}

		public int available()
		{
			throw new ObsoleteException();
		}

		public override void Close()
		{
		}

		public void mark(int count)
		{
			lock (this)
			{
				throw new ObsoleteException();
			}
		}

		public bool markSupported()
		{
			throw new ObsoleteException();
		}

		public override int ReadByte()
		{
			throw new ObsoleteException();
		}

		public int read(sbyte[] buffer)
		{
			throw new ObsoleteException();
		}

		public int read(sbyte[] buffer, int offset, int length)
		{
			throw new ObsoleteException();
		}

		public void reset()
		{
			throw new ObsoleteException();
		}

		public long skip(long count)
		{
			throw new ObsoleteException();
		}

		public override void Flush()
		{
		}
		public override long Seek(long offset, System.IO.SeekOrigin origin)
		{
			return 0;
		}
		public override void SetLength(long value)
		{
		}
		/// <summary>
		/// Returning 0 is the Stream signal for end of stream, so a caller reading in a loop stops
		/// at once.
		/// </summary>
		public override int Read(byte[] buffer, int offset, int count)
		{
			return 0;
		}
		public override void Write(byte[] buffer, int offset, int count)
		{
		}
		public override bool CanRead
		{
			get
			{
				return false;
			}
		}
		public override bool CanSeek
		{
			get
			{
				return false;
			}
		}
		public override bool CanWrite
		{
			get
			{
				return false;
			}
		}
		public override long Length
		{
			get
			{
				return 0;
			}
		}
		public override long Position
		{
			get
			{
				return 0;
			}
			set
			{
			}
		}
	}
}
