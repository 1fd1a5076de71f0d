using System;

namespace com.renvonix.crypt
{
    /// <summary>
    /// Represents an encryption key, including the encoding algorithm, hashing algorithm, and
    /// key data.
    /// </summary>
    [Serializable]
    public class CryptoKey
    {
        /// <summary>
        /// Serialization identity value; change it only when the serialized layout of this class
        /// changes.
        /// </summary>
        private const long serialVersionUID = 92L; //long ver. used to track serial identity

        /// <summary>
        /// Hashing algorithm
        /// </summary>
        public readonly String hashAlgorithm;

        /// <summary>
        /// 	Encryption Algorithms        
        /// </summary>
        public readonly String encryptionAlgorithm;

        /// <summary>
        /// 	Key data
        /// </summary>
        public readonly sbyte[] key;

        /// <summary>
        /// Constructs a new <code>CryptoKey</code> with the specified algorithms
        /// and key data.
        /// </summary>
        /// <param name="hashAlgorithm">underlying hashing algorithm</param>
        /// <param name="encryptionAlgorithm">underlying encryption algorithm</param>
        /// <param name="key">key data</param>
        public CryptoKey(String hashAlgorithm, String encryptionAlgorithm, sbyte[] key)
        {
            this.hashAlgorithm = hashAlgorithm;
            this.encryptionAlgorithm = encryptionAlgorithm;
            // The array is stored as passed, not copied, so later changes to the caller's array
            // also change this key.
            this.key = key;
        }
    }
}
