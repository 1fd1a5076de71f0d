/*
 * Point producer whose read-only Target is typed only as object, so callers must cast.
 */
using com.renvonix.geometry;
using com.renvonix.net;

namespace com.renvonix.design
{

    public interface IRayFacePointProducerXYZ : IRemotePointProducerXYZ
    {
                    object Target { get; }
    }



}
