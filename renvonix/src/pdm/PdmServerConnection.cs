using com.renvonix.utils;
using System;

namespace com.renvonix.pdm
{
    /// <summary>
    /// Stores Server connection properties.
    /// </summary>
    public class PdmServerConnection
    {
        /// <summary>
        /// Values are stored as given without checks. ServerName throws later if uri is null or not
        /// an absolute URI.
        /// </summary>
        public PdmServerConnection( string uri, string username, string password, string domain ) {
            serverUri = uri;
            userName = username;
            this.password = password;
            this.domain = domain;
        }
        private string serverUri;
        private string userName;
        private string password;
        private string domain;

        /// <summary>
        /// compelete server Uri.
        /// </summary>
        public string ServerUri {
            get {
                return serverUri;
            }
        }

        /// <summary>
        /// User Name fro login.
        /// </summary>
        public string UserName {
            get {
                return userName;
            }
        }

        /// <summary>
        /// Password for login.
        /// </summary>
        public string Password {
            get {
                return password;
            }
        }

        /// <summary>
        /// Domain for login
        /// </summary>
        public string Domain {
            get {
                return domain;
            }
        }

        /// <summary>
        /// Renvonix PDM server name.
        /// </summary>
        public string ServerName {
            get {
                // The URI is parsed on every read, and only the host is returned, without scheme,
                // port or path.
                Uri uri = new Uri( serverUri );
                return uri.Host;
            }
        }

        /// <summary>
        /// Checks if the server URI referes to the localhost
        /// </summary>
        public bool LocalServer {
            get {
                // This is a plain case-sensitive substring match, so only "localhost" on port 5000
                // followed by a slash counts. A loopback IP address or another port does not.
                if( ServerUri.Contains( "//localhost:5000/" ) ) {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Whether the default credentials were used.
        /// </summary>
        public bool DefaultCredentialsUsed {
            get;
            set;
        }

        /// <summary>
        /// Name of the safe connected.
        /// </summary>
        public string SafeName {
            get;
            set;
        }

        /// <summary>
        /// GUID of the connected safe.
        /// </summary>
        public string SafeGuid {
            get;
            set;
        }

        /// <summary>
        /// UTC Time string
        /// </summary>
        public string LastLoginUtc {
            get;
            set;
        }

        /// <summary>
        /// Connection Status of the server.
        /// </summary>
        public ConnectionStatus Status {
            get;
            set;
        }

        /// <summary>
        /// User name to display in Vault connections dialog
        /// </summary>
        public string CurrentUserName {
            get {
                if( !string.IsNullOrEmpty( domain ) && !string.IsNullOrEmpty( userName ) ) {
                    return domain + "\\" + userName;
                }
                else if( !string.IsNullOrEmpty( userName ) ) {
                    return userName;
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Connection Status data type.
        /// </summary>
        public enum ConnectionStatus {
            /// <summary>
            /// The numbers are fixed explicitly, so stored or compared integer values keep their
            /// meaning if members are reordered.
            /// </summary>
            Connected = 0,
            Disconnected = 1,
            Missing = 2,
            Unknown = 3
        }
    }
}
