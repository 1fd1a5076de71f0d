using System;
using System.IO;
using System.Security.Cryptography;
using com.renvonix.utils;

namespace com.renvonix.crypt
{
    /// <summary>
    /// This class is for general use, it can be used to encrypt/decrypt
    /// messages with a symmetrical encryption key.  It can also wrap/unwrap a cryptographic
    /// key with a hash-verification and padding to a specified block size.
    /// </summary>
    public class SymmetricalCrypto
    {
        /// <summary>
        /// ECB mode does not use an IV; this array only fills the IV argument of CreateEncryptor
        /// and CreateDecryptor.
        /// </summary>
        private static readonly byte[] NULL_IV = new byte[8];
        /// <summary>
        /// Source of zero padding bytes. Seven is the most wrap ever needs, because padding runs
        /// from 1 to 7 bytes.
        /// </summary>
        private static readonly sbyte[] PADDING = new sbyte[7];
        private const string HASH_ALGORITHM = @"SHA";
        private const string ENCRYPTION_ALGORITHM = @"RC2";
        private const int KEY_SIZE_BITS = 128;
        /// <summary>
        /// Matches the 8-byte RC2 block. Encrypted input must be a multiple of this size.
        /// </summary>
        private const int BLOCK_SIZE_BYTES = 8;

        private readonly RC2CryptoServiceProvider rc2CryptoServiceProvider = new RC2CryptoServiceProvider();

        /// <summary>
        /// Constructs a new <code>SymmetricalCrypto</code> object specific to the RC2 encryption
        /// algorithm, SHA hashing algorithm, and 128-bit keys.
        /// </summary>
        public SymmetricalCrypto()
        {
            try
            {
                rc2CryptoServiceProvider.KeySize = KEY_SIZE_BITS;
                // ECB with no padding gives output the same length as input, but every input must
                // be a whole number of blocks. wrap pads the data itself for this reason.
                rc2CryptoServiceProvider.Mode = CipherMode.ECB;
                rc2CryptoServiceProvider.Padding = PaddingMode.None;
            }
            catch (System.Exception e)
            {
                throw new CryptoException(e.Message, false);
            }
        }

        /// <summary>
        /// Create a new key usable with this object.
        /// </summary>
        /// <returns>a new key.</returns>
        /// <exception cref="CryptoException">if an error occurs during generation of the key.</exception>
        public virtual CryptoKey createKey()
        {
            // The provider is shared by the instance, so GenerateKey and the following Key read
            // must not interleave with another thread.
            lock (rc2CryptoServiceProvider)
            {
                rc2CryptoServiceProvider.GenerateKey();
                byte[] keyBytes = rc2CryptoServiceProvider.Key;
                sbyte[] ret = ubyteToByte(keyBytes);
                return new CryptoKey( HASH_ALGORITHM, ENCRYPTION_ALGORITHM, ret );
            }
        }

        /// <summary>
        /// Wraps a cryptographic key with the specified key. Wrapping involves hashing the
        /// key, adding a hash-verifier, adding padding to the block size and converting it
        /// to an encrypted form.
        /// </summary>
        /// <param name="plaintextMessage">plaintext (raw) key</param>
        /// <param name="key">key to use to wrap and hash the cryptographic data.</param>
        /// <returns>a byte array holding the encrypted key data.</returns>
        /// <exception cref="CryptoException">if an error occurred during the cryptographic operation.</exception>
        public virtual sbyte[] wrap(sbyte[] plaintextMessage, CryptoKey key)
        {
            System.IO.MemoryStream bos = null;
            System.IO.BinaryWriter dos = null;

            try
            {
                bos = new System.IO.MemoryStream();
                dos = new System.IO.BinaryWriter(bos);

                sbyte[] hashValue = computeHash(plaintextMessage, key);
            
                // Record layout, little-endian as BinaryWriter writes it: 2-byte hash length,
                // hash, 4-byte message length, message, then zero padding to the block size.
                dos.Write( (short)(hashValue.Length) );

                dos.Write( SupportClass.ToByteArray(hashValue) );

                dos.Write( plaintextMessage.Length );

                dos.Write( SupportClass.ToByteArray(plaintextMessage) );


                // Example: a 20-byte SHA-1 hash and a 16-byte key give 2 + 20 + 4 + 16 = 42 bytes.
                // 42 % 8 = 2, so 6 padding bytes make 48.
                int dataSize = 2 + hashValue.Length + 4 + plaintextMessage.Length;
                int paddingSize = BLOCK_SIZE_BYTES - (dataSize % BLOCK_SIZE_BYTES);
                // When dataSize is already a multiple of 8, paddingSize works out to 8 and no
                // padding is written.
                if (paddingSize != BLOCK_SIZE_BYTES)
                {
                    dos.Write(SupportClass.ToByteArray(PADDING), 0, paddingSize);

                }
                
                // Flush before reading bos so every written byte is in the buffer passed to
                // encryption.
                dos.Flush();
                
                return encryptMessage(SupportClass.ToSByteArray(bos.ToArray()), key);
            }
            catch (Exception e)
            {
                SupportClass.WriteStackTrace(e, System.Console.Error);
                // Any failure reaches the caller as a CryptoException.
                throw new CryptoException(e);
            }
            finally
            {
                // Close the writer before its underlying stream.
                FileHelper.closeStream(dos);
                FileHelper.closeStream(bos);
            }
        }

        /// <summary>
        /// Unwraps a cryptographic key with the specified key. Unwrapping involves decrypting the
        /// message, removing its padding, checking the hash-verifier, and then returning the
        /// original key specified by wrap( plaintextMessage, key).
        /// </summary>
        /// <param name="encryptedMessage">key to unwrap</param>
        /// <param name="key">key to use to decrypt, unpad, and check the hash-verifier</param>
        /// <returns>the original plaintext key.</returns>
        /// <exception cref="CryptoException">if an error occurred during the cryptographic operation.</exception>
        public virtual sbyte[] unwrap(sbyte[] encryptedMessage, CryptoKey key)
        {
            System.IO.MemoryStream bis = null;
            System.IO.BinaryReader dis = null;

            try
            {
                bis = new System.IO.MemoryStream(SupportClass.ToByteArray( ( decryptMessage(encryptedMessage, key))));
                dis = new System.IO.BinaryReader(bis);

                // Reads the layout written by wrap. Trailing padding after the message is never
                // read.
                sbyte[] expectedHash = new sbyte[dis.ReadInt16()];
                SupportClass.ReadInput(dis.BaseStream, expectedHash, 0, expectedHash.Length);

                // Both lengths come from decrypted data. With the wrong key they are arbitrary,
                // and any failure they cause ends in the CryptoException below.
                sbyte[] plaintextMessage = new sbyte[dis.ReadInt32()];
                SupportClass.ReadInput(dis.BaseStream, plaintextMessage, 0, plaintextMessage.Length);

                // The message is accepted only if its recomputed hash matches the stored one byte
                // for byte.
                sbyte[] actualHash = computeHash(plaintextMessage, key);

                if (actualHash.Length != expectedHash.Length)
                {
                    throw new Exception("The computed digest length did not match the message digest length.");
                }
                for (int i = 0; i < expectedHash.Length; i++)
                {
                    if (actualHash[i] != expectedHash[i])
                    {
                        throw new Exception("The computed digest value did not match the message digest value.");
                    }
                }
                return plaintextMessage;
            }
            catch (System.Exception e)
            {
                throw new CryptoException(e);
            }
            finally
            {
                FileHelper.closeStream(dis);
                FileHelper.closeStream(bis);
            }
        }

        /// <summary>
        /// SHA-1 digest of the message, always 20 bytes.
        /// </summary>
        private sbyte[] computeHash(sbyte[] message, CryptoKey key)
        {
            byte[] ubMessage = byteToUByte(message);
            HashAlgorithm digest = new SHA1Managed();
            byte[] result = digest.ComputeHash(ubMessage);
            return ubyteToByte(result);
        }

        /// <summary>
        /// The message length must be a multiple of 8 because padding is disabled. wrap guarantees
        /// this.
        /// </summary>
        private sbyte[] encryptMessage(sbyte[] message, CryptoKey key)
        {
            byte[] ubKey = byteToUByte(key.key);
            ICryptoTransform encryptor = rc2CryptoServiceProvider.CreateEncryptor(ubKey, NULL_IV);
            MemoryStream outputStream = new MemoryStream();
            CryptoStream encryptStream = new CryptoStream(outputStream, encryptor, CryptoStreamMode.Write);
            byte[] ubMessage = byteToUByte(message);
            encryptStream.Write(ubMessage, 0, ubMessage.Length);
            encryptStream.FlushFinalBlock();
            byte[] ubResult = outputStream.ToArray();
            return ubyteToByte(ubResult);
        }

        private sbyte[] decryptMessage(sbyte[] message, CryptoKey key)
        {
            byte[] ubKey = byteToUByte(key.key);
            // Decryption needs the same key bytes used by encryptMessage.
            ICryptoTransform decryptor = rc2CryptoServiceProvider.CreateDecryptor(ubKey, NULL_IV);
            CryptoStream decryptStream = new CryptoStream(new MemoryStream(byteToUByte(message)), decryptor, CryptoStreamMode.Read);
            MemoryStream outputStream = new MemoryStream();
            byte[] ubBlock = new byte[2048];
            sbyte[] crypBlock = new sbyte[ubBlock.Length];
            int count;
            
            do
            {
                // Reads in 2048-byte chunks. The loop ends at the first read that does not fill
                // the buffer, which includes a read returning zero at the end.
                count = decryptStream.Read(ubBlock, 0, ubBlock.Length);
                Buffer.BlockCopy(ubBlock, 0, crypBlock, 0, count);
                outputStream.Write(SupportClass.ToByteArray(crypBlock), 0, count);
            } while (count >= ubBlock.Length);
            
            return SupportClass.ToSByteArray( ( outputStream.ToArray()) );
        }

        /// <summary>
        /// BlockCopy copies raw bits, so sbyte -1 becomes byte 255 and the reverse holds in
        /// ubyteToByte.
        /// </summary>
        private byte[] byteToUByte(sbyte[] bytes)
        {
            byte[] result = new byte[bytes.Length];
            Buffer.BlockCopy(bytes, 0, result, 0, bytes.Length);
            return result;
        }

        private sbyte[] ubyteToByte(byte[] ubytes)
        {
            sbyte[] result = new sbyte[ubytes.Length];
            Buffer.BlockCopy(ubytes, 0, result, 0, ubytes.Length);
            return result;
        }
    }
}
