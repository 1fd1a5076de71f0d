/*
 * Static helpers that treat a long as a bit set, testing, setting and clearing bits in place
 * through ref arguments.
 */
namespace com.renvonix.design
{
    public class FlagsHelper
    {
        public static bool isSet(long flags, long checkBits)
        {
            // Every bit in checkBits must be set, so a zero mask always returns true.
            return ((flags & checkBits) == checkBits);
        }
        public static void set(ref long flags, long setBits)
        {
            flags |= setBits;
        }
        public static void clearBit(ref long flags, long clearBits)
        {
            flags &= ~clearBits;
        }
        public static void clear(ref long flags)
        {
            flags = 0;
        }
    }
}
