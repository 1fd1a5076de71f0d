/*
 * A callback with one argument-free method, signalling that a property was updated.
 */
namespace com.renvonix.engineering
{
	public interface ICustomOrCorePropertyUpdateListener
	{
		void propertyUpdated();
	}
}
