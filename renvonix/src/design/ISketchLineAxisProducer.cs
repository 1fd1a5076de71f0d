using com.renvonix.engineering;
using com.renvonix.geometry;
using com.renvonix.net;

namespace com.renvonix.design
{

    /// <summary>
    /// Produces an AxisXYZ from an IBlockPrimitive that is a line(s) in a sketch
    /// </summary>
    public interface ISketchLineAxisProducer : IRemoteAxisProducerXYZ
    {
                    /// <summary>
                    /// The line primitive the axis is taken from.
                    /// </summary>
                    IBlockPrimitive Primitive { get; }
    }
}
