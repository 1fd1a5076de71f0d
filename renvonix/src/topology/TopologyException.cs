/*
 * Abstract base for topology errors. Each of its three constructors forwards its arguments
 * unchanged to LRuntimeException: a message or resource ID with its flag, a resource ID with one
 * positional argument, or an inner exception.
 */
using System;
namespace com.renvonix.topology
{
	using LRuntimeException = com.renvonix.executive.locale.LRuntimeException;

	public abstract class TopologyException : LRuntimeException
	{
		public TopologyException(string messageOrResourceID, bool isResourceID) : base(messageOrResourceID, isResourceID)
		{
		}
		public TopologyException(string resourceID, object positionalArgument) : base(resourceID, positionalArgument)
		{
		}
		public TopologyException(Exception exception) : base(exception)
		{
		}
	}

}
