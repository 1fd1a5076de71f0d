/*
 * Sheet metal settings held as parameters: five doubles, an integer relief type and a minimum rip
 * width, plus a list of all of them.
 */
using com.renvonix.parametrics;
using com.renvonix.topology;
using com.objectspace.jgl;

namespace com.renvonix.design
{
    public interface ISheetMetalAnchor
    {
        IDoubleParameter Thickness { get; }
        IDoubleParameter MinimumBendRadius { get; }
        IDoubleParameter GlobalBendRadius { get; }
        IDoubleParameter BendReliefWidth { get; }
        IDoubleParameter BendReliefDepth { get; }
        IDoubleParameter KFactor { get; }
        IIntegerParameter BendReliefType { get; }
        /// <summary>
        /// Untyped jgl Sequence, so element types are not checked at compile time.
        /// </summary>
        Sequence AllParameters { get; }
        IDoubleParameter MinimumRipWidth { get; }
        /// <summary>
        /// Declared with no arguments or result; it works only through implementation state.
        /// </summary>
        void setupParameters();
    }
}
