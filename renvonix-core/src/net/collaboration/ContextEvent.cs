/*
 * Declares the abstract, stateless base type for context events.
 */
namespace com.renvonix.net.collaboration
{
	public abstract class ContextEvent
	{
		/// <summary>
		/// Protected, so only subclasses can construct it.
		/// </summary>
		protected ContextEvent()
		{
		}
	}
}
