/*
 * Both constructors pass their arguments to the LException base, which runs first, and then throw
 * ObsoleteException. No instance can be created.
 */
using System;

using com.renvonix.executive.locale;
using com.renvonix.utils;

namespace com.renvonix.net.collaboration
{
	public class ReplicationException:LException
	{
		internal ReplicationException(System.String messageOrResourceID, bool isResourceID):base(messageOrResourceID, isResourceID)
		{
			throw new ObsoleteException();
		}
		
		internal ReplicationException(System.Exception innerException):base(innerException)
		{
			throw new ObsoleteException();
		}
	}
}
