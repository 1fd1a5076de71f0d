/*
 * Builds and positions the angular dimensions for a revolve feature from the producer's sketch,
 * revolve axis, angles and boundary condition. updateDimensions reads the sketch plane, figure and
 * extents. It then builds a dimension plane through the point on the axis nearest the center of
 * the extents, using the axis direction. Next it creates the forward angular dimension on first
 * use and repositions it. A reverse dimension is handled the same way, but only for unequal-angle
 * conditions with a real reverse angle. The properties only expose what the last update stored, so
 * they stay null until updateDimensions has run with a non-null sketch and axis.
 */
using System;
using com.renvonix.utils;
using com.renvonix.engineering;
using com.renvonix.geometry;
using com.renvonix.parametrics;
using com.renvonix.topology;
using com.renvonix.executive;
using com.objectspace.jgl;
using com.renvonix.executive.locale;
using Array = com.objectspace.jgl.Array;

namespace com.renvonix.design
{
    public sealed class RevolveSketchConsort
    {
        /// <summary>
        /// Queried again on every update for the sketch, axis, angles, thin offset, boundary
        /// condition and default dimension style, so changes to it show up at the next
        /// updateDimensions.
        /// </summary>
        private IRevolveSketchProducer producer;
        private MeasurementFormat distanceFormat;
        private MeasurementFormat angleFormat;
        private UnitOptions unitOptions;
        private DimensionStyle dimStyle;

        public RevolveSketchConsort(IRevolveSketchProducer producer, MeasurementFormat distanceFormat, MeasurementFormat angleFormat, 
            UnitOptions unitOptions, DimensionStyle dimStyle)
        {
            this.producer = producer;
            this.distanceFormat = distanceFormat;
            this.angleFormat = angleFormat;
            this.unitOptions = unitOptions;
            this.dimStyle = dimStyle;
        }

        /// <summary>
        /// Builds a new array on each call, forward dimension first, then reverse, skipping
        /// whichever is null; before any update it is empty.
        /// </summary>
        public Sequence AllDimensions
        {
            get
            {
                Array array = new Array();
                if (revolveDimensionXYZ != null)
                    array.add(revolveDimensionXYZ);

                if (reverseRevolveDimensionXYZ != null)
                    array.add(reverseRevolveDimensionXYZ);

                return array;
            }
        }

        public PlaneXYZ DimensionPlane
        {
            get
            {
                return dimensionPlane;
            }
        }

        public DimensionXYZ RevolveDimension
        {
            get
            {
                return revolveDimensionXYZ;
            }
        }

        public DimensionXYZ ReverseRevolveDimension
        {
            get
            {
                return reverseRevolveDimensionXYZ;
            }
        }

        public ExtentUV SketchExtents
        {
            get
            {
                return sketchExtents;
            }
        }

        public FigureUV SketchFigure
        {
            get
            {
                return sketchFigure;
            }
        }

        public PlaneXYZ SketchPlane
        {
            get
            {
                return sketchPlane;
            }
        }

        /// <summary>
        /// Returns without touching any state when the sketch or the axis is null, so earlier
        /// results stay in place.
        /// </summary>
        public void updateDimensions()
        {
            IDesignSketch sketch = producer.Sketch;
            AxisXYZ axis = producer.RevolveAxis;
            if (sketch != null && axis != null)
            {
                // get the positional stuff
                sketchPlane = sketch.getPlane();
                sketchFigure = sketch.Figure;
                sketchExtents = sketchFigure.Extents;
                // For a thin feature the extents grow by the outside offset, so the center and the
                // text offset below account for the wall.
                if (producer.Thin)
                    sketchExtents = sketchExtents.expand(producer.OutsideOffset.Double.Value);

                PointUV sketchCentroid = sketchExtents.Center;
                // The axis is brought into sketch UV coordinates so the point on it nearest the
                // extents center can be found and mapped back into space.
                AxisUV revolveAxisUV = new AxisUV(sketchPlane.mapXYZtoUV(axis.origin), sketchPlane.mapXYZtoUV(axis.direction));
                PointUV closestRevolveAxisToCentroid = revolveAxisUV.nearest(sketchCentroid);
                PointXYZ closestRevolveAxisToCentroid_XYZ = sketchPlane.mapUVtoXYZ(closestRevolveAxisToCentroid);
                // Must follow the assignments above, since the helper reads sketchExtents and
                // sketchPlane.
                double textOffset = getTextPointOffsetFromSketchCenter(closestRevolveAxisToCentroid_XYZ, sketchCentroid);

                dimensionPlane = new PlaneXYZ(closestRevolveAxisToCentroid_XYZ, axis.direction);

                // get the angular offsetting stuff
                AngleUV revolveAngle = producer.RevolveAngle.Angle;
                // A missing reverse angle counts as zero, which means no reverse
                // dimension is shown below.
                AngleUV reverseRevolveAngle = producer.ReverseRevolveAngle != null ? producer.ReverseRevolveAngle.Angle : AngleUV.ZERO;

                // A zero or full-turn revolve clears the forward dimension and skips all placement
                // below.
                if (revolveAngle.Equals(AngleUV.ZERO) || revolveAngle.Equals(AngleUV.TWO_PI))
                {
                    if (revolveDimensionXYZ != null)
                    {
                        revolveDimensionXYZ = null;
                        return;
                    }
                }
                else
                {
                    bool noReverseAngle = reverseRevolveAngle.Equals(AngleUV.ZERO) || reverseRevolveAngle.Equals(AngleUV.TWO_PI);
                    // Created once and reused; later updates only move it to the new plane and
                    // geometry.
                    if (revolveDimensionXYZ == null)
                    {
                        // initialize the angle measurement
                        Measurement angleMeas = new Measurement(0, this.angleFormat, -1);
                        angleMeas.Tolerance = new Tolerance(dimStyle, true);
                        // Styles the measurement before the annotation is built from it.
                        DimensionAnnotation.updateForModifiedDimensionStyle(angleMeas, 2, unitOptions, false, dimStyle, false);
                        DimensionAnnotation angularAnnotation = null;
                        angularAnnotation = new DimensionAnnotation(dimStyle, unitOptions, (new EntityHeaderProperties(0, null)), angleMeas, new TextBundle(dimStyle.dimTextFont));
                        revolveDimensionUV = new AngularDimensionUV(producer.DefaultDimensionStyle, angularAnnotation, (new EntityHeaderProperties(0, null)));
                        // The dual annotation needs the dimension it belongs to, so it is made
                        // after revolveDimensionUV.
                        if (dimStyle.showDualDimensions)
                        {
                            DimensionAnnotation dualAnnotation = null;
                            dualAnnotation = angularAnnotation.createDualDimensionAnnotation(angularAnnotation.getUnitOptions(), revolveDimensionUV);
                            revolveDimensionUV.setDualAnnotation(dualAnnotation);
                            dualAnnotation.updateForModifiedDimensionStyle(revolveDimensionUV, null, false);
                        }
                        // Lets the angle show sweeps past half a turn, up to just under a full
                        // turn.
                        revolveDimensionUV.AllowAngleGreaterThan180 = true;
                        revolveDimensionUV.setDriver(producer.RevolveAngle, false);
                        revolveDimensionUV.Format = angleFormat;
                        revolveDimensionXYZ = new AngularDimensionXYZ(revolveDimensionUV, dimensionPlane, producer.RevolveAngle);
                    }

                    // Re-applied every call because dimensionPlane is rebuilt above each time.
                    revolveDimensionXYZ.setPlane(dimensionPlane);

                    // get the dimension stuff
                    PointUV sketchCentroid_Dim = dimensionPlane.mapXYZtoUV(sketchPlane.mapUVtoXYZ(sketchCentroid));
                    PointUV rotatedCentroid = TransformUV.newRotation(revolveAngle).transform(sketchCentroid_Dim);

                    // For a mid-plane condition the start ray is turned back by half the angle, so
                    // the sweep straddles the sketch; a 90 degree revolve runs from -45 to +45
                    // degrees.
                    if (producer.BoundaryCondition is IMidPlaneAngleCondition)
                    {
                        sketchCentroid_Dim = TransformUV.newRotation(revolveAngle.divideBy(2).reverse()).transform(sketchCentroid_Dim);
                        rotatedCentroid = TransformUV.newRotation(revolveAngle).transform(sketchCentroid_Dim);
                    }

                    AxisUV centroidRay = new AxisUV(PointUV.ORIGIN_UV, sketchCentroid_Dim);
                    AxisUV rotatedCentroidRay = new AxisUV(PointUV.ORIGIN_UV, rotatedCentroid);
                    double distAt45degRotation = textOffset;
                    double dc = sketchCentroid_Dim.asVector().Length;

                    // the centroid (+ offset) is the radial distance at 0-revolve angle
                    double textRadialDistance = dc + textOffset + distAt45degRotation;

                    // textpoint is not rotated centroid unit vector scaled by radial distance
                    PointUV textPoint = TransformUV.newRotation(revolveAngle.divideBy(2)).transform(sketchCentroid_Dim);
                    textPoint = textPoint.normalize().scale(textRadialDistance);

                    // For a negative angle the rotated ray and point are passed first and the
                    // start ray second, the opposite order from a positive angle.
                    if (revolveAngle.isLessThan(AngleUV.ZERO))
                        revolveDimensionUV.modifyDimension
                            (rotatedCentroidRay, centroidRay, rotatedCentroid, sketchCentroid_Dim, textPoint);
                    else
                        revolveDimensionUV.modifyDimension
                            (centroidRay, rotatedCentroidRay, sketchCentroid_Dim, rotatedCentroid, textPoint);

                    // Without an unequal-angle condition, or with a reverse angle of zero or a
                    // full turn, the reverse dimension is dropped in the else branch.
                    if (producer.BoundaryCondition is IUnequalAngleCondition && !noReverseAngle)
                    {
                        if (reverseRevolveDimensionXYZ == null)
                            createReverseRevolveDimensionXYZ();

                        reverseRevolveDimensionXYZ.setPlane(dimensionPlane);
                        // Starts again from the unshifted centroid and rotates by the negated
                        // reverse angle, so the reverse sweep runs the other way: 30 degrees ends
                        // at -30 degrees with the text at -15.
                        PointUV neg_sketchCentroid_Dim = dimensionPlane.mapXYZtoUV(sketchPlane.mapUVtoXYZ(sketchCentroid));
                        PointUV rev_rotatedCentroid = TransformUV.newRotation(reverseRevolveAngle.reverse()).transform(neg_sketchCentroid_Dim);

                        AxisUV neg_centroidRay = new AxisUV(PointUV.ORIGIN_UV, neg_sketchCentroid_Dim);
                        AxisUV rev_rotatedCentroidRay = new AxisUV(PointUV.ORIGIN_UV, rev_rotatedCentroid);

                        // textpoint is not rotated centroid unit vector scaled by radial distance
                        PointUV reverse_textPoint = TransformUV.newRotation(reverseRevolveAngle.divideBy(2).reverse()).transform(neg_sketchCentroid_Dim);
                        reverse_textPoint = reverse_textPoint.normalize().scale(textRadialDistance);

                        // The ray order is the mirror of the forward case because this sweep goes
                        // in the opposite sense.
                        if (reverseRevolveAngle.isLessThan(AngleUV.ZERO))
                            reverseRevolveDimensionUV.modifyDimension
                                (neg_centroidRay, rev_rotatedCentroidRay, neg_sketchCentroid_Dim, rev_rotatedCentroid, reverse_textPoint);
                        else
                            reverseRevolveDimensionUV.modifyDimension
                                (rev_rotatedCentroidRay, neg_centroidRay, rev_rotatedCentroid, neg_sketchCentroid_Dim, reverse_textPoint);
                    }
                    else
                        reverseRevolveDimensionXYZ = null;
                }
            }
        }

        /// <summary>
        /// Casts a line from the centroid along the vector built from the axis point and the
        /// centroid, scaled by the larger extent side. It returns the distance to the first hit on
        /// the extents rectangle. If there is no hit it returns that larger side: extents 4 wide
        /// and 6 high give 6. It depends on sketchExtents and sketchPlane already being set.
        /// </summary>
        private double getTextPointOffsetFromSketchCenter(PointXYZ revolvePoint, PointUV sketchCentroid)
        {
            // use an offset based on distance along direction from sketch centroid to revolvepoint
            // handle the case where there is no intersection with the sketch extents
            double rectangleSize = sketchExtents.Width;
            double d = System.Math.Max(sketchExtents.Height, rectangleSize);
            VectorUV direction = new VectorUV(sketchPlane.mapXYZtoUV(revolvePoint), sketchCentroid);
            LineUV line = new LineUV(sketchCentroid, sketchCentroid.offset(direction.scale(d)));
            RectangleUV rectangle = new RectangleUV(sketchExtents);
            Sequence seq = line.getIntersections(rectangle);
            if (!seq.isEmpty())
            {
                // The first point of the intersection sequence is taken as the hit.
                PointUV nearestIntersection = (PointUV)line.getIntersections(rectangle).front();
                d = sketchCentroid.distance(nearestIntersection);
            }

            return d;
        }

        /// <summary>
        /// Same construction as the forward dimension but driven by ReverseRevolveAngle. It uses
        /// dimensionPlane, so it must run after updateDimensions has set that plane.
        /// </summary>
        private void createReverseRevolveDimensionXYZ()
        {
            // initialize the angle measurement
            Measurement angleMeas = new Measurement(0, this.angleFormat, -1);
            angleMeas.Tolerance = new Tolerance(dimStyle, true);
            DimensionAnnotation.updateForModifiedDimensionStyle(angleMeas, 2, unitOptions, false, dimStyle, false);
            DimensionAnnotation angularAnnotation = null;
            angularAnnotation = new DimensionAnnotation(dimStyle, unitOptions, (new EntityHeaderProperties(0, null)), angleMeas, new TextBundle(dimStyle.dimTextFont));
            reverseRevolveDimensionUV = new AngularDimensionUV(producer.DefaultDimensionStyle, angularAnnotation, (new EntityHeaderProperties(0, null)));
            if (dimStyle.showDualDimensions)
            {
                DimensionAnnotation dualAnnotation = null;
                dualAnnotation = angularAnnotation.createDualDimensionAnnotation(angularAnnotation.getUnitOptions(), reverseRevolveDimensionUV);
                reverseRevolveDimensionUV.setDualAnnotation(dualAnnotation);
                dualAnnotation.updateForModifiedDimensionStyle(reverseRevolveDimensionUV, null, false);
            }
            reverseRevolveDimensionUV.AllowAngleGreaterThan180 = true;
            reverseRevolveDimensionUV.setDriver(producer.ReverseRevolveAngle, false);
            reverseRevolveDimensionUV.Format = angleFormat;
            reverseRevolveDimensionXYZ = new AngularDimensionXYZ(reverseRevolveDimensionUV, dimensionPlane, producer.ReverseRevolveAngle);
        }


        private const double STANDARD_TEXT_OFFSET = 1.0;
        private const double STANDARD_TEXT_MULTIPLE = 3.0;

        /// <summary>
        /// Results of the last updateDimensions; null until it has run with a sketch and axis.
        /// </summary>
        private PlaneXYZ sketchPlane;
        private FigureUV sketchFigure;
        private ExtentUV sketchExtents;
        private PlaneXYZ dimensionPlane;
        private DimensionXYZ revolveDimensionXYZ;
        /// <summary>
        /// The UV dimension is kept alongside its XYZ wrapper because modifyDimension is called on
        /// it on each update.
        /// </summary>
        private AngularDimensionUV revolveDimensionUV;
        private DimensionXYZ reverseRevolveDimensionXYZ;
        private AngularDimensionUV reverseRevolveDimensionUV;
    }
}
