/*
 * Holds two int constants, SELECT_FACE as 0 and USE_TRIAD as 1.
 */
using com.renvonix.engineering;
using com.renvonix.net;

namespace com.renvonix.design
{
    public struct IPrintabilityManipulator_Fields
    {
        public const int SELECT_FACE = 0;
        public const int USE_TRIAD = 1;
    }
}
