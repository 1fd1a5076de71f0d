using System;
using com.renvonix.executive.locale;

namespace com.renvonix.crypt
{
    /// <summary>
    /// Indicates an error occurred during an encryption or decryption operation.
    /// </summary>
    public class CryptoException : LRuntimeException
    {
        /// <summary>
        /// Constructs a new <code>CryptoException</code> with the specified message or Locale 
        /// Resource ID.
        /// </summary>
        /// <param name="messageOrResourceID">the message or Locale Resource ID of 
        /// the message.</param>
        /// <param name="isResourceID">true if messageOrResourceID is a Locale Resource 
        /// ID, false if it is a displayable message.</param>
        public CryptoException(String messageOrResourceID, bool isResourceID) : base(messageOrResourceID, isResourceID)
        {
        }

        /// <summary>
        /// Constructs a new <code>CryptoException</code> to describe the specified 
        /// underlying system exception with a generic crypto exception message.
        /// </summary>
        /// <param name="innerException">underlying system exception.</param>
        internal CryptoException(Exception innerException) : base(innerException)
        {
        }
    }
}
