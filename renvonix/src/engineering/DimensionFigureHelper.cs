/*
 * Works out where a dimension's text-related geometry goes: the rotated basic-tolerance box, the
 * point where the dimension line meets the text, the shoulder end point, the text underline and
 * the text orientation. Every method reads its inputs from the DimensionUV passed to the
 * constructor, and most branch on that dimension's AnnotationPlacement. Several methods also
 * branch on the quadrant of the angle from the origin to a text offset. Quadrants 1 and 4 pick the
 * left line end, pull the shoulder to the left and draw the underline toward positive u. Any other
 * quadrant mirrors this.
 */
using com.renvonix.geometry;
using com.objectspace.jgl;

namespace com.renvonix.engineering
{
    /*
	 * Helper class for assisting DimensionUV in figure calculations.
	 */
    public class DimensionFigureHelper
    {
        private DimensionUV dimensionUV;

        public DimensionFigureHelper(DimensionUV dimensionUV)
        {
            this.dimensionUV = dimensionUV;
        }

        // Returns a bounding box around the text point for basic tolerance text.
        public virtual RectangleUV getBasicToleranceBox(PointUV textPoint)
        {
            RectangleUV rectangle = new RectangleUV();
            // Only the additive-both-sides tolerance type gets a real box; every other type
            // returns a freshly constructed RectangleUV.
            if (dimensionUV.getDimensionStyle().toleranceType == DimensionStyle.TOLERANCE_TYPE.ADDITIVE_BOTH_SIDES)
            {
                rectangle = dimensionUV.BasicToleranceGuideBox;
                // The guide box is turned by the text orientation angle about the text point, so
                // the box follows rotated text.
                TransformUV transform = TransformUV.newRotationAboutPoint(dimensionUV.TextOrientationAngle, textPoint);
                rectangle.applyTransform(transform);
            }
            return rectangle;
        }

        public virtual PointUV getDimensionLinePoint(PointUV textOffset, PointUV textPoint, bool? textOutsideCircle, AngleUV dimensionLineAngle, PointUV centerPoint, double paperSpaceScale, bool bSuppressTextGap)
        {
            // Computed up front because both the inside-circle early return and the PARALLEL_ABOVE
            // case use it.
            PointUV offsetTextPoint = getOffsetTextPoint(dimensionLineAngle);
            // A null flag is treated like "outside": only an explicit false returns the offset
            // text point.
            if (textOutsideCircle.HasValue && !textOutsideCircle.Value)
                return offsetTextPoint;

            switch (dimensionUV.AnnotationPlacement)
            {
                case DimensionStyle.ANNOTATION_PLACEMENT.PARALLEL:
                    // Takes the line break closest to the center along the direction from the
                    // center toward the text.
                    return centerPoint.getClosestPoint(dimensionUV.getLineBreaks(centerPoint.findAngle(textPoint), true));
                case DimensionStyle.ANNOTATION_PLACEMENT.PARALLEL_ABOVE:
                    PointUV start = offsetTextPoint;
                    VectorUV direction = new VectorUV(centerPoint, start).normalize();
                    // Steps outward from the center by half the gapped text width; with a width of
                    // 4 the point lands 2 units beyond the offset text point.
                    return start.offset(direction.scale(dimensionUV.GappedTextBox.Width / 2));
                case DimensionStyle.ANNOTATION_PLACEMENT.ABOVE_AND_BELOW_HORIZONTAL:
                    AxisUV topAxis = new AxisUV(centerPoint, dimensionLineAngle);
                    // A horizontal axis half the gapped box height below the text is intersected
                    // with the dimension line through the center.
                    AxisUV bottomAxis = new AxisUV(textPoint.offset(0, -dimensionUV.GappedTextBox.Height / 2), AngleUV.ZERO);
                    return topAxis.findIntersection(bottomAxis);
                default:
                    AngleUV textOffsetAngle = getTextOffsetAngle(textOffset);
                    PointUV endPoint = getShoulderEndPoint(textOffset, textPoint, bSuppressTextGap);
                    // With ShoulderLength 0.25 and paperSpaceScale 4, quadrant 1 gives a point 1
                    // unit left of the shoulder end; other quadrants give a point 1 unit to its
                    // right.
                    switch (textOffsetAngle.Quadrant)
                    {
                        case 1:
                        case 4:
                            return new PointUV(endPoint.u - dimensionUV.ShoulderLength * paperSpaceScale, endPoint.v);
                        default:
                            return new PointUV(endPoint.u + dimensionUV.ShoulderLength * paperSpaceScale, endPoint.v);
                    }
            }
        }

        public LineUV getDimensionTextUnderline(PointUV textPoint, PointUV shoulderEndPoint)
        {
            LineUV result = new LineUV();
            // Only the two horizontal-above placements get an underline; the rest return a default
            // LineUV.
            switch (dimensionUV.AnnotationPlacement)
            {
                case DimensionStyle.ANNOTATION_PLACEMENT.ABOVE_HORIZONTAL:
                case DimensionStyle.ANNOTATION_PLACEMENT.ABOVE_AND_BELOW_HORIZONTAL:
                    // The quadrant of textPoint's angle from the origin decides whether the
                    // underline runs toward positive or negative u, for one full gapped-box width.
                    double underscoreOffset = getUnderscoreOffset(textPoint);
                    result.modifyLine(shoulderEndPoint, shoulderEndPoint.offset(underscoreOffset, 0));
                    break;
            }
            return result;
        }

        public PointUV getOffsetTextPoint(AngleUV dimensionLineAngle)
        {
            double parallelAboveTextOffset = dimensionUV.calculateParallelAboveTextOffset();
            // With no parallel-above offset, the dimension's text point is returned as is.
            if (parallelAboveTextOffset == 0)
                return dimensionUV.TextPoint;
            // The point moves a quarter turn clockwise from the text orientation, by the offset
            // distance.
            return dimensionUV.TextPoint.getRadialPoint(getTextOrientationAngle(dimensionLineAngle).subtract(AngleUV.HALF_PI), parallelAboveTextOffset);
        }

        public PointUV getShoulderEndPoint(PointUV textOffset, PointUV defaultShoulderEndPoint, bool bIgnoreHorizontalAboveGap)
        {
            Sequence lineBreaks = dimensionUV.getLineBreaks(AngleUV.ZERO, true);
            // At least two break points are needed; otherwise the caller's default is returned.
            if (lineBreaks != null && lineBreaks.size() > 1)
            {
                PointUV lineEnd1 = (PointUV)lineBreaks.at(0);
                PointUV lineEnd2 = (PointUV)lineBreaks.at(1);
                // Swapping makes lineEnd1 the end with the smaller u, which the quadrant switch
                // below relies on.
                if ((lineEnd1.u - lineEnd2.u) > 0)
                {
                    PointUV temp = lineEnd2;
                    lineEnd2 = lineEnd1;
                    lineEnd1 = temp;
                }

                if (dimensionUV.AnnotationPlacement == DimensionStyle.ANNOTATION_PLACEMENT.ABOVE_HORIZONTAL
                || dimensionUV.AnnotationPlacement == DimensionStyle.ANNOTATION_PLACEMENT.ABOVE_AND_BELOW_HORIZONTAL)
                {
                    RectangleUV gappedTextBox = dimensionUV.getGappedTextBox(bIgnoreHorizontalAboveGap);
                    double offset = -gappedTextBox.Height / 2;
                    if (bIgnoreHorizontalAboveGap)
                    {
                        // When the gap is ignored, both ends first take the box centroid's v. For
                        // example, with centroid v 5 and height 2, both ends end at v 4.
                        lineEnd1 = new PointUV(lineEnd1.u, gappedTextBox.Centroid.v);
                        lineEnd2 = new PointUV(lineEnd2.u, gappedTextBox.Centroid.v);
                    }
                    lineEnd1 = lineEnd1.offset(0, offset);
                    lineEnd2 = lineEnd2.offset(0, offset);
                }

                switch (getTextOffsetAngle(textOffset).Quadrant)
                {
                    case 1:
                    case 4:
                        return lineEnd1;
                    default:
                        return lineEnd2;
                }
            }
            return defaultShoulderEndPoint;
        }

        public AngleUV getTextOrientationAngle(AngleUV dimensionLineAngle)
        {
            // Horizontal placements always use a zero angle; others use the viewable form of the
            // dimension-line angle.
            switch (dimensionUV.AnnotationPlacement)
            {
                case DimensionStyle.ANNOTATION_PLACEMENT.HORIZONTAL:
                case DimensionStyle.ANNOTATION_PLACEMENT.ABOVE_HORIZONTAL:
                case DimensionStyle.ANNOTATION_PLACEMENT.ABOVE_AND_BELOW_HORIZONTAL:
                    return AngleUV.ZERO;
                default:
                    return dimensionUV.getViewableAngle(dimensionLineAngle);
            }
        }

        private AngleUV getTextOffsetAngle(PointUV textOffset)
        {
            return PointUV.ORIGIN_UV.findAngle(textOffset);
        }

        private double getUnderscoreOffset(PointUV textOffset)
        {
            switch (getTextOffsetAngle(textOffset).Quadrant)
            {
                case 1:
                case 4:
                    return dimensionUV.GappedTextBox.Width;
                default:
                    return -dimensionUV.GappedTextBox.Width;
            }
        }
    }
}
