/*
 * Integer termination reason codes, from 0 for unknown through 4 for user canceled.
 */
namespace com.renvonix.net
{
	public struct TerminationReason_Fields
	{
		public const int UNKNOWN = 0;
		public const int EXCEPTION = 1;
		public const int CONNECTED_ANOTHER_LOCATION = 2;
		public const int CLOSED_BY_ADMINISTRATOR = 3;
		public const int USER_CANCELED = 4;
	}
}
