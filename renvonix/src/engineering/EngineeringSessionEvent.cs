/*
 * Immutable serializable pairing of a session with an untyped event argument.
 */
using System;

namespace com.renvonix.engineering
{
	[Serializable]
	public class EngineeringSessionEvent
	{
		public readonly object argument;
		public readonly IEngineeringSession session;
		
		public EngineeringSessionEvent(IEngineeringSession session, object argument)
		{
			this.session = session;
			this.argument = argument;
		}
	}
}
