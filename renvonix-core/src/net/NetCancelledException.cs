using com.renvonix.executive.locale;
using com.renvonix.utils;

namespace com.renvonix.net {
	/// <summary>
	/// Thrown when the user cancels a network operation
	/// </summary>
	public class NetCancelledException : NetException {

		/// <summary>
		/// The base constructor runs first, then this body always throws.
		/// </summary>
		public NetCancelledException(string messageOrResourceID, bool isResourceID) : base(messageOrResourceID, isResourceID) {
			throw new ObsoleteException();
		}

		/// <summary>
		/// Chains to the two-argument constructor, which throws before this body runs, so this body
		/// is never reached.
		/// </summary>
		public NetCancelledException() : this("CORE_USER_CANCELLED", true) {
			throw new ObsoleteException();
		}
	}
}
