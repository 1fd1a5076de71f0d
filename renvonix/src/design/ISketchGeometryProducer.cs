/*
 * Geometry producer exposing its source sketch and that sketch's plane.
 */
using com.renvonix.net;
using com.renvonix.geometry;


namespace com.renvonix.design
{
    public interface ISketchGeometryProducer : IGeometryProducer
    {
        IDesignSketch Sketch { get; }
        PlaneXYZ SketchPlane { get; }
    }
}
