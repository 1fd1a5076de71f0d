/*
 * Shared integer codes for trim truncation modes, plus −1 defaults for an unset index and
 * parameter.
 */
namespace com.renvonix.engineering
{
	public class TrimConstants
	{
		public const int TRUNCATE_MIDDLE = 0;
		public const int TRUNCATE_END = 1;
		public const int TRUNCATE_START = 2;
		public const int TRUNCATE_WHOLE = 3;
		
		public const int DEFAULT_INDEX = -1;
		public const double DEFAULT_PARAMETER = - 1;
	}
}
