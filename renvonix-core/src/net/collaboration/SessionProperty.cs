using System;

namespace com.renvonix.net.collaboration
{
	/// <summary>
	/// Base for session properties, which only subclasses may create.
	/// </summary>
	[Serializable]
	public abstract class SessionProperty
	{
		/// <summary>Protected constructor, so only sub-classes can create instances, but that criteria may be loosened in the future</summary>
		protected SessionProperty()
		{
		}
	}
}
