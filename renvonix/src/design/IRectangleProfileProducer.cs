/*
 * Extends IOffsetAngleProfileProducer with four getters, for width, height, round radius and seam
 * width, each returning an IDoubleParameter.
 */
using com.renvonix.parametrics;

namespace com.renvonix.design
{
    public interface IRectangleProfileProducer : IOffsetAngleProfileProducer
    {
        IDoubleParameter getRectangleWidth();
        IDoubleParameter getRectangleHeight();
        IDoubleParameter getRoundRadius();
        IDoubleParameter getSeamWidth();
    }
}
