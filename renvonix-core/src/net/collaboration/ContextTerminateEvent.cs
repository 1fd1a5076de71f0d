/*
 * Declares four termination reason codes, 0 to 3, and a reason field. Its constructor always
 * throws ObsoleteException, so no event can be created.
 */
using com.renvonix.utils;

namespace com.renvonix.net.collaboration
{
	public class ContextTerminateEvent : ContextEvent
	{
		public const int VOLUNTARILY = 0;
		public const int DISCONNECTED = 1;
		public const int REMOVED = 2;
		public const int ENDED = 3;
		
		public int reason;
		
		internal ContextTerminateEvent(int reason)
		{
			throw new ObsoleteException();
		}
	}
}
