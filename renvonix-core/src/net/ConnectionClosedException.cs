/*
 * A network exception for a closed connection, built either from a message or resource ID or by
 * wrapping another exception. Each constructor throws ObsoleteException after the NetException
 * base constructor has run.
 */
using System;
using com.renvonix.net;
using LException = com.renvonix.executive.locale.LException;
using ObsoleteException = com.renvonix.utils.ObsoleteException;

namespace com.renvonix.net
{
	public class ConnectionClosedException : NetException
	{

		public ConnectionClosedException(System.String messageOrResourceID, bool isResourceID) : base(messageOrResourceID, isResourceID)
		{
            throw new ObsoleteException();
		}

        public ConnectionClosedException(System.Exception exception)
            : base(exception)
        {
            throw new ObsoleteException();
        }
	}
}
