/*
 * Declares a Stream that would write into a ManagedByteArray, but the stream cannot be created:
 * its field initializer calls the ManagedByteArray constructor, which throws ObsoleteException.
 * The Java-style members, Close, Flush and both Write overloads throw as well. Seek, Read, Length
 * and Position return 0, and the Can flags are false.
 */
using com.objectspace.jgl;
using ObsoleteException = com.renvonix.utils.ObsoleteException;
using SupportClass = global::SupportClass;

namespace com.renvonix.utils
{
	[System.Obsolete]
	public sealed class ManagedByteArrayOutputStream : System.IO.Stream
	{
		public ManagedByteArray ByteArray
		{
			get
			{
				throw new ObsoleteException();
			}
		}
		/// <summary>
		/// Runs on every construction through the implicit constructor, so creating this stream
		/// always throws ObsoleteException.
		/// </summary>
		private ManagedByteArray managedByteArray = new ManagedByteArray();
		private int currentPosition;

		public override void Close()
		{
			throw new ObsoleteException();
		}

		public override void Flush()
		{
			throw new ObsoleteException();
		}

		public void reset()
		{
			throw new ObsoleteException();
		}

		public int size()
		{
			throw new ObsoleteException();
		}

		/// <summary>
		/// Overload taking an int, separate from the Stream WriteByte(byte) override below.
		/// </summary>
		public void WriteByte(int aByte)
		{
			throw new ObsoleteException();
		}

		public override void WriteByte(byte aByte)
		{
			throw new ObsoleteException();
		}

		public void write(sbyte[] buffer)
		{
			throw new ObsoleteException();
		}

		public override void Write(byte[] buffer, int offset, int length)
		{
			throw new ObsoleteException();
		}

		public void writeTo(System.IO.Stream stream)
		{
			throw new ObsoleteException();
		}
		public override long Seek(long offset, System.IO.SeekOrigin origin)
		{
			return 0;
		}
		public override void SetLength(long value)
		{
		}
		public override int Read(byte[] buffer, int offset, int count)
		{
			return 0;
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
