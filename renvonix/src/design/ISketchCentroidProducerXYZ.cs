using com.renvonix.geometry;
using com.renvonix.net;
using com.renvonix.parametrics;

namespace com.renvonix.design
{

    /** A producer of XYZ points that are on the sketch being produced.
    */
    public interface ISketchCentroidProducerXYZ : IRemotePointProducerXYZ
    {
                    /// <summary>
                    /// The centroid of the sketch, and its critical points in the order their
                    /// producers are sorted.
                    /// </summary>
                    PointXYZ Centroid { get; }
                    com.objectspace.jgl.Sequence CriticalPoints { get; }
    }



}
