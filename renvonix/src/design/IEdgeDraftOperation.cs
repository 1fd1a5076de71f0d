using com.renvonix.topology;
using com.objectspace.jgl;
using com.renvonix.parametrics;

namespace com.renvonix.design
{
    /// <summary>
    /// An edge draft built from edge and face proxies.
    /// </summary>
    public interface IEdgeDraftOperation : IDraftOperation
    {
        /// <summary>
        /// Typed as object because the plane may come from outside the design.
        /// </summary>
        object DirectionPlane { get; }  //RE: This IS external-to-design object because it may not be inside the design.

        Sequence EdgeProxies { get; }

        Sequence FaceProxies { get; }
    }
}
