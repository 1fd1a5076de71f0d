/*
 * Holds the mode codes 0, 1 and 2 for an equal-distance constraint: equal on figures, horizontal
 * on nodes and vertical on nodes.
 */
using com.renvonix.geometry;
using com.renvonix.engineering;

namespace com.renvonix.constraint
{
    public struct IConstraintEqualDistanceUV_Fields
    {
        public static readonly int EQUAL_CONSTRAINT_ON_FIGURES = 0;
        public static readonly int HORIZONTAL_CONSTRAINT_ON_NODES = 1;
        public static readonly int VERTICAL_CONSTRAINT_ON_NODES = 2;
    };

}
