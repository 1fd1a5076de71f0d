/*
 * Models a chamfer dimension from two owned points that mark the chamfer's ends, two owned
 * reference axes and a free text point. calculateMeasurement intersects the reference axes and
 * derives each measurement ID from that corner, ordering the two points by their distance to the
 * first axis. getChamferDimensionMeasurements builds the zero-valued measurement list that those
 * IDs feed. generateFigure rebuilds the drawing on each call: it clears cached data, sets
 * dimensionLineAngle from the anchor and text points, then adds the arrow head, leader, shoulder,
 * text underline and tolerance box. The arrow figure and the angle are non-serialized fields that
 * generateFigure sets and that generateArrowHeadFigures and TextOrientationAngle read.
 */
using com.renvonix.utils;

using System;
using System.Runtime.Serialization.Formatters.Binary;
using com.renvonix.geometry;
using com.objectspace.jgl;
using com.objectspace.jgl.algorithms;
using com.objectspace.jgl.predicates;



using Array = com.objectspace.jgl.Array;

namespace com.renvonix.engineering
{
    public sealed class ChamferDimensionUV : DimensionUV
    {
        /// <summary>
        /// Measurement IDs handled by calculateMeasurement and getChamferDimensionMeasurements: the
        /// two leg distances from the axes' intersection, the chamfer angle against the first axis,
        /// and a distance paired with that angle; any other ID yields no measurement there and a
        /// value of 0 here.
        /// </summary>
        public static int
            FIRST_REFERENCE_DISTANCE_ID = 0,
            SECOND_REFERENCE_DISTANCE_ID = 1,
            FIRST_REFERENCE_ANGLE_ID = 2,
            FIRST_REFERENCE_ANGLE_DISTANCE_ID = 3;

        public static string
            UPPER_CASE_SEPARATOR = "X",
            LOWER_CASE_SEPARATOR = "x";

        public static string C_FORMAT_LEADING_STRING = "C";

        /// <summary>
        /// Holders are constructed with this dimension as owner; PointHolders and AxisHolders
        /// expose them, and getOwnedValueHolders joins both lists.
        /// </summary>
        private OwnedPointHolderUV startPointHolder, endPointHolder;
        private OwnedAxisHolderUV firstReferenceAxisHolder, secondReferenceAxisHolder;

        /// <summary>
        /// Kept as a plain point rather than in an owned holder, so it is not among the owned value
        /// holders and changes only through TextPoint.
        /// </summary>
        private PointUV textPoint;

        /// <summary>
        /// Not serialized; it is set by setDimensionLineAngle during each generateFigure call and
        /// read by the arrow construction and TextOrientationAngle.
        /// </summary>
        [NonSerialized()]
        private AngleUV dimensionLineAngle = AngleUV.ZERO;
        /// <summary>
        /// Not serialized; replaced in generateFigure whenever an arrow is drawn, so
        /// generateArrowHeadFigures returns the arrow from the most recent figure generation.
        /// </summary>
        [NonSerialized()]
        private FigureUV firstArrowHeadFigure = new CompositeFigureUV();

        /// <summary>
        /// Creates empty holders owned by this dimension; geometry is supplied afterwards, as
        /// newChamferDimension does.
        /// </summary>
        public ChamferDimensionUV(DimensionStyle dimensionStyle, DimensionAnnotation measurementAnnotation, EntityHeaderProperties headerProperties)
            : base(dimensionStyle, measurementAnnotation, headerProperties)
        {
            startPointHolder = new OwnedPointHolderUV(this);
            endPointHolder = new OwnedPointHolderUV(this);
            firstReferenceAxisHolder = new OwnedAxisHolderUV(this);
            secondReferenceAxisHolder = new OwnedAxisHolderUV(this);
        }

        /// <summary>
        /// Builds one zero-valued Measurement per ID the style lists, in the style's order:
        /// distance IDs use distanceFormat, the angle ID uses angleFormat, and unknown IDs are
        /// dropped. Example: IDs {2, 3} give an angle measurement followed by a distance
        /// measurement.
        /// </summary>
        public static Sequence getChamferDimensionMeasurements(DimensionStyle dimensionStyle, MeasurementFormat distanceFormat, MeasurementFormat angleFormat)
        {
            Sequence dimensionMeasurements = new Array();

            foreach (int measurementId in dimensionStyle.getChamferDimensionMeasurementIDs())
            {
                Measurement measurement = null;
                if ((measurementId == FIRST_REFERENCE_DISTANCE_ID) || (measurementId == SECOND_REFERENCE_DISTANCE_ID) || (measurementId == FIRST_REFERENCE_ANGLE_DISTANCE_ID))
                {
                    measurement = new Measurement(0.0d, distanceFormat, measurementId);
                }
                else if (measurementId == FIRST_REFERENCE_ANGLE_ID)
                {
                    measurement = new Measurement(0.0d, angleFormat, measurementId);
                }

                if (measurement != null)
                {
                    dimensionMeasurements.add(measurement);
                }
            }
            return dimensionMeasurements;
        }

        /// <summary>
        /// When the composite holds an angle measurement (ID 2), the first measurement with ID 0 is
        /// relabelled as ID 3, the distance that goes with the angle, and true is returned. At most
        /// one measurement changes per call; false means nothing changed, including when the
        /// annotation or composite is null.
        /// </summary>
        public bool updateLegacyMeasurementIDs()
        {
            DimensionAnnotation annotation = MeasurementAnnotation;
            if (annotation != null)
            {
                CompositeMeasurement compositeMeasurement = annotation.CompositeMeasurement;
                if (compositeMeasurement != null)
                {
                    bool hasAngleMeasurement = false;
                    Sequence measurements = compositeMeasurement.Measurements;
                    // This first pass only looks for the angle, so the second loop relabels
                    // nothing unless an angle is present.
                    foreach (object measurementObject in measurements)
                    {
                        if (((Measurement)measurementObject).MeasurementID == FIRST_REFERENCE_ANGLE_ID)
                        {
                            hasAngleMeasurement = true;
                            break;
                        }
                    }

                    if (hasAngleMeasurement)
                    {
                        foreach (Measurement measurement in measurements)
                        {
                            if (measurement.MeasurementID == FIRST_REFERENCE_DISTANCE_ID)
                            {
                                measurement.MeasurementID = FIRST_REFERENCE_ANGLE_DISTANCE_ID;
                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Fills the holders and text point of a fresh instance; copyTransform uses it to build the
        /// transformed copy.
        /// </summary>
        public static ChamferDimensionUV newChamferDimension(DimensionStyle dimensionStyle, DimensionAnnotation measurementAnnotation, EntityHeaderProperties headerProperties, PointUV startPoint, PointUV endPoint, PointUV textPoint, AxisUV firstReferenceAxis, AxisUV secondReferenceAxis)
        {
            ChamferDimensionUV chamferDimension = new ChamferDimensionUV(dimensionStyle, measurementAnnotation, headerProperties);
            chamferDimension.startPointHolder.setPoint(startPoint);
            chamferDimension.endPointHolder.setPoint(endPoint);
            chamferDimension.firstReferenceAxisHolder.setAxis(firstReferenceAxis);
            chamferDimension.secondReferenceAxisHolder.setAxis(secondReferenceAxis);
            chamferDimension.TextPoint = textPoint;

            return chamferDimension;
        }

        public override void alignTextPointThroughPoint(PointUV alignmentPoint)
        {
            
        }

        /// <summary>
        /// When the dimension follows its style, placement comes from the style's chamfer setting;
        /// otherwise it is fixed at ANNOTATION_OUTSIDE. The setter writes to the style only when
        /// DimensionStyleId is null and the value differs, and otherwise leaves the style
        /// unchanged.
        /// </summary>
        public override int AnnotationPlacement
        {
            get
            {
                return UseAnnotationPlacementFromDimStyle
                    ? getDimensionStyle().chamferDimensionAnnotationPlacement
                    : DimensionStyle.ANNOTATION_OUTSIDE;
            }
            set
            {
                if (DimensionStyleId == null)
                {
                    if (getDimensionStyle().chamferDimensionAnnotationPlacement != value)
                    {
                        getDimensionStyle().chamferDimensionAnnotationPlacement = value;
                    }
                }
            }
        }

        /// <summary>
        /// Returns a new array on each call, first axis then second.
        /// </summary>
        public override Sequence AxisHolders
        {
            get
            {
                Array axisHolders = new Array();

                axisHolders.add(firstReferenceAxisHolder);
                axisHolders.add(secondReferenceAxisHolder);

                return axisHolders;
            }
        }

        /// <summary>
        /// Every point and both axes go through transform, the measurements are copied from this
        /// dimension's composite and refitted to the target style, and a new annotation and
        /// dimension are built from them. Text strings and unit display are then taken from
        /// sourceDimAnnotation, after any dual annotation has been created.
        /// </summary>
        public override DimensionUV copyTransform(TransformUV transform, DimensionStyle targetDimStyle, DimensionAnnotation sourceDimAnnotation)
        {
            DimensionStyle transformedDimStyle = getTransformedDimStyle(targetDimStyle);

            PointUV transformedStartPoint = transform.transform(startPointHolder.getPoint());
            PointUV transformedEndPoint = transform.transform(endPointHolder.getPoint());
            PointUV transformedTextPoint = transform.transform(TextPoint);
            AxisUV transformedFirstReferenceAxis = transform.transform(this.firstReferenceAxisHolder.getAxis());
            AxisUV transformedSecondReferenceAxis = transform.transform(this.secondReferenceAxisHolder.getAxis());

            CompositeMeasurement newComposite = MeasurementAnnotation.CompositeMeasurement.copy();
            // Refits the copied measurements to the transformed style before they seed the new
            // annotation.
            DimensionAnnotation.updateForModifiedDimensionStyle(newComposite.Measurements, -1, sourceDimAnnotation.getUnitOptions(), false, transformedDimStyle, false);

            ChamferDimensionAnnotation transformedAnnotation = new ChamferDimensionAnnotation(transformedDimStyle, sourceDimAnnotation.getUnitOptions(), HeaderProperties.copy(), newComposite.Measurements, new TextBundle(transformedDimStyle.dimTextFont));

            ChamferDimensionUV transformedDimension = ChamferDimensionUV.newChamferDimension(transformedDimStyle, transformedAnnotation, HeaderProperties.copy(), transformedStartPoint, transformedEndPoint, transformedTextPoint, transformedFirstReferenceAxis, transformedSecondReferenceAxis);
            transformedDimension.copyTransformGappedForeshortenedLineSuppressionStates(this, transform);

            // The dual annotation is made only for styles that show dual dimensions, and it is
            // attached to the new dimension before being updated for the style.
            if (transformedDimStyle.showDualDimensions)
            {
                DimensionAnnotation transformedDualAnno = transformedAnnotation.createDualDimensionAnnotation(transformedAnnotation.getUnitOptions(), transformedDimension);
                transformedDimension.setDualAnnotation(transformedDualAnno);
                transformedDualAnno.updateForModifiedDimensionStyle(transformedDimension, null, false);
            }

            transformedAnnotation.setTextStrings(sourceDimAnnotation);
            transformedAnnotation.ShowDimensionUnits = sourceDimAnnotation.ShowDimensionUnits;

            return transformedDimension;
        }

        /// <summary>
        /// Chamfer dimensions expose no double-value holders, so an empty array is returned.
        /// </summary>
        public override Sequence DoubleValueHolders
        {
            get
            {
                Array doubleValueHolders = new Array();

                return doubleValueHolders;
            }
        }

        public OwnedAxisHolderUV FirstReferenceAxisHolder
        {
            get { return this.firstReferenceAxisHolder; }
            set { this.firstReferenceAxisHolder = value; }
        }

        /// <summary>
        /// Returns a one-element array holding the arrow from the last generateFigure, or null when
        /// placement is the taper style, the arrow is not filled, or the first dimension line is
        /// suppressed.
        /// </summary>
        public override FigureUV[] generateArrowHeadFigures(Sequence clipperSet)
        {
            bool nonTaper = AnnotationPlacement == DimensionStyle.ANNOTATION_NONE_OUTSIDE_WITH_TAPER;

            FigureUV firstArrowHeadFigureToAdd = (!nonTaper && FirstArrowHead.Filled && !SuppressFirstDimensionLine) ? firstArrowHeadFigure : null;

            return new FigureUV[] { firstArrowHeadFigureToAdd };
        }

        /// <summary>
        /// Rebuilds the figure from scratch and records the dimension line, shoulder, underline and
        /// gap-generating line in inherited fields; returns an empty composite when clipping
        /// removes the dimension.
        /// </summary>
        public override FigureUV generateFigure(Sequence clipperSet, bool checkForValidFigure)
        {
            clearCachedFigureData();

            // isRemovedByClipping restores the previous set when it finishes, so the set stored
            // here is the one used for the rest of this call.
            ClipperSet = clipperSet;

            double paperSpaceScale = getPaperSpaceScale();

            if (isRemovedByClipping(clipperSet, paperSpaceScale))
            {
                return new CompositeFigureUV();
            }

            CompositeFigureUV dimensionFigure = new CompositeFigureUV();

            // Must run before getDimensionLinePoint and the arrow construction below, because both
            // read dimensionLineAngle.
            setDimensionLineAngle();

            bool generateShoulderLine = false;
            // Shoulder lines are drawn for centered, outside and taper placements; any other
            // placement gets only the leader and underline.
            switch (AnnotationPlacement)
            {
                case DimensionStyle.ANNOTATION_CENTERED:
                case DimensionStyle.ANNOTATION_OUTSIDE:
                case DimensionStyle.ANNOTATION_NONE_OUTSIDE_WITH_TAPER:
                    generateShoulderLine = true;
                    break;
            }

            PointUV midPoint = getAnchorPoint();
            PointUV dimensionLinePoint = getDimensionLinePoint(paperSpaceScale);
            PointUV shoulderEndPoint = DimensionFigureHelper.getShoulderEndPoint(TextPoint, TextPoint, false);

            PointUV arrowPoint1 = midPoint;
            PointUV arrowPoint1DimLineEnd = arrowPoint1;
            // In taper placement no arrow is drawn and the leader starts at the anchor itself,
            // which is then the start point rather than the midpoint.
            if (AnnotationPlacement != DimensionStyle.ANNOTATION_NONE_OUTSIDE_WITH_TAPER)
            {
                double arrowLength = FirstArrowHead.Length * paperSpaceScale;
                double arrowLengthWidthGapping = FirstArrowHead.getEndpointOffsetLength(paperSpaceScale);
                double arrowOffsetOvershoot = DimLineOvershoot * paperSpaceScale;
                // The overshoot is the scaled DimLineOvershoot if it exceeds the arrow's gap
                // offset, otherwise the gap offset times expandScale. Example: scale 1, overshoot
                // 0.5 and offset 1 give 1 * expandScale.
                arrowOffsetOvershoot = arrowOffsetOvershoot > arrowLengthWidthGapping ? arrowOffsetOvershoot : arrowLengthWidthGapping * expandScale;
                // A line runs from a point past the arrow along dimensionLineAngle back to the
                // anchor; its crossing with a circle of arrow length around the anchor marks where
                // the arrow tail meets the leader. With no crossing the leader starts at the
                // anchor.
                LineUV arrowLine = new LineUV(midPoint.getRadialPoint(dimensionLineAngle, arrowLength + arrowOffsetOvershoot), arrowPoint1);
                Sequence intersections = new CircleUV(arrowPoint1, arrowLength).getIntersections(arrowLine);

                if (!intersections.isEmpty())
                {
                    arrowPoint1DimLineEnd = (PointUV)intersections.popFront();
                }

                // The arrow tip sits on the anchor and the arrow points toward the tail point just
                // found.
                AngleUV arrowAngle = arrowPoint1.findAngle(arrowPoint1DimLineEnd);
                firstArrowHeadFigure = FirstArrowHead.getFigure(arrowPoint1, arrowAngle, paperSpaceScale);
                dimensionFigure.addFigure(firstArrowHeadFigure);

                // A short segment from the tip along the arrow angle, lengthened by
                // ARROW_GAP_GENERATION_EXPANSION_FACTOR, is stored in arrow1GapGeneratingLine.
                double gapLength = FirstArrowHead.Length * paperSpaceScale * DimensionUV.ARROW_GAP_GENERATION_EXPANSION_FACTOR;
                PointUV arrow1GapPoint1 = arrowPoint1.getRadialPoint(arrowAngle, gapLength);
                arrow1GapGeneratingLine = new LineUV(arrowPoint1, arrow1GapPoint1);
            }

            // Suppressing the first dimension line also drops the shoulder, while the underline
            // and tolerance box are still added.
            if (!SuppressFirstDimensionLine)
            {
                dimensionLine1 = new LineUV(arrowPoint1DimLineEnd, dimensionLinePoint);//@точка начала и точка конца по которым строим диммешн. лайн 
                dimensionFigure.addFigure(dimensionLine1);

                if (generateShoulderLine)
                {
                    shoulderLine = new LineUV(shoulderEndPoint, dimensionLinePoint);

                    dimensionFigure.addFigure(shoulderLine);
                }
            }

            dimensionTextUnderline = DimensionFigureHelper.getDimensionTextUnderline(TextPoint, shoulderEndPoint);

            dimensionFigure.addFigure(dimensionTextUnderline);
            dimensionFigure.addFigure(DimensionFigureHelper.getBasicToleranceBox(TextPoint));

            updateAssociativeEntityFiguresMap();

            return dimensionFigure;
        }

        public override IPointHolderUV getEndHolder()
        {
            return endPointHolder;
        }

        /// <summary>
        /// Extents span only the anchor and the text point; an anchor that clips away yields the
        /// empty extent.
        /// </summary>
        public override ExtentUV getExtents(bool includeReferencePoints,double? overrideScaleFactor=null)
        {
            PointUV midPoint = getAnchorPoint();

            if (midPoint == null)
            {
                return ExtentUV.EMPTY_UV;
            }

            PointUV[] points = new PointUV[] { midPoint, TextPoint };

            return ExtentUV.fromPoints(new Array(points));

        }

        /// <summary>
        /// Point holders come first, then axis holders; the text point is not among them.
        /// </summary>
        public override Sequence getOwnedValueHolders()
        {
            Sequence ownedValueHolders = new Array();

            Copying.copy(PointHolders, ownedValueHolders);
            Copying.copy(AxisHolders, ownedValueHolders);

            return ownedValueHolders;
        }

        public override IPointHolderUV getStartHolder()
        {
            return startPointHolder;
        }

        /// <summary>
        /// A dimension that is not clipable is never removed. Otherwise it is removed when either
        /// end point or the anchor clips away under the given set, and the finally block restores
        /// the previous ClipperSet on every path, including the early return.
        /// </summary>
        public override bool isRemovedByClipping(Sequence clipperSet, double paperSpaceScale)
        {
            Sequence savedClipperSet = ClipperSet;

            if (!Clipable)
            {
                return false;
            }

            try
            {

                ClipperSet = clipperSet;

                if ((getClippedPoint(startPointHolder.getPoint()) == null) || (getClippedPoint(endPointHolder.getPoint()) == null) || (getAnchorPoint() == null))
                {
                    return true;
                }
            }
            finally
            {
                ClipperSet = savedClipperSet;
            }

            return false;
        }

        public override Sequence PointHolders
        {
            get
            {
                Array pointHolders = new Array();

                pointHolders.add(startPointHolder);
                pointHolders.add(endPointHolder);

                return pointHolders;
            }
        }

        public OwnedAxisHolderUV SecondReferenceAxisHolder
        {
            get { return this.secondReferenceAxisHolder; }
            set { this.secondReferenceAxisHolder = value; }
        }

        public override AngleUV TextOrientationAngle
        {
            get
            {
                return DimensionFigureHelper.getTextOrientationAngle(dimensionLineAngle);
            }
        }

        public override PointUV TextPoint
        {
            get { return this.textPoint; }
            set { this.textPoint = value; }
        }

        /// <summary>
        /// Returns 0 when any holder is null or the axes do not intersect. The point nearer the
        /// first axis gives ID 0 as its distance to the intersection, and the farther point gives
        /// ID 1. Example: first axis along x, second along y, points (3,0) and (0,4): (3,0) lies at
        /// distance 0 from the x axis, so ID 0 gives 3 and ID 1 gives 4.
        /// </summary>
        protected internal override double calculateMeasurement(int measurementID)
        {
            if ((startPointHolder == null) || (endPointHolder == null) || (firstReferenceAxisHolder == null) || (secondReferenceAxisHolder == null))
            {
                return 0.0d;
            }

            double measurement = 0.0d;

            PointUV firstPoint = startPointHolder.getPoint();
            PointUV secondPoint = endPointHolder.getPoint();

            AxisUV firstAxisForMeasurement = firstReferenceAxisHolder.getAxis();
            AxisUV secondAxisForMeasurement = secondReferenceAxisHolder.getAxis();

            PointUV intersection = firstAxisForMeasurement.findIntersection(secondAxisForMeasurement);

            if (intersection != null)
            {

                PointUV firstDimensionPoint = null;
                PointUV secondDimensionPoint = null;

                double firstPointDistance = System.Math.Abs(firstPoint.distance(firstAxisForMeasurement));
                // Holds the second point's distance only for the comparison; when both distances
                // are equal, the second point is taken as the nearer one.
                measurement = System.Math.Abs(secondPoint.distance(firstAxisForMeasurement));

                firstDimensionPoint = (firstPointDistance < measurement) ? firstPoint : secondPoint;
                secondDimensionPoint = firstDimensionPoint == firstPoint ? secondPoint : firstPoint;

                if (measurementID == FIRST_REFERENCE_DISTANCE_ID)
                {
                    return firstDimensionPoint.distance(intersection);
                }
                if (measurementID == SECOND_REFERENCE_DISTANCE_ID)
                {
                    return secondDimensionPoint.distance(intersection);
                }
                // The angle between the chamfer line and the first axis is folded into 0 to 90
                // degrees by taking the cosine's absolute value. In the example the chamfer runs
                // along (-3,4), whose normalized dot with the x direction has magnitude 0.6, about
                // 53.13 degrees, returned in radians.
                if (measurementID == FIRST_REFERENCE_ANGLE_ID)
                {
                    VectorUV firstDirectionVectorNormal = new AxisUV(firstPoint, secondPoint).direction.normalize();
                    VectorUV secondDirectionVectorNormal = firstAxisForMeasurement.direction.normalize();
                    double cosine = firstDirectionVectorNormal.dotProduct(secondDirectionVectorNormal);
                    if (cosine < 0)
                        cosine = -cosine;
                    return AngleUV.fromCosine(cosine).Radians;
                }
                
                // The farther point is projected onto the first axis and measured to the nearer
                // point; in the example (0,4) projects to (0,0), which lies 3 from (3,0).
                if(measurementID == FIRST_REFERENCE_ANGLE_DISTANCE_ID)
                {
                    return firstAxisForMeasurement.getPointProjection(secondDimensionPoint).distance(firstDimensionPoint);
                }
            }
            return 0.0d;
        }

        /// <summary>
        /// The anchor is the start point in taper placement and the midpoint of the two ends
        /// otherwise, passed through getClippedPoint. It is null when clipped away, which callers
        /// treat as removed or empty.
        /// </summary>
        private PointUV getAnchorPoint()
        {
            PointUV unclippedPoint = AnnotationPlacement == DimensionStyle.ANNOTATION_NONE_OUTSIDE_WITH_TAPER
                ? startPointHolder.getPoint()
                : PointUV.midPoint(startPointHolder.getPoint(), endPointHolder.getPoint());
            return getClippedPoint(unclippedPoint);
        }

        /// <summary>
        /// The text point is passed for both text arguments, and the result depends on the current
        /// dimensionLineAngle.
        /// </summary>
        private PointUV getDimensionLinePoint(double paperSpaceScale)
        {
            return DimensionFigureHelper.getDimensionLinePoint(TextPoint, TextPoint, null, dimensionLineAngle, getAnchorPoint(), paperSpaceScale, false);
        }

        /// <summary>
        /// Taper placement follows the chamfer line from start to end; other placements aim from
        /// the anchor toward the dimension-line point, which is itself computed with the previous
        /// angle.
        /// </summary>
        private void setDimensionLineAngle()
        {
            dimensionLineAngle = AnnotationPlacement == DimensionStyle.ANNOTATION_NONE_OUTSIDE_WITH_TAPER
                ? new LineUV(startPointHolder.getPoint(), endPointHolder.getPoint()).Angle
                : getAnchorPoint().findAngle(getDimensionLinePoint(getPaperSpaceScale()));
        }
    }
}
