/*
 * Runtime error that only passes a message or resource ID on to LRuntimeException.
 */
using System;
using com.renvonix.executive.locale;

namespace com.renvonix.utils
{
	
	public class InvalidStateError:LRuntimeException
	{
		public InvalidStateError(System.String messageOrResourceID, bool isResourceID)
			: base(messageOrResourceID, isResourceID)
		{
		}
	}
}
