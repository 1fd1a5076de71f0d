/*
 * Three depth choices for a broken-out section, with explicit values 0, 1 and 2.
 */
namespace com.renvonix.drawing
{
    public enum BrokenOutSectionDepthType
    {
        FROM_GEOMETRY = 0,
        THROUGH_ALL = 1,
        FROM_FRONT = 2
    }
}
