/*
 * Plane info holder for the start or end plane of a sketch path. It accepts a 3D or a 2D sketch,
 * both stored as IDesignComponent. While no sketch is set, only a 3D sketch can be selected. Once
 * one is set, IsTargetedSketchValid decides commit, the status message and HasInvalidSelection.
 */
using com.renvonix.utils;
using com.renvonix.geometry;
using com.renvonix.executive.locale;
using com.renvonix.executive;
using com.renvonix.design.sketchXYZ;

namespace com.renvonix.design
{
    public class SketchXYZEndPlaneInfoHolder : PlaneInfoHolder
    {
        private IMember sketchMember;
        private IDesignComponent designSketch;
        private bool isAtEnd;

        public SketchXYZEndPlaneInfoHolder(IMember sketchMember, IDesignSketchXYZ sketch, bool isAtEnd)
        {
            this.sketchMember = sketchMember;
            this.designSketch = sketch;
            this.isAtEnd = isAtEnd;
        }
        public SketchXYZEndPlaneInfoHolder(IMember sketchMember, IDesignSketch sketch, bool isAtEnd)
        {
            this.sketchMember = sketchMember;
            this.designSketch = sketch;
            this.isAtEnd = isAtEnd;
        }

        /// <summary>
        /// The null check has to come first because IsTargetedSketchValid returns true for a
        /// missing sketch.
        /// </summary>
        public override bool canCommit()
        {
            if (Sketch == null)
                return false;
            else
                return IsTargetedSketchValid;
        }

        /// <summary>
        /// A composite figure counts only with exactly one closed or open figure. A single point is
        /// rejected. Any other figure passes, and a component that is neither sketch type fails.
        /// </summary>
        public bool IsTargetedSketchValid
        {
            get
            {
                IDesignComponent designSketch = Sketch;
                if (designSketch == null)
                    return true;

                if (designSketch is IDesignSketchXYZ)
                {
                    IDesignSketchXYZ designSketchXYZ = (IDesignSketchXYZ)designSketch;
                    FigureXYZ figureXYZ = designSketchXYZ.getFigureXYZ();
                    if (figureXYZ is CompositeFigureXYZ)
                    {
                        if (((CompositeFigureXYZ)figureXYZ).ClosedAndOpenFigures.size() == 1)
                            return true;

                        // not valid, some path is composite, thus there are 2+ closed and open figures.
                        return false;
                    }
                    else if (figureXYZ is NodeXYZ)
                    {
                        // not valid, path is a point.
                        return false;
                    }
                    return true;
                }
                else if (designSketch is IDesignSketch)
                {
                    IDesignSketch designSketch2 = (IDesignSketch)designSketch;
                    // A 2D sketch with complex figures is rejected before its figure is examined.
                    if (designSketch2.hasComplexFigures())
                        return false;
                    FigureUV figure = designSketch2.Figure;
                    if (figure is CompositeFigureUV)
                    {
                        if (((CompositeFigureUV)figure).ClosedAndOpenFigures.size() == 1)
                            return true;

                        // not valid, some path is composite, thus there are 2+ closed and open figures.
                        return false;
                    }
                    else if (figure is NodeUV)
                    {
                        // not valid, path is a point.
                        return false;
                    }
                    return true;
                }

                return false;
            }
        }

        public virtual IDesignComponent Sketch { get { return designSketch; } }
        public virtual IMember SketchMember { get { return sketchMember; } }

        public virtual bool IsAtEnd
        {
            get
            {
                return isAtEnd;
            }
            set
            {
                isAtEnd = value;
            }
        }

        public override bool AngleVisible { get { return false; } }
        public override bool DirectionVisible { get { return false; } }
        public override bool DistanceVisible { get { return false; } }
        public override bool ReverseVisible { get { return false; } }
        public override bool ScaleVisible { get { return true; } }
        public override bool CanSelectAxis { get { return false; } }
        public override bool CanSelectEdge { get { return false; } }
        public override bool CanSelectPlane { get { return false; } }
        public override bool CanSelectCurvedSurface { get { return false; } }
        public override bool CanSelectPoint { get { return false; } }
        /// <summary>
        /// Selection turns off as soon as a sketch is set.
        /// </summary>
        public override bool CanSelectSketchXYZ { get { return Sketch == null; } }
        public override string StatusMessage
        {
            get
            {
                // Order matters: first prompt for a sketch, then report an invalid one, otherwise
                // use the base message.
                if (CanSelectSketchXYZ)
                    return LString.getLocalizedString("MSG_SELECT_SKETCHXYZ");
                if (!IsTargetedSketchValid)
                    return LString.getLocalizedString("MSG_NON_SINGLE_PATH_SKETCH");

                return base.StatusMessage;
            }
        }
        public override bool HasInvalidSelection { get { return !IsTargetedSketchValid; } }

    }
}
