using System;
using System.Runtime.InteropServices;
using System.ComponentModel;
using com.renvonix.utils.windows;


namespace com.renvonix.crypt
{
    /// <summary>
    /// Represents an RSA Cryptographic Service Provider (CSP).
    /// </summary>
    public class RSA_CSP
    {
        private IntPtr handle;

        /// <summary>
        /// Creates a new <code>RSA_CSP</code> using the default Crypto Service Provider on the machine.
        /// </summary>
        /// <exception cref="Win32Exception">Win32Exception if an error occurs obtaining the crypto service provider</exception>
        public RSA_CSP()
        {
            // CryptAcquireContext writes the provider handle into the single element of this
            // array.
            int[] phProv = new int[1];
            // CRYPT_VERIFYCONTEXT acquires a context without opening a stored key container, which
            // is enough for random generation.
            if (!CryptoAPI.CryptAcquireContext(phProv, null, CryptoAPI.MS_DEF_PROV,
                CryptoAPI.PROV_RSA_FULL, CryptoAPI.CRYPT_VERIFYCONTEXT))
            {
                // Read the error code right after the failing call, before any other call can
                // overwrite it.
                throw new Win32Exception(Marshal.GetLastWin32Error());
            }
            this.handle = new IntPtr( phProv[0] );
        }

        /// <summary>
        /// Generates a specified number of bytes using the Crypto Service Provider's number generator.
        /// 
        /// </summary>
        /// <param name="byteCount">number of bytes to generate</param>
        /// <returns>byte array of cryptographic random values.</returns>
        /// <exception cref="Win32Exception">Win32Exception if an error occurs obtaining the random values</exception>
        public virtual byte[] getBytes(uint byteCount)
        {
            // A byteCount of zero gives an empty array.
            byte[] result = new byte[byteCount];

            if (!Advapi32.CryptGenRandom(handle, byteCount, result))
            {
                throw new Win32Exception(Marshal.GetLastWin32Error());
            }
            return result;
        }

        /// <summary>
        /// Release obtained resources.
        /// </summary>
        /// <exception cref="Win32Exception">Win32Exception if an error occurs releasing resources</exception>
        public virtual void dispose()
        {
            // The guard makes repeated calls, including the finalizer's call after an explicit
            // one, do nothing.
            if (handle != IntPtr.Zero)
            {
                if (!Advapi32.CryptReleaseContext(handle, 0))
                {
                    throw new Win32Exception(Marshal.GetLastWin32Error());
                 }
                 // Cleared only after a successful release, so a failed release leaves the handle
                 // set for a later attempt.
                 handle = IntPtr.Zero;
            }
        }

        ~RSA_CSP()
        {
            // Releases the context when dispose() was never called.
            dispose();
        }
    }
}
