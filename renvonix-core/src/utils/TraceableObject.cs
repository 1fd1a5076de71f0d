/*
 * A serializable base class with no state and an empty finalizer.
 */
using System;

namespace com.renvonix.utils
{
	
	[Serializable()]
	public class TraceableObject
	{
		public TraceableObject() {}
		~TraceableObject() { }
	}
}
