/*
 * Declares an empty sealed class with no fields, properties or methods.
 */
namespace com.renvonix.design
{
	public sealed class AppearancesChangedMarker
	{
	}
}
