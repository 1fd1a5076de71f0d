using com.renvonix.utils;

namespace com.renvonix.net {
	/// <summary>
	/// NetFlags define how the network services interact with one another at the TCP, DOM, and
	/// PeerEndPoint levels. They can individually be turned off and on.
	/// </summary>
	public sealed class NetFlags {
		/// <summary>
		/// the client
		/// </summary>
		public const int CLIENT = 0x1;
		/// <summary>
		/// the server
		/// </summary>
		public const int SERVER = 0x2;
		/// <summary>
		/// if HTTP should be thrown first
		/// </summary>
		public const int HTTP_FIRST = 0x10;
		/// <summary>
		/// if the force route should occur
		/// </summary>
		public const int FORCE_ROUTED = 0x20;
		/// <summary>
		/// if the connection is HTTP only
		/// </summary>
		public const int HTTP_ONLY = 0x40;
		
		/// <summary>
		/// if the TCP connection is stream only
		/// </summary>
		public const int STREAM_ONLY = unchecked(0x80);
		/// <summary>
		/// if the connection is secure (HTTPS or SSL)
		/// </summary>
		public const int SECURE = 0x100;

		/// <summary>
		/// if no compression should be used
		/// </summary>
		public const int NO_COMPRESSION = 0x200;

		/// <summary> Certificate related errors are ignored if this flag is set.  Normally
		/// certificate related errors will result in the connection being immediately
		/// closed.  Typically, this option should only used with the client's Net,
		/// since most public HTTP servers have server certificates that are inherently
		/// non-trustworthy (e.g. since they are self-signed).
		/// </summary>
		public const int IGNORE_CERTIFICATE_ERRORS = 0x400;

		/// <summary>
		/// if connections are to be accepted in both directions
		/// </summary>
		public const int CLIENT_AS_SERVER = 0x800;

		/// <summary>
		/// Flags are distinct single bits so they can be combined with OR. 0x4 and 0x8 are
		/// unassigned.
		/// </summary>
		public const int NO_UI = 0x1000;
		/// <summary>
		/// if secure HTTP is to be allowed (e.g. HTTPS or HTTPSClient or SSL or SSLClient)
		/// </summary>
		public const int ALLOW_SECURE_HTTP = 0x2000;
		/// <summary>
		/// Renvonix Net should convert a connection to a different protocol if it deems the protocol the connection
		/// is connected with is not secure enough. Not used yet.
		/// </summary>
		public const int OPPERTUNISTIC = 0x4000;

		/// <summary> Returns a concise string representation of the given NetFlags constant.
		/// </summary>
		public static string flagsToString(int flags) {
			// Retired: always throws.
			throw new ObsoleteException();
		}

		/// <summary>
		/// OPPERTUNISTIC has no entry here, unlike every other flag.
		/// </summary>
		private static readonly Flag[] flagRegistry = {new Flag(CLIENT, "CLIENT"), new Flag(SERVER, "SERVER"), new Flag(HTTP_FIRST, "HTTP_FIRST"), new Flag(FORCE_ROUTED, "FORCE_ROUTED"), new Flag(HTTP_ONLY, "HTTP_ONLY"), new Flag(STREAM_ONLY, "STREAM_ONLY"), new Flag(SECURE, "SECURE"), new Flag(NO_COMPRESSION, "NO_COMPRESSION"), new Flag(IGNORE_CERTIFICATE_ERRORS, "IGNORE_CERTIFICATE_ERRORS"), new Flag(CLIENT_AS_SERVER, "CLIENT_AS_SERVER"), new Flag(NO_UI, "NO_UI"), new Flag(ALLOW_SECURE_HTTP, "ALLOW_SECURE_HTTP")};
		/// <summary> Pairs a flag bit with its name
		/// </summary>
		private class Flag {
			internal int bit;
			internal string name;
			
			internal Flag(int bit, string name) {
				this.bit = bit;
				this.name = name;
			}
		}
	}
}
