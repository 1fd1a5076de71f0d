/*
 * Runtime exception that passes a message-or-resource-ID string and its isResourceID flag
 * unchanged to LRuntimeException.
 */
namespace com.renvonix.topology
{
	using LRuntimeException = com.renvonix.executive.locale.LRuntimeException;

	public class IntegrityException : LRuntimeException
	{
		public IntegrityException(string messageOrResourceID, bool isResourceID) : base(messageOrResourceID, isResourceID)
		{
		}

	}

}
