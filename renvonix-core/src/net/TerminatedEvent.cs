/*
 * Event type that cannot be used. Every constructor chains to the two-argument one, which throws
 * ObsoleteException, and ToString throws as well.
 */
using System;
using ObsoleteException = com.renvonix.utils.ObsoleteException;
using LString = com.renvonix.executive.locale.LString;

namespace com.renvonix.net
{
	
	public class TerminatedEvent:NetEvent, TerminationReason
	{
		
		public int reason;
		public NetException exception;
		
		/// <summary>
		/// Chains with reason 1 here and with 0 in the no-argument form; neither value is stored
		/// before the throw.
		/// </summary>
		public TerminatedEvent(NetException exception):this(1, exception)
		{
		}
		
		public TerminatedEvent():this(0, null)
		{
		}
		
		public TerminatedEvent(int reason):this(reason, null)
		{
		}
		
		public TerminatedEvent(int reason, NetException exception):base()
		{
			throw new ObsoleteException();
		}
		
		public override System.String ToString()
		{
			throw new ObsoleteException();
		}
	}
}
