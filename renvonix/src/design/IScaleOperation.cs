/*
 * Scale operation exposing per-axis scale factor parameters, an about-centroid flag, three
 * mirror-plane flags, a Uniform flag, an int ScaleType and the resulting TransformXYZ.
 */
using System;
using com.renvonix.parametrics;
using com.renvonix.geometry;

namespace com.renvonix.design
{
    public interface IScaleOperation : ITopologyOperation
    {
                    Boolean AboutCentroid { get; }
                    IDoubleParameter ScaleFactorX { get; }
                    IDoubleParameter ScaleFactorY { get; }
                    IDoubleParameter ScaleFactorZ { get; }
                    Boolean IsMirrorXYPlane { get; }
                    Boolean IsMirrorYZPlane { get; }
                    Boolean IsMirrorZXPlane { get; }
                    Boolean Uniform { get; }
                    int ScaleType { get; }
                    /// <summary>
                    /// Resolved transform, read alongside the parameters above rather than passed
                    /// in.
                    /// </summary>
                    TransformXYZ ScaleOperationTransform { get; }
    }
}
