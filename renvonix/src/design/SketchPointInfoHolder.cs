/*
 * Abstract base that stores a sketch and its plane for point info holders and hides the angle and
 * distance inputs; the plane is marked NonSerialized.
 */
using System;
using com.renvonix.utils;
using com.renvonix.geometry;
using com.renvonix.executive.locale;
using com.renvonix.executive;

namespace com.renvonix.design
{
    /// <summary>
    /// An abstract base class for point info holders that are based on a sketch.
    /// </summary>
    public abstract class SketchPointInfoHolder : PointInfoHolder
    {
        public SketchPointInfoHolder(IDesignSketch sketch, PlaneXYZ sketchPlane)
        {
            this.sketch = sketch;
            this.sketchPlane = sketchPlane;
        }
        public override bool AngleVisible { get { return false; } }
        public override bool DistanceVisible { get { return false; } }
        public virtual IDesignSketch Sketch { get { return sketch; } }
        public virtual PlaneXYZ SketchPlane { get { return sketchPlane; } }
        private IDesignSketch sketch;
        [NonSerialized]
        private PlaneXYZ sketchPlane;
    }
}
