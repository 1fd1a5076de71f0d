/*
 * Same two read-only flags as the coincident ray mate, on a distance mate.
 */
using System;
using com.renvonix.net;

namespace com.renvonix.design
{
    public interface IRayDistanceMateOperation : IMateOperation
    {
                    Boolean Aligned { get; }
                    Boolean Oriented { get; }
    }
}
