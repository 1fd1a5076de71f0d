/*
 * Anything holding cached derived data that resetCachedData discards.
 */
namespace com.renvonix.geometry
{
    public interface ICachedData
	{
		void resetCachedData();
	}
}
