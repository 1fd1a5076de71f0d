/*
 * Counterpart to TerminatedEvent with the same public reason and exception fields. All three
 * constructors and ToString throw ObsoleteException, so no instance can be created or printed.
 */
using System;
using ObsoleteException = com.renvonix.utils.ObsoleteException;
using LString = com.renvonix.executive.locale.LString;

namespace com.renvonix.net
{
	
	public class TerminatingEvent:TerminationReason
	{
		
		public int reason;
		public NetException exception;
		
		public TerminatingEvent(NetException exception)
		{
			throw new ObsoleteException();
		}
		
		public TerminatingEvent()
		{
			throw new ObsoleteException();
		}
		
		public TerminatingEvent(int reason, NetException exception):base()
		{
			throw new ObsoleteException();
		}
		
		public override System.String ToString()
		{
			throw new ObsoleteException();
		}
	}
}
