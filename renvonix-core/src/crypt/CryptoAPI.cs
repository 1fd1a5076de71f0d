using System;
using System.Runtime.InteropServices;
using com.renvonix.utils;

namespace com.renvonix.crypt
{
    /// <summary>
    /// Direct interface to Microsoft's CryptoAPI.
    /// </summary>
    public class CryptoAPI
    {
        #region constants
        
        /// <summary>
        /// RSA CSP
        /// </summary>
        public const int PROV_RSA_FULL = 1;
        public const int PROV_DSS = 3;
        public const int PROV_SSL = 6;
        public const int PROV_DSS_DH = 13;
        public const int CRYPT_VERIFYCONTEXT = unchecked((int)0xF0000000);
        /// <summary>
        /// Flag indicating that a new key set should be created
        /// </summary>
        public const int CRYPT_NEWKEYSET = 0x00000008;
        /// <summary>
        /// Flag indicating that an existing key set should be deleted
        /// </summary>
        public const int CRYPT_DELETEKEYSET = 0x00000010;
        /// <summary>
        /// Flag indicating the key set, if there is one, is stored on the machine.
        /// </summary>
        public const int CRYPT_MACHINE_KEYSET = 0x00000020;
        public static readonly int CERT_HASH_PROP_ID = 3;
        public static readonly int CERT_CTL_USAGE_PROP_ID = 9;
        /// <summary>
        /// Default CSP
        /// </summary>
        public const string MS_DEF_PROV = "Microsoft Base Cryptographic Provider v1.0";
        /// <summary>
        /// Higher tier than Default CSP
        /// </summary>
        public const string MS_ENHANCED_PROV = "Microsoft Enhanced Cryptographic Provider v1.0";
        /// <summary>
        /// Highest tier CSP.
        /// </summary>
        public const string MS_STRONG_PROV = "Microsoft Strong Cryptographic Provider";
        /// <summary>
        /// Default RSA signature CSP
        /// </summary>
        public const string MS_DEF_RSA_SIG_PROV = "Microsoft RSA Signature Cryptographic Provider";
        /// <summary>
        /// Default RSA schannel CSP
        /// </summary>
        public const string MS_DEF_RSA_SCHANNEL_PROV = "Microsoft RSA SChannel Cryptographic Provider";
        /// <summary>
        /// Default DSS CSP
        /// </summary>
        public const string MS_DEF_DSS_PROV = "Microsoft Base DSS Cryptographic Provider";
        /// <summary>
        /// Default DSS/diffie hellman CSP
        /// </summary>
        public const string MS_DEF_DSS_DH_PROV = "Microsoft Base DSS and Diffie-Hellman Cryptographic Provider";
        /// <summary>
        /// Enhanced DSS and diffie-hellman CSP.
        /// </summary>
        public const string MS_ENH_DSS_DH_PROV = "Microsoft Enhanced DSS and Diffie-Hellman Cryptographic Provider";
        /// <summary>
        /// Default Diffie-hellman CSP.
        /// </summary>
        public const string MS_DEF_DH_SCHANNEL_PROV = "Microsoft DH SChannel Cryptographic Provider";
        /// <summary>
        /// Smart card CSP
        /// </summary>
        public const string MS_SCARD_PROV = "Microsoft Base Smart Card Cryptographic Provider";

        /// <summary>
        ///  if present, pvData points to a CRYPT_KEY_PROV_INFO
        /// </summary>
        public const int CERT_KEY_PROV_HANDLE_PROP_ID = 1;
        /// <summary>
        ///  if present, pvData points to a CRYPT_KEY_PROV_INFO
        /// </summary>
        public const int CERT_KEY_PROV_INFO_PROP_ID = 2;
        /// <summary>
        /// The SHA-1 hash of the encoded content
        /// </summary>
        public const int CERT_SHA1_HASH_PROP_ID = 3;
        /// <summary>
        /// The MD5 hash of the encoded content
        /// </summary>
        public const int CERT_MD5_HASH_PROP_ID = 4;

        /// <summary>
        /// The hCryptProv of the private key.
        /// If CRYPT_ACQUIRE_CACHE_FLAG is set on a CryptAcquireCertificatePrivateKey call,
        /// this situation can be detected by checking for a NULL key or 0 keyspec
        /// </summary>
        public const int CERT_KEY_CONTEXT_PROP_ID = 5;
        /// <summary>
        /// key specification (AT_SIGNATURE, AT_KEYEXCHANGE)
        /// </summary>
        public const int CERT_KEY_SPEC_PROP_ID = 6;
        /// <summary>
        /// Reserved for IE 3.0 programming preview
        /// </summary>
        public const int CERT_IE30_RESERVED_PROP_ID = 7;
        /// <summary>
        /// Reserved
        /// </summary>
        public const int CERT_PUBKEY_HASH_RESERVED_PROP_ID = 8;
        /// <summary>
        /// The set of object identifiers that indicate the valid uses for this
        /// certificate. The intersection of these with the issuer's valid uses
        /// must be non-empty. (E-mail, Internet protocols, etc.)
        /// </summary>
        public const int CERT_ENHKEY_USAGE_PROP_ID = 9;

        public const int CERT_NEXT_UPDATE_LOCATION_PROP_ID = 10;


        /// <summary>
        /// A display name for the certificate, which can be edited by end users in the UI.
        /// </summary>
        public const int CERT_FRIENDLY_NAME_PROP_ID = 11;
        public const int CERT_PVK_FILE_PROP_ID = 12;

        ///	<summary>
        /// Certificate encoding types
        ///	</summary>
        public const int X509_ASN_ENCODING = 0x00000001;
        public const int PKCS_7_ASN_ENCODING = 0x00010000;

        public static readonly int ENCODING_TYPES = (X509_ASN_ENCODING | PKCS_7_ASN_ENCODING);

        /// <summary>
        /// Key specification of a key exchange key.
        /// </summary>
        public const int AT_KEYEXCHANGE = 1;
        /// <summary>
        /// Key specification of a signature key.
        /// </summary>
        public const int AT_SIGNATURE = 2;

        #endregion constants

        private const string RENVONIX_KEYSET_NAME = "Renvonix Server KeySet";

        private int RSAProviderHandle;

        #region methods

        #region external methods

        [return:MarshalAs(UnmanagedType.Bool)]
        [DllImport("crypt32", SetLastError = true)]
        public static extern bool CertEnumSystemStore(int dwFlags, int pvSystemStoreLocationParam, int pvArg, int pfnEnum);

        [DllImport("crypt32", SetLastError = true)]
        public static extern int CertOpenSystemStore(int providerHandle, String storeName);

        [return: MarshalAs(UnmanagedType.Bool)]
        [DllImport("crypt32", SetLastError = true)]
        public static extern bool CertCloseStore(int storeHandle, int flags);

        [DllImport("crypt32", SetLastError = true)]
        public static extern int CertEnumCertificatesInStore(int hCertStore, int pPrevCertContext);

        [return: MarshalAs(UnmanagedType.Bool)]
        [DllImport("crypt32", SetLastError = true)]
        public static extern bool CertGetIntendedKeyUsage(int dwCertEncodingType, int pCertInfo, int pbKeyUsage, int cbKeyUsage);

        [DllImport("crypt32", SetLastError = true)]
        public static extern int CertGetPublicKeyLength(int dwCertEncodingType, int pPublicKey);

        [return: MarshalAs(UnmanagedType.Bool)]
        [DllImport("Advapi32", SetLastError = true)]
        public static extern bool CryptEnumProviders(int dwIndex, int pdwReserved, int dwFlags, int pdwProvType, String pszProvName,
            int pcbProvName); 

        [return: MarshalAs(UnmanagedType.Bool)]
        [DllImport("Advapi32", SetLastError = true)]
        public static extern bool CryptAcquireContext(int[] phProv, String pszContainer, string pszProvider, int dwProvType, int dwFlags);

        [return: MarshalAs(UnmanagedType.Bool)]
        [DllImport("Advapi32", SetLastError = true)]
        public static extern bool CryptReleaseContext(int hProv, int dwFlags);

        [return: MarshalAs(UnmanagedType.Bool)]
        [DllImport("Advapi32", SetLastError = true)]
        public static extern bool CryptGenRandom(int hProv, int dwLen, int pbBuffer);

        [DllImport("Crypt32", SetLastError = true)]
        public static extern int CertEnumCertificateContextProperties(int pCertContext, int dwPropId);

        [return: MarshalAs(UnmanagedType.Bool)]
        [DllImport("Crypt32", SetLastError = true)]
        public static extern bool CertGetCertificateContextProperty(int pCertContext, int dwPropId, int pvData,
                                                                    int[] pcbData);

        [return: MarshalAs(UnmanagedType.Bool)]
        [DllImport("Advapi32", SetLastError = true)]
        public static extern bool CryptGetUserKey(int hProv, int dwKeySpec, int[] phUserKey);

        [return: MarshalAs(UnmanagedType.Bool)]
        [DllImport("crypt32", SetLastError = true)]
        public static extern bool CryptAcquireCertificatePrivateKey(int
            pCert,
            int dwFlags,
            int
            pvReserved,
            int[]
            phCryptProv,
            int[]
            pdwKeySpec,
            int[]
            pfCallerFreeProv);


        #endregion external methods

        public static int CertEnumSystemStoreCallback(int pvSystemStore, int dwFlags, int pStoreInfo, 
            int pvReserved, int pvArg) 
        {
            return 0;
        }

        #endregion methods

        private CryptoAPI()
        {
            RSAProviderHandle = 0;
        }

        #region nested types

        [StructLayout(LayoutKind.Sequential, Pack = 8)]
        public class CERT_CONTEXT
        {
            internal int dwCertEncodingType;
            internal int pbCertEncoded;
            internal int cbCertEncoded;
            internal int pCertInfo;
            internal int hCertStore;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 8)]
        public class CERT_INFO
        {
            internal int dwVersion;
            internal BLOB SerialNumber;
            internal CRYPT_ALGORITHM_IDENTIFIER SignatureAlgorithm;
            internal BLOB Issuer;
            internal long NotBefore;
            internal long NotAfter;
            internal BLOB Subject;
            internal CERT_PUBLIC_KEY_INFO SubjectPublicKeyInfo;
            internal CRYPT_BIT_BLOB IssuerUniqueId;
            internal CRYPT_BIT_BLOB SubjectUniqueId;
            internal int cExtension;
            internal int /*PCERT_EXTENSION*/ rgExtension;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 8)]
        public class CERT_PUBLIC_KEY_INFO
        {
            internal CRYPT_ALGORITHM_IDENTIFIER Algorithm;
            internal CRYPT_BIT_BLOB PublicKey;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 8)]
        public class CRYPT_ALGORITHM_IDENTIFIER
        {
            internal string pszObjId;
            internal BLOB Parameters;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 8)]
        public class BLOB
        {
            internal int cbData;
            internal int pbData;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 8)]
        public class CRYPT_BIT_BLOB
        {
            internal int cbData;
            internal int pbData;
            internal int cUnusedBits;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 8)]
        public class CERT_EXTENSION
        {
            internal string pszObjId;
            internal int fCritical;	// BOOL
            internal BLOB Value;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 8)]
        public class CERT_KEY_CONTEXT
        {
            internal int cbSize;
            internal int hCryptProv;
            internal int dwKeySpec;
        }


        /// <summary>
        /// The key provider info structure
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 8)]
        public class CRYPT_KEY_PROV_INFO
        {
            /// <summary>
            /// Container Name of the provider key
            /// </summary>
            internal string pwszContainerName;

            /// <summary>
            /// The provider name being queried
            /// </summary>
            internal string pwszProvName;

            /// <summary>
            /// The Type of Provider
            /// </summary>
            internal int dwProvType;

            /// <summary>
            /// How to acquire the key
            /// </summary>
            internal int dwFlags;

            /// <summary>
            /// Count of provider specific parameters
            /// </summary>
            internal int cProvParam;

            /// <summary>
            /// Pointer to an array of provider specific parameters
            /// </summary>
            internal int rgProvParam;

            /// <summary>
            /// Key spec
            /// </summary>
            internal int dwKeySpec;
        }

        /// <summary>
        /// The Parameters for the provider
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 8)]
        public class CRYPT_KEY_PROV_PARAM
        {

            internal int dwParam;
            internal sbyte[] pbData;
            internal int cbData;
            internal int dwFlags;
        }
        
        #endregion nested types
    }
}
