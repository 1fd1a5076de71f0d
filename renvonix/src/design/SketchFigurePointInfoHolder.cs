/*
 * Holds the point chosen on a sketch primitive: the member, sketch, primitive id and a parameter
 * value along it.
 */
using com.renvonix.utils;
using com.renvonix.geometry;
using com.renvonix.executive.locale;

namespace com.renvonix.design
{
    public class SketchFigurePointInfoHolder: PointInfoHolder
    {
        private IMember sketchMember;
        private IDesignSketch designSketch;
        private string primitiveId;
        private double parameterValue;

        public SketchFigurePointInfoHolder(IMember sketchMember, IDesignSketch sketch, string primitiveId, double parameterValue)
        {
            this.sketchMember = sketchMember;
            this.designSketch = sketch;
            this.primitiveId = primitiveId;
            this.parameterValue = parameterValue;
        }

        /// <summary>
        /// Requires the member, sketch and primitive id to be non-null; the parameter value is not
        /// checked, so 0 passes.
        /// </summary>
        public override bool canCommit()
        {
            if (sketchMember == null || designSketch == null || primitiveId == null)
                return false;
            return true;
        }

        public virtual string PrimitiveId { get { return primitiveId; } }
        public virtual double ParameterValue { get { return parameterValue; } }
        public virtual IDesignSketch Sketch { get { return designSketch; } }
        public virtual IMember SketchMember { get { return sketchMember; } }
    }
}
