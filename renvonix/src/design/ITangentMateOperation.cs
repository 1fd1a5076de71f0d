/*
 * Mate operation that adds a single int TangentFlag.
 */
using com.renvonix.net;

namespace com.renvonix.design
{
    public interface ITangentMateOperation : IMateOperation
    {
                    int TangentFlag { get; }
    }
}
