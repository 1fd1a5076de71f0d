/*
 * Plane producer exposing its sketch source three ways: as an IDesignComponent, as a UV sketch and
 * as an XYZ sketch. AtEnd is a boolean flag.
 */
using System;
using com.renvonix.geometry;
using com.renvonix.net;

namespace com.renvonix.design
{
    public interface ISketchXYZEndPlaneProducer : IGeometryProducer, IRemotePlaneProducerXYZ
    {
                    IDesignComponent SourceDesignSketch { get; }
                    IDesignSketch Source_UV_DesignSketch { get; }
                    sketchXYZ.IDesignSketchXYZ Source_XYZ_DesignSketch { get; }
                    Boolean AtEnd { get; }
    }
}
