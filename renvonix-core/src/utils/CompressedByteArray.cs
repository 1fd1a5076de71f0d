/*
 * Keeps a byte range GZip-compressed in memory, with its original length and a checksum taken from
 * the first 8 bytes of its MD5 hash. toByteArray decompresses into a buffer of the stored length.
 * It then recomputes the checksum from that output, replacing the value Checksum returns.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;

namespace com.renvonix.utils
{
    [Serializable]
    public class CompressedByteArray
    {
        private const long serialVersionUID = 4310330276048572170L;
        public virtual long Checksum
        {
            get
            {
                return checksum;
            }
        }
        private int uncompressedLength;
        private sbyte[] compressedByteArray;
        private long checksum;

        public CompressedByteArray(sbyte[] uncomressedByteArray, int offset, int length)
        {
            this.uncompressedLength = length;

            MemoryStream compressedOutStream = new MemoryStream();
            GZipStream gzipOutStream = new GZipStream(compressedOutStream, CompressionMode.Compress);
            MD5CryptoServiceProvider myCryptoProvider = new MD5CryptoServiceProvider();
            myCryptoProvider.Initialize();

            BinaryWriter binaryOut = new BinaryWriter(gzipOutStream);
            // The cast from sbyte[] to byte[] through object reinterprets the same array without
            // copying it.
            binaryOut.Write((System.Byte[])(object)uncomressedByteArray, offset, length);
            // Closing flushes the final GZip block into the MemoryStream, so ToArray must come
            // after it.
            binaryOut.Close();
            this.compressedByteArray = (sbyte[])(Array)compressedOutStream.ToArray();

            // BitConverter reads the first 8 of the 16 hash bytes as a long.
            this.checksum = BitConverter.ToInt64(myCryptoProvider.ComputeHash((System.Byte[])(object)uncomressedByteArray, offset, length), 0);

            myCryptoProvider.Clear();
        }

        public CompressedByteArray(sbyte[] uncomressedByteArray)
            : this(uncomressedByteArray, 0, uncomressedByteArray.Length)
        {
        }

        public virtual sbyte[] toByteArray()
        {
            GZipStream gzipInStream = new GZipStream(new MemoryStream((Byte[])(Object)this.compressedByteArray),
                                                            CompressionMode.Decompress);

            MD5CryptoServiceProvider checkStream = new MD5CryptoServiceProvider();
            checkStream.Initialize();
            BinaryReader binaryIn = new BinaryReader(gzipInStream);

            // Sized from the length recorded at construction.
            Byte[] uncompessedBytes = new Byte[this.uncompressedLength];

            int nBytesRead = 0;
            // Read may return fewer bytes than asked for, so this loops until the buffer is full.
            while (nBytesRead < uncompessedBytes.Length)
            {
                int temp = binaryIn.Read(uncompessedBytes, nBytesRead, uncompessedBytes.Length - nBytesRead);
                nBytesRead += temp;
            }

            this.checksum = BitConverter.ToInt64(checkStream.ComputeHash(uncompessedBytes), 0);

            binaryIn.Close();
            checkStream.Clear();

            return (sbyte[])(Array)uncompessedBytes;
        }
    }
}
