/*
 * A network exception that carries a numeric reason code and an optional argument explaining why a
 * connection request was refused. The reason codes are public constants from 0 to 7.
 */
using System;
using NetException = com.renvonix.net.NetException;
using LException = com.renvonix.executive.locale.LException;
using com.renvonix.net;
using ObsoleteException = com.renvonix.utils.ObsoleteException;

namespace com.renvonix.net
{
	
	/// <summary> Exception thrown when a peer manager rejects a connection request.</summary>
    public class ConnectionRejectedException : NetException
	{
		private const long serialVersionUID = - 7432540967305798686L;

		public int reasonCode;
		public System.String reasonArgument;
		
		/// <summary>
		/// The reason codes run from 0 to 7 with no gaps, so a new code needs a value not already
		/// used here.
		/// </summary>
		public const int REASON_MINIMUM_VERSION = 0;
		public const int REASON_MAXIMUM_VERSION = 1;
		public const int REASON_CLIENT_BLOCKED = 2;
		public const int REASON_DOMAIN_BLOCKED = 3;
		public const int REASON_CLIENT_SECRET = 4;
		public const int REASON_DOMAIN_SECRET = 5;
		public const int REASON_AUTHENTICATION_REQUIRED = 6;		
		public const int REASON_CLIENT_UNKNOWN = 7;

		
		public ConnectionRejectedException(int reasonCode, System.String reasonArgument, System.String messageOrResourceID, bool isResourceID) : base(messageOrResourceID, isResourceID)
		{
            throw new ObsoleteException();
		}
		
		/// <summary>
		/// This works like the four-argument form but has no reason argument. The NetException base
		/// constructor runs before this body throws ObsoleteException.
		/// </summary>
		public ConnectionRejectedException(int reasonCode, System.String messageOrResourceID, bool isResourceID) : base(messageOrResourceID, isResourceID)
		{
            throw new ObsoleteException();
		}
	}
}
