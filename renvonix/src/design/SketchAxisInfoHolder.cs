/*
 * Abstract base that stores a sketch and its plane for axis info holders and hides the angle and
 * distance inputs; the plane is marked NonSerialized while the sketch is not.
 */
using System;
using com.renvonix.utils;
using com.renvonix.geometry;
using com.renvonix.topology;
using com.objectspace.jgl;
using com.renvonix.executive.locale;

namespace com.renvonix.design
{
    /// <summary>
    /// An abstract base class for axis info holders that are based on a sketch.
    /// </summary>
    public abstract class SketchAxisInfoHolder : AxisInfoHolder
    {
        public SketchAxisInfoHolder(IDesignSketch sketch, PlaneXYZ sketchPlane)
        {
            this.sketch = sketch;
            this.sketchPlane = sketchPlane;
        }
        public override bool AngleVisible { get { return false; } }
        public override bool DistanceVisible { get { return false; } }
        public virtual IDesignSketch Sketch{ get{ return sketch; }}
        public virtual PlaneXYZ SketchPlane { get { return sketchPlane; } }
        private IDesignSketch sketch;
        [NonSerialized]
        private PlaneXYZ sketchPlane;
    }
}
