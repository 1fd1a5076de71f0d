/*
 * NetException subtype with two reason constants. Its only constructor runs the NetException
 * constructor and then throws ObsoleteException, so only REASON_USER and REASON_OTHER remain
 * usable.
 */
using System;
using ObsoleteException = com.renvonix.utils.ObsoleteException;
using LString = com.renvonix.executive.locale.LString;

namespace com.renvonix.net
{
	
	public class WorkOfflineException:NetException
	{
		
		public const int REASON_USER = 0;
		public const int REASON_OTHER = 1;
		
		public int reason;
		
		public WorkOfflineException(int reason, System.String messageOrResourceID, bool isResourceID):base(messageOrResourceID, isResourceID)
		{
			throw new ObsoleteException();
		}
	}
}
