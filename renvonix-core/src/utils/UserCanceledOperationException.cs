/*
 * Localized runtime exception for a cancelled operation, built from a resource ID, a message or
 * resource ID with a flag, or an inner exception.
 */
using System;
using com.renvonix.executive.locale;

namespace com.renvonix.utils
{
	public class UserCanceledOperationException : LRuntimeException
	{
		public UserCanceledOperationException() : base("CORE_THE_USER_CANCELED_2", true)
		{
		}

		public UserCanceledOperationException(string messageOrResourceID, bool isResourceID) : base(messageOrResourceID, isResourceID)
		{
		}

		public UserCanceledOperationException(Exception exception) : base(exception)
		{
		}
	}
}
