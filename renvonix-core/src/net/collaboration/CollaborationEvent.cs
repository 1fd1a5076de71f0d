/*
 * Declares the abstract, serializable base class for collaboration events.
 */
using System;

namespace com.renvonix.net.collaboration
{
	[System.Serializable]
	public abstract class CollaborationEvent
	{
		/// <summary>
		/// Protected, so only subclasses such as CollaborationStateEvent can construct it.
		/// </summary>
		protected CollaborationEvent()
		{
		}
	}
}
