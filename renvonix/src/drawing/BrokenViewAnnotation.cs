/*
 * Draws a broken-view annotation: two parallel break lines across an owner view's expanded
 * bounding box, with the band between them cut out of the view. Each line sits at a signed offset
 * from the box centroid along CtlLineDirection. getIntersectionLine cuts a long section line down
 * to the box, generateBrokenViewFigure styles it, and generateClippers closes each styled line
 * into a region for the part of the view kept on that side. The far part is shifted by
 * ViewClipper2Offset so the two parts end up BrokenViewWidth apart. calculateProjectedRegion
 * caches the axis extents behind a flag that resetCalculateProjectedRegion clears. ViewBoundingBox
 * reads the owner view's extents, so an owner view has to be set before geometry is requested.
 */
using System;
using com.renvonix.engineering;
using com.renvonix.utils;
using com.renvonix.geometry;
using Sequence = com.objectspace.jgl.Sequence;
using Array = com.objectspace.jgl.Array;
using com.objectspace.jgl;
using com.renvonix.drawing;

namespace com.renvonix.drawing
{
    /// <summary>
    /// The annotation's own figure and text are empty; its lines come from OverriddenLeaderFigure
    /// and its cutting of the view from getClipperSet.
    /// </summary>
    public class BrokenViewAnnotation : Annotation
    {

        /// <summary>
        /// Values for BrokenViewStyle, read by generateBrokenViewFigure; any other value yields an
        /// empty figure because its switch has no default.
        /// </summary>
        public const int STYLE_LINE = 0;

        public const int STYLE_ZIG = 1;

        public const int STYLE_CURVE = 2;

        private int brokenViewStyle;
        private double brokenViewWidth;
        private AngleUV brokenViewAngle = AngleUV.ZERO;
        /// <summary>
        /// Signed distances of the first and second break lines from the box centroid along
        /// CtlLineDirection; initBreakerParameter places them at minus and plus half the gap width.
        /// </summary>
        private double figure1Offset;
        private double figure2Offset;
        private IDrawingView ownerView;
        /// <summary>
        /// Extents of the bounding box from its centroid along CtlLineDirection and along the
        /// perpendicular SectionLineDirection, filled by calculateProjectedRegion; they bound
        /// constrained offsets and size the long section and clipping lines.
        /// </summary>
        private double maxDistanceInCtlDirection;
        private double minDistanceInCtlDirection;
        private double maxDistanceInCtlVerticalDirection;
        private double minDistanceInCtlVerticalDirection;
        /// <summary>
        /// True once calculateProjectedRegion has filled the extents; callers recompute only while
        /// it is false.
        /// </summary>
        private bool hasTranformedBoundingBoxBeingSet;
        /// <summary>
        /// Percentages by which ViewBoundingBox grows the owner view's tight extents: the smaller
        /// one for projected views, the larger otherwise.
        /// </summary>
        private const double PHL_VIEW_EXTENTS_EXPANSION_FACTOR = 0.001;
        private const double FHL_VIEW_EXTENTS_EXPANSION_FACTOR = 0.05;

        //When we split the clipper wee need a clipping region bigger than our visibility region
        // because the splitter function requires it for non-SingleCP implementation
        private const double CLIPPING_REGION_EXPANSION_FACTOR = 4;

        /// <summary>
        /// Parametric trim of each break line. The pair start 1, end 0 means untrimmed;
        /// getIntersectionLine reads any other pair as the points to keep along the full line.
        /// </summary>
        private double intersectionLine1StartParam = 1;
        private double intersectionLine2StartParam = 1;
        private double intersectionLine1EndParam = 0;
        private double intersectionLine2EndParam = 0;

        /// <summary>
        /// setOwnerView runs first so initBreakerParameter can lay down defaults from the view; the
        /// given style, width and angle then override them. A changed angle recomputes the extents
        /// and resets the offsets if a line no longer crosses the box.
        /// </summary>
        public BrokenViewAnnotation(AnnotationOptions annotationOptions, EntityHeaderProperties headerProperties,
            int style, double width, AngleUV angle, IDrawingView ownerView) : this(annotationOptions, headerProperties)
        {
            if (ownerView != null)
                setOwnerView(ownerView, true);

            BrokenViewStyle = style;
            BrokenViewWidth = width;
            BrokenViewAngle = angle;
        }

        public BrokenViewAnnotation(AnnotationOptions annotationOptions, EntityHeaderProperties headerProperties)
            : base(annotationOptions, headerProperties)
        {
        }

        /// <summary>
        /// Assigning an equal angle does nothing. A new angle recomputes the axis extents when
        /// there is an owner view, then resetFigureOffsets checks that both lines still cross the
        /// box.
        /// </summary>
        public virtual AngleUV BrokenViewAngle
        {
            get
            {
                return this.brokenViewAngle;
            }
            set
            {
                if (!this.brokenViewAngle.Equals(value))
                {
                    this.brokenViewAngle = value;
                    if (ownerView != null)
                        calculateProjectedRegion();
                    resetFigureOffsets();
                }
            }
        }

        public virtual int BrokenViewStyle
        {
            get
            {
                return this.brokenViewStyle;
            }
            set
            {
                this.brokenViewStyle = value;
            }
        }

        public virtual double BrokenViewWidth
        {
            get
            {
                return this.brokenViewWidth;
            }
            set
            {
                // Negative widths are stored as 0.
                if (value < 0)
                {
                    value = 0;
                }
                this.brokenViewWidth = value;
            }
        }

        public override object Clone()
        {
            // The constructor re-runs the default layout, so the offsets are written back
            // afterwards without the range check and the trim parameters are copied over.
            BrokenViewAnnotation clone = new BrokenViewAnnotation(this.AnnotationOptionsInternal, this.HeaderProperties,
                this.brokenViewStyle, this.brokenViewWidth, this.brokenViewAngle, ownerView);
            clone.setFigure1Offset(this.figure1Offset, false);
            clone.setFigure2Offset(this.figure2Offset, false);
            clone.setVisibilityBounds(this.intersectionLine1StartParam, this.intersectionLine1EndParam,
                this.intersectionLine2StartParam, this.intersectionLine2EndParam);
            return clone;
        }

        public override Annotation copyTransform(Sequence roots, PointXYZ shoulder)
        {
            // The copy takes this annotation's style, width, angle and owner view, but its offsets
            // and trims come from the defaults rather than from this instance.
            return new BrokenViewAnnotation(getAnnotationOptions(), this.HeaderProperties.copy(),
                BrokenViewStyle, BrokenViewWidth, BrokenViewAngle, getOwnerView());
        }

        public virtual CompositeFigureUV getFigure1(bool forDisplay)
        {
            // Also moves the anchor point to the start of the first break line; an empty figure is
            // returned when that line misses the box.
            LineUV intersectionLine = getIntersectionLine(true, forDisplay);
            if (intersectionLine == null)
            {
                return new CompositeFigureUV();
            }
            setAnchorPoint(intersectionLine.Start.asXYZ());
            return generateBrokenViewFigure(intersectionLine);
        }

        public virtual CompositeFigureUV getFigure2(bool forDisplay)
        {
            LineUV intersectionLine = getIntersectionLine(false, forDisplay);
            return intersectionLine == null ? new CompositeFigureUV()
                : generateBrokenViewFigure(intersectionLine);
        }

        public FigureUV getBoundingFigure()
        {
            // Outline of the band between the two unstyled break lines, joined end to end and
            // start to start; empty unless both lines exist.
            CompositeFigureUV @ret = new CompositeFigureUV();

            LineUV f1 = getIntersectionLine(true, false);
            LineUV f2 = getIntersectionLine(false, false);

            if (f1 != null && f2 != null)
            {
                @ret.addFigure(f1);
                @ret.addFigure(new LineUV(f1.End, f2.End));
                @ret.addFigure(f2);
                @ret.addFigure(new LineUV(f2.Start, f1.Start));
            }

            return @ret;
        }

        public virtual Sequence getClipperSet()
        {
            return generateClippers();
        }

        public virtual double getFigure1Offset()
        {
            return figure1Offset;
        }

        public virtual double getFigure2Offset()
        {
            return figure2Offset;
        }

        public LineUV getIntersectionLine(bool first, bool forDisplay = false)
        {
            // Builds a section line at the chosen offset that overshoots the box, keeps the
            // segment between its first two intersections with the box, and returns null when
            // there are fewer than two.
            if (!hasTranformedBoundingBoxBeingSet)
                calculateProjectedRegion();
            RectangleUV rect = this.ViewBoundingBox;
            LineUV line = getSectionLineAtCtlPoint(rect, first ? getFigure1Offset() : getFigure2Offset() );
            Sequence @is = line.getIntersections(rect);
            if (@is.size() < 2)
            {
                return null;
            }
            LineUV ret = new LineUV((PointUV)@is.at(0), (PointUV)@is.at(1));
            // The intersection points may come in either order; reversing when the segment points
            // against the section line keeps the starts and ends of both break lines on the same
            // side, which getBoundingFigure relies on.
            if (ret.Angle.asVector().dotProduct(line.Angle.asVector()) < 0)
            {
                ret.reverse();
            }

            //This will cover when we locate manually the end points
            //this allows partial ctl lines
            double param1, param2;
            if ((first && (intersectionLine1StartParam != 1 || intersectionLine1EndParam != 0)) ||
                (!first && (intersectionLine2StartParam != 1 || intersectionLine2EndParam != 0)))
            {
                // Trimmed line: the stored parameters pick points along the full segment. A
                // segment from (0,0) to (100,0) with params 0.2 and 0.8 gives p1 (20,0) and p2
                // (80,0) before the extension below.
                param1 = first ? intersectionLine1StartParam : intersectionLine2StartParam;
                param2 = first ? intersectionLine1EndParam : intersectionLine2EndParam;
            }
            //otherwise, if first time, we are going to cvover the whole ctl
            else if (ownerView != null && !ownerView.IsProjected && forDisplay)
            {
                // Untrimmed line on a non-projected view, requested for display: the whole
                // segment, 0 to 1, gets the same outward extension.
                param1 = 0;
                param2 = 1;
            }
            else
            {
                // In every other case the full segment is returned without extension.
                return ret;
            } 

            var p1 = ret.getParametricPoint(param1);
            var p2 = ret.getParametricPoint(param2);

            //We need to offset this, is not coming from breaks
            double breakOffset = ownerView.getDetailingOptions().brokenViewAnnotationOffset;
            // Each end is pushed outward along the line by the detailing option
            // brokenViewAnnotationOffset; with an offset of 2, the trimmed example becomes (18,0)
            // to (82,0).
            var shiftVector = ret.asVector().normalize();

            p1 = p1.offset(shiftVector.reverse().scale(breakOffset));
            p2 = p2.offset(shiftVector.scale(breakOffset));

            ret = new LineUV(p1, p2);

            return ret;
        }

        public virtual double getNewFigureOffset(PointUV currentPosition)
        {
            // Signed distance of a point from the box centroid along CtlLineDirection, in the form
            // setFigure1Offset and setFigure2Offset take. With centroid (0,0), direction (0,1) and
            // point (3,7), the result is 7.
            PointUV centroid = ViewBoundingBox.Centroid;
            return CtlLineDirection.dotProduct(getNewMovingVector(currentPosition, centroid));
        }

        public virtual VectorUV getNewMovingVector(PointUV currentPosition, PointUV center)
        {
            return new VectorUV(currentPosition.u - center.u, currentPosition.v - center.v);
        }

        public virtual IDrawingView getOwnerView()
        {
            return ownerView;
        }

        public Sequence getTrimmedIntersectionLineParams()
        {
            Array ret = new Array();
            ret.add(intersectionLine1StartParam);
            ret.add(intersectionLine1EndParam);
            ret.add(intersectionLine2StartParam);
            ret.add(intersectionLine2EndParam);
            return ret;
        }

        /// <summary>
        /// Test whether this BrekenViewAnnotation has overridden LeaderFigure.
        /// </summary>
        public override bool hasOverriddenLeaderFigure()
        {
            // Always true, pairing with OverriddenLeaderFigure below.
            return true;
        }

        public virtual bool isParallelBreak(BrokenViewAnnotation brokenViewAnnotation)
        {
            // Compares only the first break line of each annotation; the result is false when
            // either line misses its box.
            LineUV intersect1 = getIntersectionLine(true, false);
            LineUV intersect2 = brokenViewAnnotation.getIntersectionLine(true, false);
            return intersect1 != null && intersect2 != null && intersect1.isParallel(intersect2);
        }

        /// <summary>
        /// Each styled break line is moved into view space, clipped by the owner view's clipper set
        /// (which is given this annotation), and moved back to sheet space. The copies keep these
        /// transforms off the figures returned by getFigure1 and getFigure2.
        /// </summary>
        public override CompositeFigureUV OverriddenLeaderFigure
        {
            get
            {
                if (getOwnerView() == null)
                {
                    return new CompositeFigureUV();
                }
                if (!hasTranformedBoundingBoxBeingSet)
                    calculateProjectedRegion();
                FigureUV figure1 = getFigure1(true);
                FigureUV figure2 = getFigure2(true);
                if (figure1 == null || figure2 == null)
                {
                    return new CompositeFigureUV();
                }
                CompositeFigureUV fig = new CompositeFigureUV();
                TransformUV viewToSheet = ownerView.viewToSheet();
                TransformUV sheetToView = viewToSheet.invert();

                FigureUV localFigure1 = figure1.copy();
                FigureUV localFigure2 = figure2.copy();

                Sequence clips = ownerView.getClipperSet(false, false, this);

                localFigure1.applyTransform(sheetToView);
                localFigure1 = localFigure1.clipByFigureSet(clips);
                localFigure1.applyTransform(viewToSheet);

                localFigure2.applyTransform(sheetToView);
                localFigure2 = localFigure2.clipByFigureSet(clips);
                localFigure2.applyTransform(viewToSheet);

                // The second line is translated by the same offset as the second clipper, so it
                // stays at the edge of the shifted part of the view.
                TransformUV t = TransformUV.newTranslation(ViewClipper2Offset.asPoint());
                localFigure2.applyTransform(t);

                fig.addFigure(localFigure1);
                fig.addFigure(localFigure2);
                return fig;
            }
        }

        public virtual void resetCalculateProjectedRegion()
        {
            // Clears the cache flag so the next geometry request recomputes the axis extents.
            this.hasTranformedBoundingBoxBeingSet = false;
        }

        public virtual void resetVisibilityBounds()
        {
            intersectionLine1StartParam = 1;
            intersectionLine1EndParam = 0;
            intersectionLine2StartParam = 1;
            intersectionLine2EndParam = 0;
        }

        public virtual void scaleBy(double scalingComponent)
        {
            // Offsets scale with the view; the extents are recomputed lazily once the flag is
            // cleared.
            figure1Offset *= scalingComponent;
            figure2Offset *= scalingComponent;
            resetCalculateProjectedRegion();
        }

        public virtual void setFigure1Offset(double offset, bool applyConstraint)
        {
            if (applyConstraint)
            {
                // With the constraint, an offset is kept only if it lies strictly between the
                // extents along CtlLineDirection, and is otherwise ignored. With extents of -50
                // and 50, 49.9 is taken but 50 and 60 are not.
                if (offset > minDistanceInCtlDirection && offset < maxDistanceInCtlDirection)
                    figure1Offset = offset;
            }
            else
            {
                figure1Offset = offset;
            }
        }

        public virtual void setFigure2Offset(double offset, bool applyConstraint)
        {
            if (applyConstraint)
            {
                if (offset > minDistanceInCtlDirection && offset < maxDistanceInCtlDirection)
                    figure2Offset = offset;
            }
            else
            {
                figure2Offset = offset;
            }
        }

        public virtual void setOwnerView(IDrawingView ownerView, bool initParam)
        {
            this.ownerView = ownerView;
            // The extents are recomputed only if not already cached; then style, width, angle and
            // offsets are reset through initBreakerParameter.
            if (initParam)
            {
                if(!hasTranformedBoundingBoxBeingSet)
                    calculateProjectedRegion();
                initBreakerParameter();
            }
        }

        public virtual void setVisibilityBounds(double intersectionLine1StartParam,
            double intersectionLine1EndParam, double intersectionLine2StartParam, double intersectionLine2EndParam)
        {
            this.intersectionLine1StartParam = intersectionLine1StartParam;
            this.intersectionLine1EndParam = intersectionLine1EndParam;
            this.intersectionLine2StartParam = intersectionLine2StartParam;
            this.intersectionLine2EndParam = intersectionLine2EndParam;
        }

        protected internal override FigureUV AnnotationFigure
        {
            // This annotation has no figure or text of its own; both return empty.
            get { return new CompositeFigureUV(); }
        }

        protected internal override Sequence createTextObjects()
        {
            return new Array();
        }

        private void calculateProjectedRegion()
        {
            // Projects the four corners of the expanded box onto axes through its centroid, in
            // both senses of CtlLineDirection and SectionLineDirection, and keeps the largest
            // distance on each. A box with a NaN size returns early with the flag still false, so
            // a later call retries.
            RectangleUV viewBoundingBox = this.ViewBoundingBox;

            if (double.IsNaN(viewBoundingBox.Width) || double.IsNaN(viewBoundingBox.Height))
            {
                return;
            }

            this.hasTranformedBoundingBoxBeingSet = true;
            VectorUV localY = CtlLineDirection;
            VectorUV localX = SectionLineDirection;
            PointUV center = viewBoundingBox.Centroid;

            AxisUV axisUp = new AxisUV(center, localY);
            AxisUV axisDown = new AxisUV(center, localY.reverse());
            AxisUV axisRight = new AxisUV(center, localX);
            AxisUV axisLeft = new AxisUV(center, localX.reverse());

            // These start far below any real distance, so the first corner always replaces them.
            double maxUp = -1.0E+9;
            double maxDown = -1.0E+9;
            double maxRight = -1.0E+9;
            double maxLeft = -1.0E+9;

            PointUV[] points = viewBoundingBox.asPoints();
            for (int i = 0; i < points.Length; i++)
            {
                double distanceUp = axisUp.getPointProjection(points[i]).distance(center);
                double distanceDown = axisDown.getPointProjection(points[i]).distance(center);
                double distanceRight = axisRight.getPointProjection(points[i]).distance(center);
                double distanceLeft = axisLeft.getPointProjection(points[i]).distance(center);

                if (distanceUp > maxUp)
                    maxUp = distanceUp;

                if (distanceDown > maxDown)
                    maxDown = distanceDown;

                if (distanceRight > maxRight)
                    maxRight = distanceRight;

                if (distanceLeft > maxLeft)
                    maxLeft = distanceLeft;
            }

            // The min fields take the negated down and left maxima, so a box reaching 50 each way
            // along the ctl axis gives max 50 and min -50.
            this.maxDistanceInCtlDirection = maxUp;
            this.minDistanceInCtlDirection = -maxDown;
            this.maxDistanceInCtlVerticalDirection = maxRight;
            this.minDistanceInCtlVerticalDirection = -maxLeft;

        }

        private VectorUV CtlLineDirection
        {
            get
            {
                // Unit vector of BrokenViewAngle: the direction along which the lines are offset
                // and the view is split.
                return BrokenViewAngle.asVector().normalize();
            }
        }

        private CompositeFigureUV generateBrokenViewFigure(LineUV intersectionLine)
        {
            CompositeFigureUV result = new CompositeFigureUV();
            switch (brokenViewStyle)
            {
                case STYLE_LINE:
                    {
                        result.addFigure(intersectionLine);
                        break;
                    }
                case STYLE_ZIG:
                    {
                        PointUV P0 = intersectionLine.Start;
                        PointUV P5 = intersectionLine.End;
                        AngleUV offset = intersectionLine.Angle;
                        // Zig style splits the line into eighths. P1 sits at 2/8 and P4 at 6/8 of
                        // the length, and P2 and P3 step to opposite sides, giving a Z in the
                        // middle.
                        double segmentSpacing = intersectionLine.getLength() / 8.0;
                        PointUV P1 = P0.getRadialPoint(offset, segmentSpacing * 2);
                        PointUV P4 = P0.getRadialPoint(offset, segmentSpacing * 6);

                        double maximumWidthOfZ = BrokenViewWidth;
                        double halfSegmentSpacing = segmentSpacing / 2.0;
                        // The step is half a segment when that is less than the width, otherwise
                        // three quarters of the width. A length of 80 gives segments of 10, so a
                        // width of 12 gives a step of 5 and a width of 4 gives 3.
                        double zWidth = halfSegmentSpacing < maximumWidthOfZ ? halfSegmentSpacing
                            : maximumWidthOfZ * 0.75;

                        PointUV P2 = P1.getRadialPoint(offset.subtract(AngleUV.HALF_PI), zWidth);
                        PointUV P3 = P4.getRadialPoint(offset.add(AngleUV.HALF_PI), zWidth);

                        result.addFigure(new LineUV(P0, P1));
                        result.addFigure(new LineUV(P1, P2));
                        result.addFigure(new LineUV(P2, P3));
                        result.addFigure(new LineUV(P3, P4));
                        result.addFigure(new LineUV(P4, P5));
                        break;
                    }
                case STYLE_CURVE:
                    {
                        // Curve style pushes the quarter point to one side and the three-quarter
                        // point to the other by a sixteenth of the length, so the spline through
                        // five points bends into an S; a length of 160 gives a bulge of 10.
                        PointUV P0 = intersectionLine.Start;
                        PointUV P6 = intersectionLine.End;
                        PointUV P2 = intersectionLine.Centroid;

                        PointUV P1 = new PointUV((P0.u + P2.u) / 2, (P0.v + P2.v) / 2);
                        P1 = P1.getRadialPoint(intersectionLine.Angle.add(AngleUV.HALF_PI),
                            intersectionLine.getLength() / 16.0);

                        PointUV P3 = new PointUV((P2.u + P6.u) / 2, (P2.v + P6.v) / 2);
                        P3 = P3.getRadialPoint(intersectionLine.Angle.subtract(AngleUV.HALF_PI),
                            intersectionLine.getLength() / 16.0);

                        result.addFigure(new SplineUV(new[] { P0, P1, P2, P3, P6 }));
                        break;
                    }
            }
            return result;
        }

        private Sequence generateClippers()
        {
            // Builds one closed region per break line, covering the part of the view kept on that
            // line's side, and wraps the two regions as view clippers.
            if (!hasTranformedBoundingBoxBeingSet)
                calculateProjectedRegion();
            CompositeFigureUV comp1 = new CompositeFigureUV();
            CompositeFigureUV comp2 = new CompositeFigureUV();
            RectangleUV viewBoundingBox = this.ViewBoundingBox;

            //CRecteangle regions clipping
            double clippingRegionLength = (maxDistanceInCtlDirection - minDistanceInCtlDirection) * CLIPPING_REGION_EXPANSION_FACTOR;
            // The outer edges sit four times the ctl extent beyond each line, away from the gap,
            // before figure 1 and after figure 2; extents of -50 and 50 put them 400 out.
            var lineUp = getSectionLineAtCtlPoint(viewBoundingBox, getFigure1Offset() - clippingRegionLength);
            var lineDown = getSectionLineAtCtlPoint(viewBoundingBox, getFigure2Offset() + clippingRegionLength);

            var cfg1 = getFigure1(false);
            var cfg2 = getFigure2(false);

            if (!cfg1.Figures.isEmpty())
            {
                var fig = getIntersectionLine(true, false);
                // The outer edge's endpoints are projected onto the unstyled break line. The path
                // then runs from the styled line's last point out to the outer edge, across it and
                // back to the styled line's first point, closing the loop.
                var proA = fig.getProjection(lineUp.End);  //end
                var proB = fig.getProjection(lineUp.Start);//start

                comp1.addFigure(cfg1);
                //new figures ensure path closing for the clipper
                comp1.addFigure(new LineUV(((FigureUV)(cfg1.Figures.back())).End, proA));
                comp1.addFigure(new LineUV(proA, lineUp.End));
                comp1.addFigure(lineUp);//a ctl
                comp1.addFigure(new LineUV(lineUp.Start, proB));
                comp1.addFigure(new LineUV(proB, ((FigureUV)(cfg1.Figures.front())).Start));
            }

            if (!cfg2.Figures.isEmpty())
            {
                // Same path on the far side of the gap, using the outer edge beyond figure 2.
                var fig = getIntersectionLine(false, false);
                var proA = fig.getProjection(lineDown.End);
                var proB = fig.getProjection(lineDown.Start);

                comp2.addFigure(cfg2);
                comp2.addFigure(new LineUV(((FigureUV)(cfg2.Figures.back())).End, proA));
                comp2.addFigure(new LineUV(proA, lineDown.End));
                comp2.addFigure(lineDown);//ctl
                comp2.addFigure(new LineUV(lineDown.Start, proB));
                comp2.addFigure(new LineUV(proB, ((FigureUV)(cfg2.Figures.front())).Start));
            }

            // A break line that misses the box still yields a clipper, built from an empty
            // composite.
            var clipper1 = new ViewClipper(comp1, PointUV.ORIGIN_UV);
            // The second clipper carries ViewClipper2Offset, so that part of the view moves toward
            // the first.
            var clipper2 = new ViewClipper(comp2, this.ViewClipper2Offset.asPoint());

            return new Array(new[] { clipper1, clipper2 });
        }

        private double getDefaultBrokenGapWidth()
        {
            // Gap width from the detailing options, limited to half the smaller box dimension when
            // it exceeds that dimension. A box of 80 by 200 with a gap of 100 gives 40; with a gap
            // of 10 it gives 10.
            double realBreakOffset = ownerView.getDetailingOptions().brokenViewGapWidth;

            RectangleUV bounds = this.ViewBoundingBox;
            double smallDimension = System.Math.Min(bounds.Height, bounds.Width);

            return realBreakOffset > smallDimension ? 0.5 * smallDimension : realBreakOffset;

        }

        private LineUV getSectionLineAtCtlPoint(RectangleUV viewBoundingBox, double offset)
        {
            // Translates the centred section line by offset along CtlLineDirection.
            var tr = TransformUV.newTranslation(CtlLineDirection.scale(offset).asPoint());
            LineUV @in = getSectionLineFromCenter(viewBoundingBox);
            @in.applyTransform(tr);
            return @in;
        }

        private LineUV getSectionLineFromCenter(RectangleUV viewBoundingBox)
        {
            VectorUV sectionLineDirection = this.SectionLineDirection;
            // Line through the centroid along SectionLineDirection, overshooting the perpendicular
            // extents by four times their span. Extents of -30 and 30 give a line from -270 to
            // 270, so it always crosses the whole box for getIntersections.
            double ctlRegionLength = (maxDistanceInCtlVerticalDirection - minDistanceInCtlVerticalDirection)
                * CLIPPING_REGION_EXPANSION_FACTOR;
            PointUV @in = sectionLineDirection.scale(minDistanceInCtlVerticalDirection - ctlRegionLength).asPoint().add(viewBoundingBox.Centroid);
            PointUV @is = sectionLineDirection.scale(maxDistanceInCtlVerticalDirection + ctlRegionLength).asPoint().add(viewBoundingBox.Centroid);
            return new LineUV(@in, @is);
        }

        private void initBreakerParameter()
        {
            // Default layout: straight style, angle HALF_PI for boxes taller than wide and ZERO
            // otherwise, and both lines half the default gap either side of the centroid, subject
            // to the range check.
            BrokenViewStyle = BrokenViewAnnotation.STYLE_LINE;

            if (getOwnerView() == null)
            {
                // Without an owner view everything returns to zero; the zero offsets still go
                // through the range check.
                BrokenViewAngle = AngleUV.ZERO;
                BrokenViewWidth = 0.0D;
                setFigure1Offset(0.0D, true);
                setFigure2Offset(0.0D, true);
                return;
            }

            RectangleUV viewBoundingBox = this.ViewBoundingBox;

            double defaultWidth = getDefaultBrokenGapWidth();

            BrokenViewWidth = defaultWidth;
            if (viewBoundingBox.Height > viewBoundingBox.Width)
            {
                //CtlDirect is the same as neetToMove, so in rectangle cases, we are going to rotate
                //the ctl using CtlDirect as the unit vector to offset both lines
                BrokenViewAngle = AngleUV.HALF_PI;
            }
            else
            {
                BrokenViewAngle = AngleUV.ZERO;
            }

            // A gap width of 40 gives offsets -20 and 20: a band 40 wide with ViewClipper2Offset
            // at zero.
            setFigure1Offset(defaultWidth / -2.0D, true);
            setFigure2Offset(defaultWidth / 2.0D, true);
        }

        private void resetFigureOffsets()
        {
            if(ownerView == null)
            {
                return;
            }
            // Restores the default width and offsets only when either break line no longer crosses
            // the box, as can follow a change of angle.
            LineUV f1 = getIntersectionLine(true, false);
            LineUV f2 = getIntersectionLine(false, false);

            if (f1 == null || f2 == null)
            {
                double defaultWidth = getDefaultBrokenGapWidth();
                BrokenViewWidth = defaultWidth;
                setFigure1Offset(defaultWidth / -2.0D, true);
                setFigure2Offset(defaultWidth / 2.0D, true);
            }
        }

        private VectorUV SectionLineDirection
        {
            get
            {
                // Direction along which the break lines run, perpendicular to the ctl direction.
                return CtlLineDirection.perpendicular();
            }
        }

        private RectangleUV ViewBoundingBox
        {
            get
            {
                // Tight extents of the owner view grown by a percentage that depends on whether
                // the view is projected.
                ExtentUV extentUV = ownerView.TightExtents;
                double ExpFactor = (ownerView != null && ownerView.IsProjected) ?
                    PHL_VIEW_EXTENTS_EXPANSION_FACTOR  : FHL_VIEW_EXTENTS_EXPANSION_FACTOR;
                return new RectangleUV(extentUV.expandAsPercentage(ExpFactor));
            }
        }

        private VectorUV ViewClipper2Offset
        {
            get
            {
                // Shift for the far part of the view and its break line: against CtlLineDirection,
                // by the distance between the lines minus the width. Offsets -20 and 20 with a
                // width of 40 give no shift; moving figure 2 to 60 gives a shift of 40, so the
                // visible gap stays 40 wide.
                return this.CtlLineDirection.reverse().scale(this.figure2Offset - this.figure1Offset - this.brokenViewWidth);
            }
        }
    }
}
