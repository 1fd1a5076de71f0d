using System;
using System.IO;

namespace com.renvonix.net
{
	/// <summary>
	/// Read side of a net socket: hands reads on to the socket's own stream.
	/// </summary>
	public class NetInputStreamWrapper : Stream
	{
		private Stream stream;

		public NetInputStreamWrapper(Stream stream)
		{
			this.stream = stream;
		}

		public override bool CanRead { get { return true; } }
		public override bool CanSeek { get { return false; } }
		public override bool CanWrite { get { return false; } }
		public override long Length { get { throw new NotSupportedException(); } }
		public override long Position { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }

		/// <summary>
		/// May return fewer bytes than count; 0 marks the end of the stream, as the Stream contract
		/// allows.
		/// </summary>
		public override int Read(byte[] buffer, int offset, int count)
		{
			return stream.Read(buffer, offset, count);
		}

		/// <summary>
		/// Closes the socket's stream as well as this wrapper.
		/// </summary>
		public override void Close()
		{
			stream.Close();
			base.Close();
		}

		/// <summary>
		/// Nothing is buffered on the read side, so there is nothing to flush.
		/// </summary>
		public override void Flush()
		{
		}

		public override long Seek(long offset, SeekOrigin origin)
		{
			throw new NotSupportedException();
		}

		public override void SetLength(long value)
		{
			throw new NotSupportedException();
		}

		public override void Write(byte[] buffer, int offset, int count)
		{
			throw new NotSupportedException();
		}
	}
}
