using System;
using System.IO;

namespace com.renvonix.net
{
	/// <summary>
	/// Write side of a net socket: hands writes on to the socket's own stream.
	/// </summary>
	public class NetOutputStreamWrapper : Stream
	{
		private Stream stream;

		public NetOutputStreamWrapper(Stream stream)
		{
			this.stream = stream;
		}

		public override bool CanRead { get { return false; } }
		public override bool CanSeek { get { return false; } }
		public override bool CanWrite { get { return true; } }
		public override long Length { get { throw new NotSupportedException(); } }
		public override long Position { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }

		public void write(sbyte[] buffer)
		{
			// The array cast reinterprets the signed bytes as unsigned without copying, so -1 goes
			// out as 255.
			Write((byte[]) (Array) buffer, 0, buffer.Length);
		}

		public override void Write(byte[] buffer, int offset, int count)
		{
			stream.Write(buffer, offset, count);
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
		/// Unlike the read wrapper, Flush is passed on to the socket's stream.
		/// </summary>
		public override void Flush()
		{
			stream.Flush();
		}

		public override int Read(byte[] buffer, int offset, int count)
		{
			throw new NotSupportedException();
		}

		public override long Seek(long offset, SeekOrigin origin)
		{
			throw new NotSupportedException();
		}

		public override void SetLength(long value)
		{
			throw new NotSupportedException();
		}
	}
}
