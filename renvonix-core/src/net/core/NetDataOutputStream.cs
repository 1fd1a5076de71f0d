/*
 * BinaryWriter that writes into a ManagedByteArrayOutputStream and keeps a compression flag and a
 * second result stream. Every member throws ObsoleteException, including the private constructor
 * that the public one chains to.
 */
using System.IO;

using com.renvonix.utils;

namespace com.renvonix.net.core
{
	/// <summary>Similar to a DataOutputStream but with compression. </summary>
	public class NetDataOutputStream:BinaryWriter
	{
		internal const int COMPRESS_FALSE = 0;
		internal const int COMPRESS_TRUE = 1;

		private ManagedByteArrayOutputStream byteStream;
		private ManagedByteArrayOutputStream resultStream;

		/// <summary>
		/// Defaults to true, so a new stream starts with compression enabled.
		/// </summary>
		private bool compress = true;


		/// <summary>
		/// Supplies a fresh ManagedByteArrayOutputStream, which the private constructor passes to
		/// BinaryWriter as its underlying stream.
		/// </summary>
		public NetDataOutputStream():this(new ManagedByteArrayOutputStream())
		{
		}

		private NetDataOutputStream(ManagedByteArrayOutputStream byteStream):base(byteStream)
		{
            throw new ObsoleteException();
        }


		public virtual int getSize(NetContext context)
		{
            throw new ObsoleteException();
        }


		public virtual void reset()
		{
            throw new ObsoleteException();
        }

		public virtual void setNoCompress()
		{
            throw new ObsoleteException();
        }


		public virtual ManagedByteArray getByteArray(NetContext context)
		{
            throw new ObsoleteException();
        }

		public virtual void writeTo(Stream stream, NetContext context)
		{
            throw new ObsoleteException();
        }


		private ManagedByteArrayOutputStream getByteArrayOutputStream(NetContext context)
		{
            throw new ObsoleteException();
        }
	}
}
