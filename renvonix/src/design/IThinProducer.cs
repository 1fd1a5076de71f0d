/*
 * Thin-wall settings: inside and outside offset parameters, an int gap type and an on flag.
 */
using System;
using com.renvonix.parametrics;
using com.renvonix.net;

namespace com.renvonix.design
{
    public interface IThinProducer
    {
        IDoubleParameter InsideOffset { get; }
        IDoubleParameter OutsideOffset { get; }

        int GapType { get; }

        Boolean Thin { get; }
    }
}
