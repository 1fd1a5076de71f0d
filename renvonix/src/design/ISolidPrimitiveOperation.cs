/*
 * Solid primitive operation that is also a boolean producer, exposing its FigureXYZ.
 */
using com.renvonix.parametrics;
using com.renvonix.net;
using com.renvonix.geometry;

namespace com.renvonix.design
{
    public interface ISolidPrimitiveOperation : ITopologyOperation, IBooleanProducer
    {
                    FigureXYZ Figure { get; }
    }
}
