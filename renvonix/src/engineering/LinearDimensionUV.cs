/*
 * Builds the drawable figure of a linear dimension in UV space. The figure holds extension lines,
 * arrowheads, the two halves of the dimension line split around the text, an optional shoulder and
 * underline, and a basic-tolerance box. When the dimension is foreshortened it also holds either
 * double arrowheads or a zigzag jog. Static factories create the object, fix its axis, then store
 * type, suppression and any restored foreshortening state before placing the points.
 * generateFigure rebuilds everything from the clipped start and end points and caches arrow,
 * foreshortened, jog and line-half points in fields. Drag handling reads those cached points and
 * edits the foreshortening fractions or jog parameter that the next generateFigure call uses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.renvonix.geometry;
using com.renvonix.utils;
using com.objectspace.jgl;

namespace com.renvonix.engineering
{

    /// <summary>
    /// Adds three things to CartesianDimensionUV: a dimension type (linear, radial or diametric),
    /// foreshortening of each end by a fraction of the measured length, and a movable jog. The
    /// private fields below mix kept settings (type, fractions, jog parameter) with geometry that
    /// each generateFigure call overwrites.
    /// </summary>
    public class LinearDimensionUV : CartesianDimensionUV
    {

        /// <summary>
        /// Values stored in dimensionType. Radial and diametric only change behaviour when the
        /// dimension style's enableCircularCenterlineDimension is set, as isRadial, showAsRadial
        /// and showAsDiametric test.
        /// </summary>
        public const int LINEAR_DIMENSION_TYPE = 0;
        public const int RADIAL_DIMENSION_TYPE = 1;
        public const int DIAMETRIC_DIMENSION_TYPE = 2;

        /// <summary>
        /// Codes for suppressDimAndExtLinesStatus. setupDimension turns them into suppression flags
        /// only when isRadial() is true, so for a plain linear dimension the code is stored but
        /// sets no flag there.
        /// </summary>
        public const int SUPPRESS_NO_DIM_EXT_LINES = 0;
        public const int SUPPRESS_FIRST_DIM_EXT_LINES = 1;
        public const int SUPPRESS_SECOND_DIM_EXT_LINES = 2;

        /*****************/
        /* JDoc Elements */
        /*****************/

        private const string PERCENT_FORESHORTENED_START_KEY = "percentForeshortenedStart";
        /// <summary>
        /// Dictionary keys that getDragPointChangeData and applyDragPointChangeData use to carry
        /// the two foreshortening fractions as boxed doubles.
        /// </summary>
        private const string PERCENT_FORESHORTENED_END_KEY = "percentForeshortenedEnd";
        private const string JOG_PLACEMENT_PARAMETER_KEY = "jogPlacementParameter";

        /// <summary>
        /// The shoulder points are written only as a side effect of reading ShiftedDimensionAxis.
        /// generateFigure clears them first and uses shoulderStartPoint as the end of the line half
        /// that leads to the text. It clears them again when the text is not placed below the line.
        /// </summary>
        private PointUV shoulderStartPoint;
        private PointUV shoulderEndPoint;

        //Forshortened prpoerties
        private int dimensionType;
        /// <summary>
        /// One of the SUPPRESS_ codes, kept as given to setupDimension or the property.
        /// </summary>
        private int suppressDimAndExtLinesStatus = SUPPRESS_NO_DIM_EXT_LINES;
        /// <summary>
        /// Fraction of the clipped start-to-end length cut away at the start; 0.0 means that end is
        /// not shortened. updateDragPoint keeps each fraction within 0..1 and their sum at most
        /// 1.0, and getForeshortenedStartAndEndPoint turns them into points.
        /// </summary>
        private double percentForeshortenedStart = 0.0;
        private double percentForeshortenedEnd = 0.0;
        /// <summary>
        /// Arrow tip positions from the last generateFigure call, on the possibly shifted dimension
        /// axis. They are set to null at the start of each call, and AlignmentStartEndAxis
        /// regenerates the figure while they are null.
        /// </summary>
        private PointUV startArrowPoint;
        private PointUV endArrowPoint;
        /// <summary>
        /// Centre of the jog on one dimension line half, or null when no jog was drawn. It is
        /// offered as the third drag point, and only for the Jogged style.
        /// </summary>
        private PointUV jogPlacementPoint;
        /// <summary>
        /// Foreshortened start and end projected onto the final dimension axis; these are the first
        /// two drag handles.
        /// </summary>
        private PointUV foreshortenedStartPoint;
        private PointUV foreshortenedEndPoint;
        /// <summary>
        /// Endpoints of the two dimension line halves as last laid out. In most layouts the start
        /// point sits next to an arrowhead and the end point runs toward the text, a break or an
        /// overshoot. The jog placement and jog dragging measure along these segments.
        /// </summary>
        private PointUV dimensionLine1EndPoint;
        private PointUV dimensionLine1StartPoint;
        private PointUV dimensionLine2EndPoint;
        private PointUV dimensionLine2StartPoint;
        private double jogPlacementParameter = DEFAULT_JOG_PLACEMENT_PARAMETER;
        /// <summary>
        /// Midpoint default, restored whenever foreshortening is switched on.
        /// </summary>
        private static double DEFAULT_JOG_PLACEMENT_PARAMETER = 0.5;

        //Included angle to left and righ of Jog
        private readonly AngleUV DEFAULT_JOG_ANGLE = AngleUV.fromDegrees(75.0);

        /// <summary>
        /// Fraction applied to each end when foreshortening is switched on with the DoubleArrow
        /// style.
        /// </summary>
        private const double defaultPercentForeshortened = 0.25;

        /// <summary>
        /// Arrowhead figures built by the last generateFigure call and returned by
        /// generateArrowHeadFigures. NonSerialized keeps them out of serialized state, so they
        /// exist only after a figure has been generated.
        /// </summary>
        [NonSerialized]
        private FigureUV firstArrowFigure;

        [NonSerialized]
        private FigureUV secondArrowFigure;

        /// <summary>
        /// Leaves dimensionType at 0, the LINEAR value, and both foreshortening fractions at 0.0
        /// until setupDimension or the properties change them.
        /// </summary>
        public LinearDimensionUV(DimensionStyle dimStyle, EntityHeaderProperties headerProperties)
                : base(dimStyle, headerProperties)
        {
        }

        /// <summary>
        /// Same as the other constructor, with the annotation that shows the measurement supplied
        /// up front.
        /// </summary>
        public LinearDimensionUV(DimensionStyle dimStyle, DimensionAnnotation measurementAnnotation,
                                EntityHeaderProperties headerProperties)
                : base(dimStyle, measurementAnnotation, headerProperties)
        {
        }

        /// <summary>
        /// Maps a type code to its constant's name; any value outside 0..2 gives "UNKNOWN".
        /// </summary>
        private static String DimensionTypeToString(int targetType) {
                switch (targetType) {
                case LINEAR_DIMENSION_TYPE:
                        return "LINEAR_DIMENSION_TYPE";
                case RADIAL_DIMENSION_TYPE:
                        return "RADIAL_DIMENSION_TYPE";
                case DIAMETRIC_DIMENSION_TYPE:
                        return "DIAMETRIC_DIMENSION_TYPE";
                default:
                        return "UNKNOWN";
                }
        }

           /// <summary>
           /// Creates a horizontal dimension. The orientation is fixed first, and setupDimension
           /// then records type and suppression, places the points through modifyDimension and
           /// restores any saved state. The vertical and parallel factories follow the same steps.
           /// </summary>
           public static LinearDimensionUV newHorizontalDimension(DimensionStyle dimStyle,
                        DimensionAnnotation measurementAnnotation, EntityHeaderProperties headerProperties,
                        PointUV startPoint, PointUV endPoint, PointUV textPoint, int dimensionType = LINEAR_DIMENSION_TYPE,
                        int suppressDimAndExtLinesStatus = SUPPRESS_NO_DIM_EXT_LINES,
                        ReAssociatePropertiesContainer reAssociatedPropContainer = null)
                {
            LinearDimensionUV d = new LinearDimensionUV(dimStyle, measurementAnnotation, headerProperties);
            d.setHorizontal();

            /** When dimensionType and reAssociatedPropContainer are supplied, the ForeshortenStates
             will cause the arrowheads and extension lines to render properly. When not supplied, 
             defaults are used */
            d.setupDimension(startPoint, endPoint, textPoint, dimensionType, suppressDimAndExtLinesStatus,
                            reAssociatedPropContainer);
            return d;
        }

        /// <summary>
        /// Same steps as newHorizontalDimension, with a vertical orientation.
        /// </summary>
        public static LinearDimensionUV newVerticalDimension(DimensionStyle dimStyle,
                        DimensionAnnotation measurementAnnotation, EntityHeaderProperties headerProperties,
                        PointUV startPoint, PointUV endPoint, PointUV textPoint, int dimensionType = LINEAR_DIMENSION_TYPE,
                        int suppressDimAndExtLinesStatus = SUPPRESS_NO_DIM_EXT_LINES,
                        ReAssociatePropertiesContainer reAssociatedPropContainer = null)
        {
            LinearDimensionUV d = new LinearDimensionUV(dimStyle, measurementAnnotation, headerProperties);
            d.setVertical();

            /** When dimensionType and reAssociatedPropContainer are supplied, the ForeshortenStates
             will cause the arrowheads and extension lines to render properly. When not supplied, 
             defaults are used */
            d.setupDimension(startPoint, endPoint, textPoint, dimensionType, suppressDimAndExtLinesStatus,
                            reAssociatedPropContainer);
            return d;
        }

        /// <summary>
        /// Same steps, with the orientation taken from parallelAxis. setParallel also resets cached
        /// data before the points are placed.
        /// </summary>
        public static LinearDimensionUV newParallelDimension(DimensionStyle dimStyle,
                        DimensionAnnotation measurementAnnotation, EntityHeaderProperties headerProperties,
                        PointUV startPoint, PointUV endPoint, PointUV textPoint, AxisUV parallelAxis,
                            int dimensionType =LINEAR_DIMENSION_TYPE, int suppressDimAndExtLinesStatus = SUPPRESS_NO_DIM_EXT_LINES,
                            ReAssociatePropertiesContainer reAssociatedPropContainer = null)
        {
            LinearDimensionUV d = new LinearDimensionUV(dimStyle, measurementAnnotation, headerProperties);
            d.setParallel(parallelAxis);

            /** When dimensionType and reAssociatedPropContainer are supplied, the ForeshortenStates
             will cause the arrowheads and extension lines to render properly. When not supplied, 
             defaults are used */
            d.setupDimension(startPoint, endPoint, textPoint, dimensionType, suppressDimAndExtLinesStatus,
                            reAssociatedPropContainer);
            return d;
        }

        /// <summary>
        /// Calls setAxis with false and modifyDimension directly instead of setupDimension.
        /// dimensionType therefore stays LINEAR and no suppression or foreshortening state is set.
        /// copyTransform uses this factory when the transformed axis is not perpendicular.
        /// </summary>
        public static LinearDimensionUV newRotatedDimension(DimensionStyle dimStyle,
                        DimensionAnnotation measurementAnnotation, EntityHeaderProperties headerProperties,
                        PointUV startPoint, PointUV endPoint, PointUV textPoint, AxisUV axis)
        {
            LinearDimensionUV d = new LinearDimensionUV(dimStyle, measurementAnnotation, headerProperties);
            d.setAxis(axis, false);
            d.modifyDimension(startPoint, endPoint, textPoint);
            return d;
        }

        /// <summary>
        /// Perpendicular distance from StartPoint to the dimension line axis through the offset
        /// text point, found as the distance to its projection, so it is never negative.
        /// </summary>
        public double DimensionLineOffset {
                get {
                    return DimensionLineAxis.getPointProjection(StartPoint).distance(StartPoint);
                }
        }

        /// <summary>
        /// Backed by the base class get and set methods.
        /// </summary>
        public override bool MarkedForOwnedValueVerification {
                        get => getMarkedForOwnedValueVerification();
                        set => setMarkedForOwnedValueVerification(value);
        }

    /// <summary>
    /// Does nothing unless marked. Measures the primary value twice, with the second argument true
    /// and then false. Clears the mark when the first result is not near zero or the second is near
    /// zero, both within 1e-06. Only a near-zero first value with a nonzero second value, such as
    /// 0.0 and 5.0, keeps the mark set.
    /// </summary>
    public override void verifyOwnedValues() {
                if (!MarkedForOwnedValueVerification) {
                        return;
                }

                double newPrimaryValue = calculateMeasurement(CALCULATION_INDEX_PRIMARY, true);
                double newTextValue = calculateMeasurement(CALCULATION_INDEX_PRIMARY, false);

                if (Math.Abs(newPrimaryValue) > 1e-06 ||
                                Math.Abs(newTextValue) <= 1e-06)
                {
                        setMarkedForOwnedValueVerification(false);
                }
        }

        /// <summary>
        /// Makes the annotation's format match how the dimension is shown: radial, diametric or
        /// neither. The two tests cannot both be true, since showAsRadial needs a radial type with
        /// the diametric flag off. The base cache reset runs only when there is an annotation.
        /// </summary>
        public override void resetCachedData()
        {
            DimensionAnnotation dimAnnot = MeasurementAnnotation;
            if (dimAnnot != null)
            {
               if (showAsRadial()) {
                        dimAnnot.ensureRadialFormat();
                }
                else if (showAsDiametric()) {
                        dimAnnot.ensureDiametricFormat();
                }
                else {
                        dimAnnot.cleanFormat();
                }
                base.resetCachedData();
            }
        }

        /// <summary>
        /// Text below the line is always horizontal (angle zero); otherwise the text follows the
        /// dimension line angle, turned by getViewableAngle.
        /// </summary>
        public override AngleUV TextOrientationAngle
        {
                    get
                    {
                        if (AnnotationPlacement == DimensionedItemUV.TEXT_BELOW)
                        {
                            return AngleUV.ZERO;
                        }

                        return getViewableAngle(DimensionLineAngle);
                    }
        }

        /// <summary>
        /// Setting this only stores the code; the annotation format follows it on the next
        /// resetCachedData.
        /// </summary>
        public int DimensionType {
                get {
                    return dimensionType;
                }
                set {
                    dimensionType = value;
                }
            }

        /// <summary>
        /// Setting this after construction only stores the code; suppression flags are derived from
        /// it only inside setupDimension.
        /// </summary>
        public int SuppressDimAndExtLinesStatus {
                get {
                    return suppressDimAndExtLinesStatus;
                }
                set {
                    suppressDimAndExtLinesStatus = value;
                }
            }

        /// <summary>
        /// Doubles the measured value only for a radial dimension shown as diametric, so a measured
        /// radius of 5 is reported as 10; every other case uses 1.
        /// </summary>
        protected override double getPrimaryMeasurementAdjustFactor()
        {
            return isRadial() && showAsDiametric() ? 2 : 1;
        }

        /// <summary>
        /// The text point moved by calculateParallelAboveTextOffset along the text direction turned
        /// back by 90 degrees. With a zero offset the TextPoint object itself is returned.
        /// </summary>
        private PointUV OffsetTextPoint
        {
                get
                {
                    double parallelOffset = this.calculateParallelAboveTextOffset(null);
                    if (parallelOffset == 0.0)
                    {
                        return TextPoint;
                    }

                    return TextPoint.getRadialPoint(TextOrientationAngle.subtract(AngleUV.HALF_PI), parallelOffset);
                }
        }

        /// <summary>
        /// A new axis on every read, through the offset text point at the dimension line angle, so
        /// the unshifted dimension line always passes through the text location.
        /// </summary>
        public AxisUV DimensionLineAxis
        {
                get
                {
                    return new AxisUV(OffsetTextPoint, DimensionLineAngle);
                }
        }

        private void setShoulderEndPoints(PointUV shoulderStartPoint, PointUV shoulderEndPoint)
        {
            this.shoulderStartPoint = shoulderStartPoint;
            this.shoulderEndPoint = shoulderEndPoint;
        }

        /**
     * Handles moving the dimension line parallel to itself if placed below the dimension text. Also handles the
     * case where the text is shifted with a shoulder (no direction change).  Returns the line used to show the
     * text underline.
     *
     * @return the axis used to render the dimension line. The start and end point of this axis may be shifted from
     * the 'true' start and end points.
     */
        private AxisUV ShiftedDimensionAxis
        {
                    get
                    {
                        // Only text placed below the line gets a shifted axis and shoulder; other
                        // placements leave the shoulder fields untouched.
                        if (AnnotationPlacement != DimensionedItemUV.TEXT_BELOW)
                        {
                            return DimensionLineAxis;
                        }

                        RectangleUV tb = GappedTextBox;

                        //Do calcs using clipped start and end points
                        PointUV clippedStartPoint = getClippedPoint(StartPoint);
                        PointUV clippedEndPoint = getClippedPoint(EndPoint);

                        //Get the initial foreshortened start and end points.  These are on the dimension line
                        //axis which is orthogonal to the text extension line. We will update them if we get
                        //moved up above so that points are returned that are in line with the dimension line.
                        PointUV truePoint1 = clippedStartPoint;
                        PointUV truePoint2 = clippedEndPoint;
                        // With foreshortening on, the projections below start from the shortened
                        // start point.
                        if (Foreshortened)
                        {
                            getForeshortenedStartAndEndPoint(clippedStartPoint, clippedEndPoint, ref truePoint1, ref truePoint2);
                        }

                        double dimAngle = DimensionLineAngle.Radians;
                        PointUV mirrorTextPoint = new PointUV(TextPoint);
                        PointUV mirrorClippedStartPoint = new PointUV(TextPoint);
                        PointUV point1 = TextPoint;
                        PointUV point2 = TextPoint;
                        // Break points of the text box at angle zero. With fewer than two, both
                        // ends fall back to TextPoint and the shoulder is measured from the text
                        // point itself.
                        Sequence lineBreaks = getLineBreaks(AngleUV.ZERO, true);
                        if (lineBreaks != null && lineBreaks.size() > 1)
                        {
                            PointUV pointb1 = (PointUV)lineBreaks.at(0);
                            PointUV pointb2 = (PointUV)lineBreaks.at(1);
                            //Make sure we are left to right
                            if (pointb1.u - pointb2.u > 0)
                            {
                                PointUV tempPoint = pointb1;
                                pointb1 = pointb2;
                                pointb2 = tempPoint;
                            }

                            point1 = pointb1;
                            point2 = pointb2;
                        }

                        // Shoulder length in drawing units. pt1 and pt2 sit that far left of the
                        // left break and right of the right break, shifted along u only.
                        double offsetDist = ShoulderLength * getPaperSpaceScale();

                        PointUV pt1 = point1.offset(-offsetDist, 0.0);
                        PointUV pt2 = point2.offset(offsetDist, 0.0);

                        // Candidate dimension lines through each shoulder end. mp is the foot of
                        // the start point on the left candidate line.
                        AxisUV axis1 = new AxisUV(pt1, DimensionLineAngle);
                        AxisUV axis2 = new AxisUV(pt2, DimensionLineAngle);

                        PointUV mp = axis1.getPointProjection(truePoint1);
                        PointUV mt = axis2.getPointProjection(truePoint1);

                        // Near-horizontal line: the axis is not shifted and the shoulder collapses
                        // to a single point. That point is the right break when TextPoint lies on
                        // the segment from mp to the left break, and the left break otherwise.
                        if (Math.Abs(Math.Sin(dimAngle)) < 1e-06)
                        { //horizontal
                            LineUV boxExtLine = new LineUV(mp, point1);
                            if (mirrorTextPoint.isOnLine(boxExtLine))
                            {
                                setShoulderEndPoints(new PointUV(point2), new PointUV(point2));
                            }
                            else
                            {
                                setShoulderEndPoints(new PointUV(point1), new PointUV(point1));
                            }
                            return DimensionLineAxis;
                        }

                        // Legs leg1 and leg2 meet at pt1, so this is the angle at pt1 between the
                        // shoulder and the left candidate line. With legs 3 and 4 and hypotenuse 5
                        // the cosine is (16+9-25)/24 = 0, an angle of pi/2, which takes the
                        // vertical branch.
                        double leg1 = point1.distance(pt1);
                        double leg2 = pt1.distance(mp);
                        double hypotenuse = point1.distance(mp);
                        //Use law of cosigns to compute corner angle at pt1,mp corner.
                        double cornerAngle = Math.Acos((leg2 * leg2 + leg1 * leg1 - hypotenuse * hypotenuse) / (2 * leg2 * leg1));

                        // A right angle, or a line whose cosine is near zero, is treated as
                        // vertical. The side is chosen by whether pt1 lies on the line from the
                        // start point's foot on the pt1-pt2 line to TextPoint. If it does, the
                        // result is the left shoulder with axis1; otherwise the right shoulder
                        // with axis2.
                        if (Math.Abs(cornerAngle - (Math.PI / 2.0)) < 1e-06 ||
                                        Math.Abs(Math.Cos(dimAngle)) < 1e-06)
                        { //Vertical
                            LineUV boxExtLine = new LineUV(pt1, pt2);
                            boxExtLine = new LineUV(boxExtLine.asAxis().getPointProjection(truePoint1), mirrorTextPoint);
                            if (pt1.isOnLine(boxExtLine))
                            {
                                setShoulderEndPoints(pt1, point1);
                                return axis1;
                            }
                            else
                            {
                                setShoulderEndPoints(pt2, point2);
                                return axis2;
                            }
                        }
                        else
                        { //Angular
                            // For other angles an obtuse corner puts the shoulder on the left with
                            // axis1, and an acute one on the right with axis2. If mp coincides
                            // with pt1 the cosine is 0/0 and cornerAngle is NaN. Then both
                            // comparisons are false, and unless the cosine test chose the vertical
                            // branch, this returns axis2.
                            if (cornerAngle - (Math.PI / 2.0) > 0)
                            {
                                setShoulderEndPoints(pt1, point1);
                                return axis1;
                            }
                            else
                            {
                                setShoulderEndPoints(pt2, point2);
                                return axis2;
                            }
                        }
                }
        }
        
        /// <summary>
        /// Builds a transformed copy with a new annotation for the target style. A target style
        /// without an Id is first copied into a new DimensionStyle so the copy gets its own
        /// instance. Start, end and text points and the axis are then transformed.
        /// </summary>
        public override DimensionUV copyTransform(TransformUV transform, DimensionStyle targetDimStyle,
                        DimensionAnnotation sourceDimAnnotation) {
            DimensionStyle useTargetDimStyle = null;
            if (!targetDimStyle.Id.HasValue) {
                useTargetDimStyle = new DimensionStyle(null, null);
                useTargetDimStyle.setEqualTo(targetDimStyle);
            }
            else {
                useTargetDimStyle = targetDimStyle;
            }
            PointUV sp = transform.transform(getStartHolder().getPoint());
            PointUV ep = transform.transform(getEndHolder().getPoint());
            PointUV pp = transform.transform(TextPoint);

            AxisUV at = transform.transform(getAxis(false));
            // The new annotation starts from a 0.0 measurement with an exact copy of this
            // dimension's primary format, brought in line with the target style before the
            // annotation is built.
            MeasurementFormat unrealMeasFormat = MeasurementAnnotation.PrimaryMeasurement.Format.exactCopy();
            Measurement unrealMeas = new Measurement(0.0, unrealMeasFormat, -1);
            DimensionAnnotation.updateForModifiedDimensionStyle(unrealMeas, 0, null, false, useTargetDimStyle, false);
            DimensionAnnotation annotation = new DimensionAnnotation(useTargetDimStyle, sourceDimAnnotation.getUnitOptions(),
                HeaderProperties.copy(), unrealMeas, new TextBundle(useTargetDimStyle.dimTextFont));

            DimensionUV result = null;
            // A transformed axis that is not marked perpendicular gives a rotated dimension.
            // Otherwise the copy is parallel to the perpendicular of the transformed axis, or gets
            // a null axis when there was none.
            if(at != null && !AxisHolderLocal.Perpendicular) {
                result = newRotatedDimension(useTargetDimStyle, annotation, HeaderProperties.copy(), sp, ep, pp, at);
            }
            else {
                result = newParallelDimension(useTargetDimStyle, annotation, HeaderProperties.copy(), sp, ep, pp,
                   at == null ? null : at.perpendicular());
            }
            
            // The dual annotation is made only after result exists, because it is created for and
            // attached to that dimension.
            if (useTargetDimStyle.showDualDimensions) {
                DimensionAnnotation dual = annotation.createDualDimensionAnnotation(annotation.getUnitOptions(), result);
                result.setDualAnnotation(dual);
                dual.updateForModifiedDimensionStyle(result, null, false);
            }


            // Text strings and the units flag come from sourceDimAnnotation, not from this
            // dimension's own annotation.
            annotation.setTextStrings(sourceDimAnnotation);
            annotation.ShowDimensionUnits = sourceDimAnnotation.ShowDimensionUnits;
            /**
            Note copyTransformGappedForeshortenedLineSuppressionStates() is overriden in LinearDimension(UV) - which calls base on this object
            after copying from() */
            result.copyTransformGappedForeshortenedLineSuppressionStates(this, transform);
            return result;
        }

        /// <summary>
        /// fromDimension must be a LinearDimensionUV, or the cast throws. The fractions and jog
        /// parameter go straight into the fields, bypassing the update methods, so this override
        /// itself changes no extension-line suppression before the base call.
        /// </summary>
        public override void copyTransformGappedForeshortenedLineSuppressionStates(DimensionUV fromDimension,
                        TransformUV transform) {
            percentForeshortenedStart = ((LinearDimensionUV)fromDimension).percentForeshortenedStart;
            percentForeshortenedEnd = ((LinearDimensionUV)fromDimension).percentForeshortenedEnd;
            jogPlacementParameter = ((LinearDimensionUV)fromDimension).jogPlacementParameter;
            base.copyTransformGappedForeshortenedLineSuppressionStates(fromDimension, transform);
        }

        /// <summary>
        /// Prints one header line with the class name and hash, then the base dump indented by
        /// three spaces. A null prefix is treated as empty.
        /// </summary>
        public override void debugDump(String prefix)
    {
            if (prefix == null) {
                prefix = "";
            }

            Console.WriteLine(prefix + "LinearDimensionUV.debugDump(" + ApplicationContext.getShortClassNameAndHash(this) + ")");
            base.debugDump(prefix + "   ");
    }

        /// <summary>
        /// The full line between the projections of StartPoint and EndPoint on the unshifted axis,
        /// ignoring text breaks, arrow offsets and foreshortening.
        /// </summary>
        public LineUV getDimensionLine()
        {
            AxisUV axis = DimensionLineAxis;
            PointUV point1 = axis.getPointProjection(StartPoint);
            PointUV point2 = axis.getPointProjection(EndPoint);
            return new LineUV(point1, point2);
        }

        /// <summary>
        /// Bounds of the clipped start and end points and the text point; empty when clipping
        /// removes either end.
        /// </summary>
        public override ExtentUV getExtents(bool includeReferenceGeometry, double? overrideScaleFactor = null)
        {
            PointUV clippedStartPoint = getClippedPoint(StartPoint);
            PointUV clippedEndPoint = getClippedPoint(EndPoint);

            if (clippedStartPoint == null || clippedEndPoint == null)
            {
                return ExtentUV.EMPTY_UV;
            }

            PointUV[] points = { clippedStartPoint, clippedEndPoint, TextPoint };
            return ExtentUV.fromPoints(new com.objectspace.jgl.Array(points));
        }

        /// <summary>
        /// Sets the axis in parallel mode, then resets cached data so the annotation format is
        /// refreshed for the new orientation.
        /// </summary>
        public void setParallel(AxisUV axis)
        {
            setAxis(axis, true);
            resetCachedData();
        }

        /** This method is used by linear and radial dimension types */

        public override AxisUV AlignmentStartEndAxis
        {
                    // Builds the figure on demand when the arrow points are missing. If they are
                    // still null afterwards, for example when clipping removes an end, there is no
                    // axis.
                    get
                    {
                        if (startArrowPoint == null || endArrowPoint == null)
                        {
                            generateFigure();
                        }

                        if (startArrowPoint == null || endArrowPoint == null)
                        {
                            return null;
                        }

                        return new AxisUV(startArrowPoint, endArrowPoint);
                    }
        }
        
        /// <summary>
        /// Stores the clipper set, which getClippedPoint uses, and rebuilds the whole figure.
        /// </summary>
        public override FigureUV generateFigure(Sequence clipperSet, bool checkForValidFigure)
        {
            ClipperSet = clipperSet;
            return generateFigure();
        }

        /// <summary>
        /// Lays out the dimension and fills the cached geometry fields. Each call starts from
        /// scratch, so every field it sets reflects only the current points, style and settings.
        /// </summary>
        private FigureUV generateFigure()
        {
            clearCachedFigureData();

            // Cleared first so an early return for a clipped-away dimension leaves no stale drag
            // points or arrow tips behind.
            foreshortenedStartPoint = null;
            foreshortenedEndPoint = null;
            jogPlacementPoint = null;
            startArrowPoint = null;
            endArrowPoint = null;


            AngleUV lineAngle;
            AxisUV dimAxis;

            PointUV clippedStartPoint = getClippedPoint(StartPoint);
            PointUV clippedEndPoint = getClippedPoint(EndPoint);

            // A clipped-away end yields an empty figure.
            if (clippedStartPoint == null || clippedEndPoint == null)
            {
                return new CompositeFigureUV();
            }

            //Get the initial foreshortened start and end points.  These are on the dimension line
            //axis which is orthogonal to the text extension line. We will update them if we get
            //moved up above so that points are returned that are in line with the dimension line.
            PointUV truePoint1 = clippedStartPoint;
            PointUV truePoint2 = clippedEndPoint;
            // With foreshortening on, the true points are replaced by the shortened ones, so
            // arrows and extension lines start there.
            if (Foreshortened)
            {
                getForeshortenedStartAndEndPoint(clippedStartPoint, clippedEndPoint, ref truePoint1, ref truePoint2);
            }

            double paperSpaceScale = getPaperSpaceScale();
            double arrowHeadLength = FirstArrowHead.getEndpointOffsetLength(paperSpaceScale);
            bool raisedText = AnnotationPlacement != DimensionedItemUV.TEXT_BELOW;
            // The overshoot past an arrow is the style value scaled to paper space, unless that
            // does not exceed the arrowhead length. In that case the arrowhead length times
            // expandScale is used. With a scaled overshoot of 1.0, an arrowhead of 2.5 and
            // expandScale 1.0, the overshoot is 2.5.
            double dimLineOvershoot = DimLineOvershoot * paperSpaceScale;
            dimLineOvershoot = dimLineOvershoot > arrowHeadLength ? dimLineOvershoot : arrowHeadLength * expandScale;
            lineAngle = DimensionLineAngle;
            dimAxis = DimensionLineAxis;
            // Initial arrow tips on the unshifted axis; the domain cases below may move them onto
            // a shifted axis.
            endArrowPoint = dimAxis.getPointProjection(truePoint2);
            startArrowPoint = dimAxis.getPointProjection(truePoint1);

            /*
             * In the various logic below, dimensionLine1EndPoint = line that goes to the text, dimensionLine1StartPoint =
             * line that goes to the arrow head.
             */

            dimensionLine1EndPoint = null;
            dimensionLine1StartPoint = null;
            dimensionLine2EndPoint = null;
            dimensionLine2StartPoint = null;

            // Shoulders start cleared and are set again only by reading ShiftedDimensionAxis.
            setShoulderEndPoints(null, null);

            // There is room for text between the arrows when the dimension is not radial and the
            // tips are more than two expanded arrowheads apart. For 2.5-long arrowheads and
            // expandScale 1.0, that means more than 5.0.
            bool showShiftBox = !isRadial() && startArrowPoint.distance(endArrowPoint) > (arrowHeadLength * 2.0 * expandScale);

            DomainFinder domainFinder = new DomainFinder();
            LineUV line = new LineUV(startArrowPoint, endArrowPoint);
            PointUV projTextPoint = line.getProjection(TextPoint);
            int domain = domainFinder.getDomain(line, projTextPoint);
            // Without breaks, the projected text point is the only target, so getClosestPoint
            // always has a point to snap to.
            Sequence lineBreaks = getLineBreaks(lineAngle, true);
            if (lineBreaks == null || lineBreaks.isEmpty()) {
                lineBreaks = new com.objectspace.jgl.Array(new PointUV[] { projTextPoint });
            }

            // OUTSIDE and INSIDE force a layout; any other placement picks the inside or outside
            // layout from showShiftBox.
            switch (DimLinePlacement)
            {
                // Outside: lineAngle points from the end tip toward the start, so both halves
                // begin an arrowhead length beyond their tips, outside the measured span.
                case DimensionedItemUV.DIM_LINE_PLACE_OUTSIDE:
                    lineAngle = endArrowPoint.findAngle(startArrowPoint);
                    dimensionLine1StartPoint = startArrowPoint.getRadialPoint(lineAngle, arrowHeadLength);
                    dimensionLine2StartPoint = endArrowPoint.getRadialPoint(lineAngle, -arrowHeadLength);

                    switch (domain)
                    {
                        case 1:
                            dimAxis = ShiftedDimensionAxis;
                            endArrowPoint = dimAxis.getPointProjection(truePoint2);
                            startArrowPoint = dimAxis.getPointProjection(truePoint1);
                            dimensionLine1StartPoint = startArrowPoint.getRadialPoint(lineAngle, arrowHeadLength);
                            dimensionLine2StartPoint = endArrowPoint.getRadialPoint(lineAngle, -arrowHeadLength);
                            dimensionLine1EndPoint = shoulderStartPoint ?? dimensionLine1StartPoint.getClosestPoint(lineBreaks);
                            dimensionLine2EndPoint = endArrowPoint.getRadialPoint(lineAngle, -dimLineOvershoot);
                            // When the text is not below, the shoulder points are still null here.
                            // This line is built anyway and then dropped after the switch, because
                            // raisedText is true.
                            shoulderLine = new LineUV(shoulderStartPoint, shoulderEndPoint);
                            break;
                        case 2:
                            dimAxis = ShiftedDimensionAxis;
                            endArrowPoint = dimAxis.getPointProjection(truePoint2);
                            startArrowPoint = dimAxis.getPointProjection(truePoint1);
                            dimensionLine1StartPoint = startArrowPoint.getRadialPoint(lineAngle, arrowHeadLength);
                            dimensionLine2StartPoint = endArrowPoint.getRadialPoint(lineAngle, -arrowHeadLength);
                            dimensionLine1EndPoint = startArrowPoint.getRadialPoint(lineAngle, dimLineOvershoot);
                            dimensionLine2EndPoint = shoulderStartPoint ?? dimensionLine2StartPoint.getClosestPoint(lineBreaks);
                            shoulderLine = new LineUV(shoulderStartPoint, shoulderEndPoint);
                            break;
                        // Text over the span: both halves are short overshoot stubs outside the
                        // arrows.
                        default:
                            dimensionLine1EndPoint = startArrowPoint.getRadialPoint(lineAngle, dimLineOvershoot);
                            dimensionLine2EndPoint = endArrowPoint.getRadialPoint(lineAngle, -dimLineOvershoot);
                            break;
                    }
                    break;
                // Inside: lineAngle runs from start to end, so the halves begin an arrowhead
                // length inside the tips.
                case DimensionedItemUV.DIM_LINE_PLACE_INSIDE:
                    lineAngle = startArrowPoint.findAngle(endArrowPoint);
                    dimensionLine1StartPoint = startArrowPoint.getRadialPoint(lineAngle, arrowHeadLength);
                    dimensionLine2StartPoint = endArrowPoint.getRadialPoint(lineAngle, -arrowHeadLength);

                    switch (domain)
                    {
                        case 1:
                            dimAxis = ShiftedDimensionAxis;
                            endArrowPoint = dimAxis.getPointProjection(truePoint2);
                            startArrowPoint = dimAxis.getPointProjection(truePoint1);
                            dimensionLine1StartPoint = startArrowPoint;
                            dimensionLine1EndPoint = shoulderStartPoint ?? dimensionLine1StartPoint.getClosestPoint(lineBreaks);
                            dimensionLine2EndPoint = startArrowPoint.getRadialPoint(lineAngle, arrowHeadLength);
                            dimensionLine2StartPoint = endArrowPoint.getRadialPoint(lineAngle, -arrowHeadLength);
                            shoulderLine = new LineUV(shoulderStartPoint, shoulderEndPoint);
                            break;
                        case 2:
                            dimAxis = ShiftedDimensionAxis;
                            endArrowPoint = dimAxis.getPointProjection(truePoint2);
                            startArrowPoint = dimAxis.getPointProjection(truePoint1);
                            dimensionLine1EndPoint = endArrowPoint.getRadialPoint(lineAngle, -arrowHeadLength);
                            dimensionLine1StartPoint = startArrowPoint.getRadialPoint(lineAngle, arrowHeadLength);
                            dimensionLine2EndPoint = shoulderStartPoint ?? dimensionLine2StartPoint.getClosestPoint(lineBreaks);
                            dimensionLine2StartPoint = endArrowPoint;
                            shoulderLine = new LineUV(shoulderStartPoint, shoulderEndPoint);
                            break;
                        // Text inside the span: each half runs from an arrowhead length inside its
                        // tip to the nearest break.
                        default:
                            dimensionLine1StartPoint = startArrowPoint.getRadialPoint(lineAngle, arrowHeadLength);
                            dimensionLine1EndPoint = dimensionLine1StartPoint.getClosestPoint(lineBreaks);
                            // The test segment runs from an arrowhead length plus the text box
                            // height behind the start tip up to this half's start. If the chosen
                            // break falls on it, the break lies behind the arrowhead, and the half
                            // collapses to zero length instead of running backward.
                            LineUV line2 = new LineUV(startArrowPoint.getRadialPoint(lineAngle, -(arrowHeadLength + GappedTextBox.Height)), dimensionLine1StartPoint);
                            if (domainFinder.getDomain(line2, dimensionLine1EndPoint) == DomainFinder.DOMAIN_WITHIN)
                            {
                                dimensionLine1EndPoint = dimensionLine1StartPoint;
                            }
                            dimensionLine2StartPoint = endArrowPoint.getRadialPoint(lineAngle, -arrowHeadLength);
                            dimensionLine2EndPoint = dimensionLine2StartPoint.getClosestPoint(lineBreaks);
                            // Same check on the end side, with the test segment extending past the
                            // end tip.
                            line2 = new LineUV(endArrowPoint.getRadialPoint(lineAngle, arrowHeadLength + GappedTextBox.Height), dimensionLine2StartPoint);
                            if (domainFinder.getDomain(line2, dimensionLine2EndPoint) == DomainFinder.DOMAIN_WITHIN)
                            {
                                dimensionLine2EndPoint = dimensionLine2StartPoint;
                            }
                            break;
                    }
                    break;
                default:
                    // In the remaining placements, when the text is inside a non-radial span, the
                    // text box must also fit. That means the span minus two expanded arrowheads
                    // minus the box width must not be negative. With a span of 20, arrowheads of
                    // 2.5, expandScale 1.0 and a box 16 wide, 20 - 5 - 16 = -1, so the outside
                    // layout is used.
                    if (domain == 0 && !isRadial()) //Point inside
                    {
                        if (lineBreaks.size() > 1)
                        {
                            PointUV point1 = (PointUV)lineBreaks.at(0);
                            PointUV point2 = (PointUV)lineBreaks.at(1);
                            double boxLength = point1.distance(point2);
                            double startEndLength = startArrowPoint.distance(endArrowPoint);
                            double twoArrowLength = arrowHeadLength * 2.0 * expandScale;
                            if (startEndLength - twoArrowLength - boxLength < 0)
                            {
                                showShiftBox = false;
                            }
                        }
                    }
                    lineAngle = startArrowPoint.findAngle(endArrowPoint);

                    // Enough room: the same per-domain layouts as INSIDE.
                    if (showShiftBox)
                    {
                        dimensionLine1StartPoint = startArrowPoint.getRadialPoint(lineAngle, arrowHeadLength);
                        dimensionLine2StartPoint = endArrowPoint.getRadialPoint(lineAngle, -arrowHeadLength);
                        switch (domain)
                        {
                            case 1:
                                dimAxis = ShiftedDimensionAxis;
                                startArrowPoint = dimAxis.getPointProjection(truePoint1);
                                endArrowPoint = dimAxis.getPointProjection(truePoint2);
                                dimensionLine1StartPoint = startArrowPoint;
                                dimensionLine1EndPoint = shoulderStartPoint ?? dimensionLine1StartPoint.getClosestPoint(lineBreaks);
                                dimensionLine2EndPoint = startArrowPoint.getRadialPoint(lineAngle, arrowHeadLength);
                                dimensionLine2StartPoint = endArrowPoint.getRadialPoint(lineAngle, -arrowHeadLength);
                                shoulderLine = new LineUV(shoulderStartPoint, shoulderEndPoint);
                                break;
                            case 2:
                                dimAxis = ShiftedDimensionAxis;
                                startArrowPoint = dimAxis.getPointProjection(truePoint1);
                                endArrowPoint = dimAxis.getPointProjection(truePoint2);
                                dimensionLine1EndPoint = endArrowPoint.getRadialPoint(lineAngle, -arrowHeadLength);
                                dimensionLine1StartPoint = startArrowPoint.getRadialPoint(lineAngle, arrowHeadLength);
                                dimensionLine2StartPoint = endArrowPoint;
                                dimensionLine2EndPoint = shoulderStartPoint ?? dimensionLine2StartPoint.getClosestPoint(lineBreaks);
                                shoulderLine = new LineUV(shoulderStartPoint, shoulderEndPoint);
                                break;
                            default:
                                dimensionLine1StartPoint = startArrowPoint.getRadialPoint(lineAngle, arrowHeadLength);
                                dimensionLine1EndPoint = dimensionLine1StartPoint.getClosestPoint(lineBreaks);
                                dimensionLine2StartPoint = endArrowPoint.getRadialPoint(lineAngle, -arrowHeadLength);
                                dimensionLine2EndPoint = dimensionLine2StartPoint.getClosestPoint(lineBreaks);

                                LineUV line2 = new LineUV(startArrowPoint.getRadialPoint(lineAngle, -(arrowHeadLength + GappedTextBox.Height)), dimensionLine1StartPoint);
                                if (domainFinder.getDomain(line2, dimensionLine1EndPoint) == DomainFinder.DOMAIN_WITHIN)
                                {
                                    dimensionLine1EndPoint = dimensionLine1StartPoint;
                                }
                                line2 = new LineUV(endArrowPoint.getRadialPoint(lineAngle, arrowHeadLength + GappedTextBox.Height), dimensionLine2StartPoint);
                                if (domainFinder.getDomain(line2, dimensionLine2EndPoint) == DomainFinder.DOMAIN_WITHIN)
                                {
                                    dimensionLine2EndPoint = dimensionLine2StartPoint;
                                }
                                break;
                        }
                    }
                    else
                    {
                        // Not enough room: the same per-domain layouts as OUTSIDE, with lineAngle
                        // pointing from end to start.
                        lineAngle = endArrowPoint.findAngle(startArrowPoint);
                        dimensionLine1StartPoint = startArrowPoint.getRadialPoint(lineAngle, arrowHeadLength);
                        dimensionLine2StartPoint = endArrowPoint.getRadialPoint(lineAngle, -arrowHeadLength);
                        switch (domain)
                        {
                            case 1:
                                dimAxis = ShiftedDimensionAxis;
                                startArrowPoint = dimAxis.getPointProjection(truePoint1);
                                endArrowPoint = dimAxis.getPointProjection(truePoint2);
                                dimensionLine1StartPoint = startArrowPoint.getRadialPoint(lineAngle, arrowHeadLength);
                                dimensionLine1EndPoint = shoulderStartPoint ?? dimensionLine1StartPoint.getClosestPoint(lineBreaks);
                                dimensionLine2StartPoint = endArrowPoint.getRadialPoint(lineAngle, -arrowHeadLength);
                                dimensionLine2EndPoint = endArrowPoint.getRadialPoint(lineAngle, -dimLineOvershoot);
                                shoulderLine = new LineUV(shoulderStartPoint, shoulderEndPoint);
                                break;
                            case 2:
                                dimAxis = ShiftedDimensionAxis;
                                startArrowPoint = dimAxis.getPointProjection(truePoint1);
                                endArrowPoint = dimAxis.getPointProjection(truePoint2);
                                dimensionLine1StartPoint = startArrowPoint.getRadialPoint(lineAngle, arrowHeadLength);
                                dimensionLine1EndPoint = startArrowPoint.getRadialPoint(lineAngle, dimLineOvershoot);
                                dimensionLine2StartPoint = endArrowPoint.getRadialPoint(lineAngle, -arrowHeadLength);
                                dimensionLine2EndPoint = shoulderStartPoint ?? dimensionLine2StartPoint.getClosestPoint(lineBreaks);
                                shoulderLine = new LineUV(shoulderStartPoint, shoulderEndPoint);
                                break;
                            default:
                                lineAngle = endArrowPoint.findAngle(startArrowPoint);
                                dimensionLine1StartPoint = startArrowPoint.getRadialPoint(lineAngle, arrowHeadLength);
                                dimensionLine1EndPoint = startArrowPoint.getRadialPoint(lineAngle, dimLineOvershoot);
                                dimensionLine2StartPoint = endArrowPoint.getRadialPoint(lineAngle, -arrowHeadLength);
                                dimensionLine2EndPoint = endArrowPoint.getRadialPoint(lineAngle, -dimLineOvershoot);
                                break;
                        }
                    }
                    break;
            }


            // Drag handles sit where the true points project onto the final, possibly shifted,
            // axis.
            foreshortenedStartPoint = dimAxis.getPointProjection(truePoint1);
            foreshortenedEndPoint = dimAxis.getPointProjection(truePoint2);

            CompositeFigureUV figure = new CompositeFigureUV();

            // Raised text never has a shoulder; only text below the line draws one.
            if (raisedText)
            {
                setShoulderEndPoints(null, null);
                shoulderLine = null;
            }
            else if (shoulderLine != null)
            {
                figure.addFigure(shoulderLine);
            }

            // Extension lines run from the true, possibly foreshortened, points to the arrow tips.
            // They are kept in the base fields as well as added to the figure.
            if (!SuppressFirstExtensionLine)
            {
                extensionLine1 = getWitness(truePoint1, startArrowPoint);
                figure.addFigure(extensionLine1);
            }

            if (!SuppressSecondExtensionLine)
            {
                extensionLine2 = getWitness(truePoint2, endArrowPoint);
            figure.addFigure(extensionLine2);
            }

            ArrowHead arrowHead1, arrowHead2;
            // With the DoubleArrow style only ends that are actually shortened, with a fraction
            // other than 0.0, get the foreshortened arrowhead.
            if (Foreshortened && getDimensionStyle().linearForeshortenedStyle == ForeshortenedStyle.DoubleArrow)
            {
                arrowHead1 = percentForeshortenedStart == 0.0 ? FirstArrowHead : ForeshortenedDoubleArrowHead;
                arrowHead2 = percentForeshortenedEnd == 0.0 ? SecondArrowHead : ForeshortenedDoubleArrowHead;
            }
            else
            {
                arrowHead1 = FirstArrowHead;
                arrowHead2 = SecondArrowHead;
            }
            firstArrowFigure = arrowHead1.getFigure(startArrowPoint, lineAngle, paperSpaceScale);
            // The second arrow is turned by pi so that it faces the first.
            secondArrowFigure = arrowHead2.getFigure(endArrowPoint, lineAngle.add(AngleUV.PI), paperSpaceScale);

            if (!SuppressFirstDimensionLine)
            {
                // To preserve the open/closed gap size you get in a normal measurement, expand the line out to the same theoretical size if the arrowhead were open/closed
                double translatedLength = arrowHead1.Length * paperSpaceScale * ARROW_GAP_GENERATION_EXPANSION_FACTOR;
                // The gap line starts at the tip and runs along lineAngle, reversed for the second
                // arrow. Its length is the arrowhead length scaled to paper space and multiplied
                // by the expansion factor.
                PointUV offsetFromArrowPoint = startArrowPoint.getRadialPoint(lineAngle, translatedLength);
                arrow1GapGeneratingLine =
                        new LineUV(startArrowPoint, offsetFromArrowPoint);
            }

            if (!SuppressSecondDimensionLine)
            {
                // To preserve the open/closed gap size you get in a normal measurement, expand the line out to the same theoretical size if the arrowhead were open/closed
                double translatedLength = arrowHead2.Length * paperSpaceScale * ARROW_GAP_GENERATION_EXPANSION_FACTOR;
                PointUV offsetFromArrowPoint1 = endArrowPoint.getRadialPoint(lineAngle.add(AngleUV.PI), translatedLength);
                arrow2GapGeneratingLine =
                    new LineUV(endArrowPoint, offsetFromArrowPoint1);
            }

            bool jogged = false;
            bool jog1 = true;
            // A local copy shadows the field, so the fallbacks and clamping below never change the
            // stored placement.
            double jogPlacementParameter = this.jogPlacementParameter;
            double jogWidth = getJogWidth();
            // Only the Jogged style draws a jog. A suppressed half counts as length 0 and cannot
            // receive it.
            if (Foreshortened && getDimensionStyle().linearForeshortenedStyle == ForeshortenedStyle.Jogged)
            {
                double d1 = 0;
                double d2 = 0;
                if (!SuppressFirstDimensionLine)
                {
                    d1 = dimensionLine1StartPoint.distance(dimensionLine1EndPoint);
                }

                if (!SuppressSecondDimensionLine)
                {
                    d2 = dimensionLine2StartPoint.distance(dimensionLine2EndPoint);
                }

                if (jogPlacementParameter >= 0)
                {
                    if (jogWidth <= d1)
                    {
                        jogged = true;
                    }
                    else if (jogWidth <= d2)
                    {
                        jogged = true;
                        jog1 = false;
                        if (DimLinePlacement == DimensionedItemUV.DIM_LINE_PLACE_OUTSIDE || DimLinePlacement == DimensionedItemUV.DIM_LINE_PLACE_MIXED && !showShiftBox)
                        {
                            jogPlacementParameter = -0.001;
                        }
                        else
                        {
                            jogPlacementParameter = -1.0;
                        }
                    }
                }
                else
                {
                    if (jogWidth <= d2)
                    {
                        jogged = true;
                        jog1 = false;
                    }
                    else if (jogWidth <= d1)
                    {
                        jogged = true;
                        if (DimLinePlacement == DimensionedItemUV.DIM_LINE_PLACE_OUTSIDE || DimLinePlacement == DimensionedItemUV.DIM_LINE_PLACE_MIXED && !showShiftBox)
                        {
                            jogPlacementParameter = 0.0;
                        }
                        else
                        {
                            jogPlacementParameter = 1.0;
                        }
                    }
                }
            }


            // Without a jog, each unsuppressed half is drawn with its arrowhead. The jog point is
            // cleared so it is not offered for dragging.
            if (!jogged)
            {
                jogPlacementPoint = null;
                if (!SuppressFirstDimensionLine)
                {
                    this.dimensionLine1 = new LineUV(dimensionLine1StartPoint, dimensionLine1EndPoint);
                    figure.addFigure(firstArrowFigure);
                    figure.addFigure(dimensionLine1);
                }

                if (!SuppressSecondDimensionLine)
                {
                    this.dimensionLine2 = new LineUV(dimensionLine2StartPoint, dimensionLine2EndPoint);
                    figure.addFigure(secondArrowFigure);
                    figure.addFigure(dimensionLine2);
                }
            }
            else
            {
                if (jog1 && !SuppressFirstDimensionLine)
                {
                    // The parameter is clamped to [min, max] so the jog, jogWidth wide and centred
                    // on the point, stays on the half. For a half 20 long and a jogWidth of 4, min
                    // is 0.1 and max 0.9. A parameter of 0.5 then puts the jog 10 from the half's
                    // start.
                    double d = dimensionLine1StartPoint.distance(dimensionLine1EndPoint);
                    VectorUV v = new VectorUV(dimensionLine1StartPoint, dimensionLine1EndPoint).normalize();
                    double min = jogWidth / (2.0 * d);
                    double max = 1.0 - min;
                    if (jogPlacementParameter < min)
                    {
                        jogPlacementParameter = min;
                    }
                    else if (jogPlacementParameter > max)
                    {
                        jogPlacementParameter = max;
                    }
                    jogPlacementPoint = dimensionLine1StartPoint.add(v.scale(jogPlacementParameter * d).asPoint());

                    // The jog figure is built centred on the origin along +u. Rotating it to the
                    // half's direction and moving it to the jog point places it, and its tail ends
                    // are moved the same way.
                    TransformUV transform1 = TransformUV.newRotation(dimensionLine1StartPoint.findAngle(dimensionLine1EndPoint));
                    transform1 = transform1.multiply(TransformUV.newTranslation(jogPlacementPoint));
                    PointUV jogStart, jogEnd;
                    FigureUV jog = getJogFigure(out jogStart, out jogEnd);
                    jog.applyTransform(transform1);
                    jogStart = transform1.transform(jogStart);
                    jogEnd = transform1.transform(jogEnd);
                    figure.addFigure(firstArrowFigure);
                    figure.addFigure(jog);

                    // At the lower clamp limit, the part before the jog has zero length, because
                    // the jog's tail reaches the half's start.
                    if (jogPlacementParameter > min)
                    {
                        dimensionLine1 = new LineUV(dimensionLine1StartPoint, jogStart);
                    }
                    else
                    {
                        dimensionLine1 = new LineUV(dimensionLine1StartPoint, dimensionLine1StartPoint);
                    }
                    figure.addFigure(dimensionLine1);

                    if (jogPlacementParameter < max)
                    {
                        // The remainder runs from the far end of the half back to the jog's end
                        // tail, and has zero length at the upper limit.
                        dimensionLineJogRemainder = new LineUV(dimensionLine1EndPoint, jogEnd);
                    }
                    else
                    {
                        dimensionLineJogRemainder = new LineUV(dimensionLine1EndPoint, dimensionLine1EndPoint);
                    }
                    figure.addFigure(dimensionLineJogRemainder);
                }
                else if (!SuppressSecondDimensionLine)
                {
                    double d = dimensionLine2StartPoint.distance(dimensionLine2EndPoint);
                    VectorUV v = new VectorUV(dimensionLine2StartPoint, dimensionLine2EndPoint).normalize();
                    double min = jogWidth / (2.0 * d);
                    double max = 1.0 - min;
                    jogPlacementParameter = Math.Abs(jogPlacementParameter);
                    if (jogPlacementParameter < min)
                    {
                        jogPlacementParameter = min;
                    }
                    else if (jogPlacementParameter > max)
                    {
                        jogPlacementParameter = max;
                    }
                    jogPlacementPoint = dimensionLine2StartPoint.add(v.scale(jogPlacementParameter * d).asPoint());

                    TransformUV transform2 = TransformUV.newRotation(dimensionLine2StartPoint.findAngle(dimensionLine2EndPoint));
                    transform2 = transform2.multiply(TransformUV.newTranslation(jogPlacementPoint));
                    PointUV jogStart, jogEnd;
                    FigureUV jog = getJogFigure(out jogStart, out jogEnd);
                    jog.applyTransform(transform2);
                    jogStart = transform2.transform(jogStart);
                    jogEnd = transform2.transform(jogEnd);
                    figure.addFigure(secondArrowFigure);
                    figure.addFigure(jog);

                    if (jogPlacementParameter > min)
                    {
                        dimensionLine2 = new LineUV(dimensionLine2StartPoint, jogStart);
                    }
                    else
                    {
                        dimensionLine2 = new LineUV(dimensionLine2StartPoint, dimensionLine2StartPoint);
                    }
                    figure.addFigure(dimensionLine2);

                    if (jogPlacementParameter < max)
                    {
                        dimensionLineJogRemainder = new LineUV(dimensionLine2EndPoint, jogEnd);
                    }
                    else
                    {
                        dimensionLineJogRemainder = new LineUV(dimensionLine2EndPoint, dimensionLine2EndPoint);
                    }
                    figure.addFigure(dimensionLineJogRemainder);
                }
                        
                // The half that has no jog is drawn whole, with its arrowhead.
                if (!jog1 && !SuppressFirstDimensionLine)
                {
                    dimensionLine1 = new LineUV(dimensionLine1StartPoint, dimensionLine1EndPoint);
                    figure.addFigure(firstArrowFigure);
                    figure.addFigure(dimensionLine1);
                }
                if (jog1 && !SuppressSecondDimensionLine)
                {
                    dimensionLine2 = new LineUV(dimensionLine2StartPoint, dimensionLine2EndPoint);
                    figure.addFigure(secondArrowFigure);
                    figure.addFigure(dimensionLine2);
                }
            }

            /*
             * Note that even if linearForeshortenedStyle == ForeshortenedStyle.DoubleArrow we continue to show text underline and shoulder lines.
             */

            if (AnnotationPlacement == DimensionedItemUV.TEXT_CENTER)
            {
                // Centred text gets an underline as wide as the gapped text box, centred on the
                // box centroid's projection onto the unshifted axis.
                RectangleUV box = GappedTextBox;
                PointUV center = DimensionLineAxis.getPointProjection(box.Centroid);
                AngleUV baseAngle = DimensionLineAngle;
                double width = box.Width;
                PointUV p1 = center.getRadialPoint(baseAngle, width / 2.0);
                PointUV p2 = center.getRadialPoint(baseAngle, -width / 2.0);
                dimensionTextUnderline = new LineUV(p1, p2);
                figure.addFigure(dimensionTextUnderline);
            }

            if (BasicToleranceAnnotation)
            {
                // The guide box is rotated about TextPoint to the text orientation before it is
                // added.
                FigureUV box = BasicToleranceGuideBox;
                TransformUV rotTransform = TransformUV.newRotationAboutPoint(TextOrientationAngle, TextPoint);
                box.applyTransform(rotTransform);
                figure.addFigure(box);
            }

            // Runs after every part field is assigned, so the map sees this layout's figures.
            updateAssociativeEntityFiguresMap();

            return figure;
        }

    /// <summary>
    /// Width of the jog figure. With h the font size in points times 0.352777777 times the
    /// paper-space scale, the width is 2h/tan(75 degrees) + 0.3h. That is exactly the distance
    /// between the two tail ends built by getJogFigure. For h = 1 it is about 0.536 + 0.3 = 0.836.
    /// </summary>
    private double getJogWidth() {
                double arrowHeadLength = getDimensionStyle().dimTextFont.SizeInPoints * 0.352777777 * getPaperSpaceScale();
                return 2 * arrowHeadLength / Math.Tan(DEFAULT_JOG_ANGLE.radians) + 0.30 * arrowHeadLength;
        }

        /**
         * Creates the jog figure and returns it. Also returns the jog start and end points.
         */
    private CompositeFigureUV getJogFigure(out PointUV jogStartPoint, out PointUV jogEndPoint)
        {
            // Builds a zigzag centred on the origin along +u, with height h and zag = h/tan(75
            // degrees). It runs from the tail at -zag-0.15h to (-zag,0), down to (-zag/2,-h/2),
            // across to (zag/2,h/2), to (zag,0), then out to the tail at zag+0.15h. The tail ends
            // are returned so callers can join the dimension line halves to them.
            CompositeFigureUV figure = new CompositeFigureUV();
            double horiz = getDimensionStyle().dimTextFont.SizeInPoints * 0.352777777 * getPaperSpaceScale();
            double zag = horiz / Math.Tan(DEFAULT_JOG_ANGLE.radians);
            PointUV p1 = new PointUV(zag / 2.0, horiz / 2.0);
            PointUV p2 = new PointUV(-zag / 2.0, -horiz / 2.0);
            PointUV p3 = new PointUV(-zag, 0);
            PointUV p4 = new PointUV(zag, 0);
            PointUV tailStart = p3.subtract(new PointUV(0.15 * horiz, 0));
            PointUV tailEnd = p4.add(new PointUV(0.15 * horiz, 0));
            figure.addFigure(new LineUV(tailStart, p3));
            figure.addFigure(new LineUV(p3, p2));
            figure.addFigure(new LineUV(p2, p1));
            figure.addFigure(new LineUV(p1, p4));
            figure.addFigure(new LineUV(p4, tailEnd));
            jogStartPoint = tailStart;
            jogEndPoint = tailEnd;
            return figure;
        }

        /// <summary>
        /// Returns only filled arrowheads whose line is not suppressed; the others are null. The
        /// figures come from the last generateFigure call, so they are null before one has run.
        /// </summary>
        public override FigureUV[] generateArrowHeadFigures(Sequence clipperSet)
        {
            return new[] {
                FirstArrowHead.Filled && !SuppressFirstDimensionLine ? firstArrowFigure : null,
                SecondArrowHead.Filled && !SuppressSecondDimensionLine ? secondArrowFigure : null
            };
        }

        /// <summary>
        /// Radial behaviour needs both the radial type and the style's circular centerline switch.
        /// </summary>
        private bool isRadial() {
            return dimensionType == RADIAL_DIMENSION_TYPE && getDimensionStyle().enableCircularCenterlineDimension;
        }


        /// <summary>
        /// Always foreshortenable, so the Foreshortened setter acts on every change of value.
        /// </summary>
        public override bool IsForeshortenable {
            get {
                return true;
            }
        }

        /// <summary>
        /// Stores type and status, sets suppression, places the points, then restores saved state.
        /// Without a container, or for a non-linear type, suppression comes from the status code,
        /// and only for radial dimensions. A non-radial dimension therefore gets all four flags
        /// off.
        /// </summary>
        private void setupDimension(PointUV startPoint, PointUV endPoint,
                        PointUV textPoint, int dimensionType, int suppressDimAndExtLinesStatus,
                        ReAssociatePropertiesContainer reAssociatedPropContainer) {
            this.dimensionType = dimensionType;
            this.suppressDimAndExtLinesStatus = suppressDimAndExtLinesStatus;
            if (reAssociatedPropContainer == null || dimensionType != LINEAR_DIMENSION_TYPE) {
                bool suppressFirstDimLines = isRadial() ? suppressDimAndExtLinesStatus == SUPPRESS_FIRST_DIM_EXT_LINES : false;
                bool suppressSecondDimLines = isRadial() ? suppressDimAndExtLinesStatus == SUPPRESS_SECOND_DIM_EXT_LINES : false;

                SuppressFirstDimensionLine = suppressFirstDimLines;
                SuppressFirstExtensionLine = suppressFirstDimLines;
                SuppressSecondDimensionLine = suppressSecondDimLines;
                SuppressSecondExtensionLine = suppressSecondDimLines;
            }

            // modifyDimension runs after the suppression flags above are set and receives the
            // container.
            modifyDimension(startPoint, endPoint, textPoint, reAssociatedPropContainer);

            // Foreshortened is set before the fractions. Switching it on applies the 0.25 defaults
            // and resets the jog; the plain property setters then overwrite those with the saved
            // values, without touching the extension-line flags.
            if (reAssociatedPropContainer != null) {

                if (dimensionType == LINEAR_DIMENSION_TYPE) {
                    SuppressFirstDimensionLine = reAssociatedPropContainer.SuppressFirstDimLines;
                    SuppressFirstExtensionLine = reAssociatedPropContainer.SuppressFirstExtLines;
                    SuppressSecondDimensionLine = reAssociatedPropContainer.SuppressSecondDimLines;
                    SuppressSecondExtensionLine = reAssociatedPropContainer.SuppressSecondExtLines;
                }

                Foreshortened = reAssociatedPropContainer.IsForshortened;
                PercentForeshortenedStart = reAssociatedPropContainer.PercentForeshortenedStart;
                PercentForeshortenedEnd = reAssociatedPropContainer.PercentForeshortenedEnd;
                JogPlacementParameter = reAssociatedPropContainer.JogPlacementParameter;
            }
        }

        /// <summary>
        /// Diametric display needs the circular switch and either the diametric type or a radial
        /// type with the show-as-diametric flag.
        /// </summary>
        private bool showAsDiametric() {
            DimensionStyle dimStyle = getDimensionStyle();
            return dimStyle.enableCircularCenterlineDimension && (dimensionType == DIAMETRIC_DIMENSION_TYPE ||
                            dimensionType == RADIAL_DIMENSION_TYPE && dimStyle.showCircularCenterlineDimAsDiametric);
        }

        /// <summary>
        /// Radial display needs the circular switch, the radial type and the show-as-diametric flag
        /// off.
        /// </summary>
        private bool showAsRadial() {
            DimensionStyle dimStyle = getDimensionStyle();
            return dimStyle.enableCircularCenterlineDimension && !dimStyle.showCircularCenterlineDimAsDiametric &&
                            dimensionType == RADIAL_DIMENSION_TYPE;
        }


        /// <summary>
        /// Acts only on a real change. Switching on with the DoubleArrow style shortens both ends
        /// by 0.25 through the update methods, which suppress those extension lines; every style
        /// resets the jog to 0.5. Switching off zeroes both fractions, which brings back extension
        /// lines that had been suppressed by them. The base setter runs last.
        /// </summary>
        public override bool Foreshortened
        {
            get { return isForeshortened; }
            set
            {
                if (IsForeshortenable && value != this.Foreshortened)
                {
                    if (value)
                    {
                        if (getDimensionStyle().linearForeshortenedStyle == ForeshortenedStyle.DoubleArrow)
                        {
                            updatePercentForeshortenedStart(defaultPercentForeshortened);
                            updatePercentForeshortenedEnd(defaultPercentForeshortened);
                        }
                        jogPlacementParameter = DEFAULT_JOG_PLACEMENT_PARAMETER;
                    }
                    else
                    {
                        updatePercentForeshortenedStart(0.0);
                        updatePercentForeshortenedEnd(0.0);
                    }

                    base.Foreshortened = value;
                }
            }
        }

        /// <summary>
        /// falseStart is trueEnd + v(ps-1), which equals trueStart + ps·v, and falseEnd is
        /// trueStart + v(1-pe). With start (0,0), end (10,0), ps 0.25 and pe 0.1, falseStart is
        /// (2.5,0) and falseEnd is (9,0). Fractions of 0 return the true points.
        /// </summary>
        public void getForeshortenedStartAndEndPoint(PointUV trueStart, PointUV trueEnd,
                        ref PointUV falseStart, ref PointUV falseEnd)
        {

            VectorUV vector = trueEnd.subtract(trueStart).asVector();
            double fromStartLength = percentForeshortenedStart;
            double fromEndLength = percentForeshortenedEnd;
            falseStart = trueEnd.add(vector.scale(fromStartLength - 1.0).asPoint());
            falseEnd = trueStart.add(vector.scale(1.0 - fromEndLength).asPoint());

        }

        /// <summary>
        /// Returns null when not foreshortened. The order start, end, jog is what getDragPointID
        /// maps to indexes 0, 1 and 2. The points come from the last generateFigure call.
        /// </summary>
        public override List<PointUV> DragPoints
        {
            get
            {
                if (!Foreshortened)
                {
                    return null;
                }

                List<PointUV> dragPoints = new List<PointUV>();
                if (foreshortenedStartPoint != null)
                {
                    dragPoints.Add(foreshortenedStartPoint);
                }
                if (foreshortenedEndPoint != null)
                {
                    dragPoints.Add(foreshortenedEndPoint);
                }
                if (jogPlacementPoint != null && getDimensionStyle().linearForeshortenedStyle == ForeshortenedStyle.Jogged)
                {
                    dragPoints.Add(jogPlacementPoint);
                }
                return dragPoints;
            }
        }

        /// <summary>
        /// Picks the nearest drag point; the strict &lt; keeps the earlier one on a tie. Returns
        /// Undefined when there are no drag points.
        /// </summary>
        public override DimensionConstants.DragPointID getDragPointID(PointUV endPoint)
        {
            DimensionConstants.DragPointID dragPointID = DimensionConstants.DragPointID.Undefined;
            List<PointUV> dragPoints = DragPoints;
            if (dragPoints == null || dragPoints.Count == 0)
            {
                return dragPointID;
            }

            int index = 0;
            int bestIndex = -1;
            double bestDistance = 0.0;
            foreach (PointUV dragPoint in dragPoints)
            {
                double distance = dragPoint.distance(endPoint);
                if (bestIndex == -1 || distance < bestDistance) {
                                bestDistance = distance;
                    bestIndex = index;
                }
                index++;
            }

            switch (bestIndex)
            {
                case 0:
                    dragPointID = DimensionConstants.DragPointID.FalseStart;
                    break;
                case 1:
                    dragPointID = DimensionConstants.DragPointID.FalseEnd;
                    break;
                case 2:
                    dragPointID = DimensionConstants.DragPointID.LinearJog;
                    break;

            }
            return dragPointID;
        }

        /// <summary>
        /// Does nothing unless foreshortened. pointID is passed by ref because the dragged handle
        /// can switch to the other end when the two ends meet.
        /// </summary>
        public override void updateDragPoint(PointUV dragLocation, ref DimensionConstants.DragPointID pointID)
        {
            if (!Foreshortened)
            {
                return;
            }

            // The drag is measured along the clipped start-to-end direction with a dot product,
            // clamped to 0..length, and divided by the length. With start (0,0), end (10,0) and a
            // FalseStart drag at (3,5), the fraction is 0.3.
            if (pointID == DimensionConstants.DragPointID.FalseStart || pointID == DimensionConstants.DragPointID.FalseEnd)
            {
                PointUV clippedStartPoint = getClippedPoint(StartPoint);
                PointUV clippedEndPoint = getClippedPoint(EndPoint);
                if (clippedStartPoint == null || clippedEndPoint == null)
                {
                    return;
                }
                AxisUV axis = new AxisUV(clippedStartPoint, clippedEndPoint);
                double normalizationFactor = clippedStartPoint.distance(clippedEndPoint);
                PointUV projLocation = axis.getPointProjection(dragLocation);

                double newPercentFromStart = percentForeshortenedStart;
                double newPercentFromEnd = percentForeshortenedEnd;
                double newDistance = 0.0;
                if (pointID == DimensionConstants.DragPointID.FalseStart)
                {
                    VectorUV dragVec = new VectorUV(clippedStartPoint, dragLocation);
                    newDistance = new VectorUV(clippedStartPoint, clippedEndPoint).normalize().dotProduct(dragVec);
                    if (newDistance < 0.0)
                    {
                        newDistance = 0.0;
                    }
                    if (newDistance > normalizationFactor)
                    {
                        newDistance = normalizationFactor;
                    }
                    newPercentFromStart = newDistance / normalizationFactor;
                }
                else
                {
                    // FalseEnd is measured from the end toward the start, so its fraction grows as
                    // the handle moves inward.
                    VectorUV dragVec = new VectorUV(clippedEndPoint, dragLocation);
                    newDistance = new VectorUV(clippedEndPoint, clippedStartPoint).normalize().dotProduct(dragVec);
                    if (newDistance < 0.0)
                    {
                        newDistance = 0.0;
                    }
                    if (newDistance > normalizationFactor)
                    {
                        newDistance = normalizationFactor;
                    }
                    newPercentFromEnd = newDistance / normalizationFactor;
                }

                // Check that total adds up to no more than 1.0
                // If so, find out which point we are are closest to and give away some space to the other point
                if (newPercentFromEnd + newPercentFromStart > 1.0)
                {
                    // When the ends would overlap, the dragged end keeps its old fraction, the
                    // other end takes the remainder, and pointID switches to that other end. With
                    // fractions 0.3 and 0.5 and FalseStart dragged to 0.8, the end becomes 0.2 and
                    // the start stays 0.3. Further dragging then moves the end.
                    if (pointID == DimensionConstants.DragPointID.FalseStart)
                    {
                        newPercentFromEnd = 1.0 - newPercentFromStart;
                        newPercentFromStart = percentForeshortenedStart;
                        pointID = DimensionConstants.DragPointID.FalseEnd;
                    }
                    else
                    {
                        newPercentFromStart = 1.0 - newPercentFromEnd;
                        newPercentFromEnd = percentForeshortenedEnd;
                        pointID = DimensionConstants.DragPointID.FalseStart;
                    }
                }
                // Goes through the update methods so that extension-line suppression follows each
                // end's move to or from 0.0.
                updatePercentForeshortenedStart(newPercentFromStart);
                updatePercentForeshortenedEnd(newPercentFromEnd);
            }
            else if (pointID == DimensionConstants.DragPointID.LinearJog)
            {
                if (SuppressFirstDimensionLine && SuppressSecondDimensionLine)
                {
                    return;
                }
                else if (suppressFirstDimensionLine)
                {
                    double dist;
                    getPointProjectedOnLineParameter(dimensionLine2StartPoint, dimensionLine2EndPoint, dragLocation, out jogPlacementParameter, out dist);
                    jogPlacementParameter = -jogPlacementParameter; //The arc is opposite on the second line then it is on the first line
                    if (jogPlacementParameter == 0.0)
                    {
                        jogPlacementParameter = -0.001; //Special flag to tell jog placement earlier to favor second arrow instead of first
                    }
                    return;
                }
                else if (suppressSecondDimensionLine)
                {
                    double dist;
                    getPointProjectedOnLineParameter(dimensionLine1StartPoint, dimensionLine1EndPoint, dragLocation, out jogPlacementParameter, out dist);
                    return;
                }

                double d1, d2;
                double param1, param2;
                getPointProjectedOnLineParameter(dimensionLine1StartPoint, dimensionLine1EndPoint, dragLocation, out param1, out d1);
                getPointProjectedOnLineParameter(dimensionLine2StartPoint, dimensionLine2EndPoint, dragLocation, out param2, out d2);
                if (d1 <= d2)
                {
                    jogPlacementParameter = param1;
                }
                else
                {
                    jogPlacementParameter = -param2; //The arc is opposite on the second line then it is on the first line
                    if (jogPlacementParameter == 0.0)
                    {
                        jogPlacementParameter = -0.001; //Special flag to tell jog placement earlier to favor second arrow instead of first
                    }
                }
            }
        }

    /// <summary>
    /// Returns the fraction of the way along the segment to the target's perpendicular foot,
    /// clamped to 0..1, plus the distance to that clamped point. For a segment from (0,0) to
    /// (10,0), target (4,3) gives 0.4 and 3, and target (-2,0) gives 0 and 2.
    /// </summary>
    private void getPointProjectedOnLineParameter(PointUV lineStart, PointUV lineEnd, PointUV targetPoint,
                        out double nearestParameter, out double distance) {
            VectorUV lineVector = new VectorUV(lineStart, lineEnd).normalize();
            double lineLength = lineStart.distance(lineEnd);
            VectorUV targetVector = new VectorUV(lineStart, targetPoint);
            double distAlongLine = lineVector.dotProduct(targetVector);
            double param = distAlongLine / lineLength;
            if (param <= 0.0)
            {
                nearestParameter = 0.0;
                distance = lineStart.distance(targetPoint);
                return;
            }
            else if (param >= 1.0)
            {
                nearestParameter = 1.0;
                distance = lineEnd.distance(targetPoint);
                return;
            }
            nearestParameter = param;
            PointUV nearest = lineStart.add(lineVector.scale(distAlongLine).asPoint());
                distance = nearest.distance(targetPoint);
        }

        /// <summary>
        /// On an actual change, leaving 0.0 suppresses the first extension line, and returning to
        /// 0.0 from a positive value shows it again. Moves between two nonzero values leave the
        /// flag alone.
        /// </summary>
        private void updatePercentForeshortenedStart(double updatedPercentForeshortenedStart)
        {
            if (percentForeshortenedStart != updatedPercentForeshortenedStart)
            {
                if (percentForeshortenedStart == 0.0)
                {
                    suppressFirstExtensionLine = true;
                }
                if (percentForeshortenedStart > 0.0 && updatedPercentForeshortenedStart == 0.0)
                {
                    suppressFirstExtensionLine = false;
                }
            }
            percentForeshortenedStart = updatedPercentForeshortenedStart;
        }

        /// <summary>
        /// Same rules for the end fraction and the second extension line.
        /// </summary>
        private void updatePercentForeshortenedEnd(double updatedPercentForeshortenedEnd)
        {
            if (percentForeshortenedEnd != updatedPercentForeshortenedEnd)
            {
                if (percentForeshortenedEnd == 0.0)
                {
                    suppressSecondExtensionLine = true;
                }
                if (percentForeshortenedEnd > 0.0 && updatedPercentForeshortenedEnd == 0.0)
                {
                    suppressSecondExtensionLine = false;
                }
            }
            percentForeshortenedEnd = updatedPercentForeshortenedEnd;
        }

        /// <summary>
        /// Snapshot for undoing a drag of a foreshortened point: both fractions as boxed doubles
        /// and both extension-line flags as boxed bools. A jog drag gets an empty map.
        /// </summary>
        public override Dictionary<string, object> getDragPointChangeData(DimensionConstants.DragPointID pointID)
        {
            Dictionary<string, object> result = new Dictionary<string, object>();
            if (pointID == DimensionConstants.DragPointID.FalseStart || pointID == DimensionConstants.DragPointID.FalseEnd)
            {
                result.Add(PERCENT_FORESHORTENED_START_KEY, percentForeshortenedStart);
                result.Add(PERCENT_FORESHORTENED_END_KEY, percentForeshortenedEnd);
                result.Add(SUPPRESS_FIRST_EXTENSION_LINE_KEY, suppressFirstExtensionLine);
                result.Add(SUPPRESS_SECOND_EXTENSION_LINE_KEY, suppressSecondExtensionLine);
            }
            //else jog does not change any data
            return result;
        }

        /// <summary>
        /// Writes the snapshot back into the fields directly. All four keys are expected, with the
        /// types getDragPointChangeData writes.
        /// </summary>
        public override void applyDragPointChangeData(Dictionary<string, object> changeDataMap, DimensionConstants.DragPointID pointID)
        {
            if (pointID == DimensionConstants.DragPointID.FalseStart || pointID == DimensionConstants.DragPointID.FalseEnd)
            {
                object newValue;

                changeDataMap.TryGetValue(PERCENT_FORESHORTENED_START_KEY, out newValue);
                percentForeshortenedStart = (Double)newValue;

                changeDataMap.TryGetValue(PERCENT_FORESHORTENED_END_KEY, out newValue);
                percentForeshortenedEnd = (Double)newValue;

                changeDataMap.TryGetValue(SUPPRESS_FIRST_EXTENSION_LINE_KEY, out newValue);
                suppressFirstExtensionLine = (Boolean)newValue;

                changeDataMap.TryGetValue(SUPPRESS_SECOND_EXTENSION_LINE_KEY, out newValue);
                suppressSecondExtensionLine = (Boolean)newValue;

            }
            //else jog does not change any data
        }

        /// <summary>
        /// Plain setters that bypass the update methods, so unlike a drag they leave extension-line
        /// suppression unchanged. setupDimension relies on this.
        /// </summary>
        public double PercentForeshortenedStart
        {
            get { return percentForeshortenedStart; }

            set { percentForeshortenedStart = value; }
        }

        public double PercentForeshortenedEnd
        {
            get { return percentForeshortenedEnd; }

            set { percentForeshortenedEnd = value; }
        }

        /// <summary>
        /// The sign selects the line half, as described on the field; generateFigure clamps a copy,
        /// so this stored value is never changed by the layout.
        /// </summary>
        public double JogPlacementParameter
        {
            get { return jogPlacementParameter; }

            set { jogPlacementParameter = value; }
        }
    }
}
