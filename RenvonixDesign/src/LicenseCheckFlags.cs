/*
 * Holds the integer codes of license checking: eleven status codes numbered 0 through 10, and
 * three result codes.
 */
namespace com.renvonix.executive
{
	/// <summary>
	/// Summary description for LicenseCheckFlags.
	/// </summary>
	public struct LicenseCheckFlags
	{
		public const int STATUS_OK = 0;
		public const int STATUS_MISSING = 1;
		public const int STATUS_INVALID = 2;
		public const int STATUS_EXPIRED = 3;
		public const int STATUS_RESTRICTION = 4;
		public const int STATUS_REMINDER = 5;
		public const int STATUS_CONFIRMATION = 6;
		public const int STATUS_GRANT_LIMIT_V3 = 7;
		public const int STATUS_GRANT_LIMIT_PRE_V3 = 8;
		public const int STATUS_PRE_V3_KEY = 9;
		public const int STATUS_TAMPER = 10;
		/// <summary>
		/// The result codes are distinct powers of two, so each occupies its own bit.
		/// </summary>
		public const int RESULT_OK = 1;
		public const int RESULT_USE_PREVIOUS = 2;
		public const int RESULT_EXIT = 4;
	}
}
