/*
 * Center mark contract that gives its UV figure and a copy method returning the same interface.
 */
namespace com.renvonix.drawing
{
    public interface ICenterMarkMaker
    {
        com.renvonix.geometry.FigureUV Figure { get; }
        ICenterMarkMaker copy();
    }
}
