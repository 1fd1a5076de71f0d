/*
 * Mate operation exposing two read-only flags, Aligned and Oriented, beyond IMateOperation.
 */
using System;
using com.renvonix.net;

namespace com.renvonix.design
{
    public interface IRayCoincidentMateOperation : IMateOperation
    {
                    Boolean Aligned { get; }
                    Boolean Oriented { get; }
    }
}
