/*
 * Localized exception that passes the message key MSG_ERROR_HIGHER_FILE_VERSION and two positional
 * arguments to LException.
 */
namespace com.renvonix.repository
{
	using LException = com.renvonix.executive.locale.LException;

	public class HigherVersionException : LException
	{
		public HigherVersionException(object positionalArgument1, object positionalArgument2) : base("MSG_ERROR_HIGHER_FILE_VERSION", positionalArgument1, positionalArgument2)
		{
		}
	}

}
