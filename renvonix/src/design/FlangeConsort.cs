/*
 * Builds and keeps one linear depth dimension for a multi-edge flange operation, placed in a plane
 * through the first flange edge and turned by the bend angle. Each run of updateDimensions reads
 * the edge, leg length, bend angle and reversed flag from the operation. The first complete run
 * creates the dimension annotation; later runs only move its plane and end points. The read-only
 * properties expose the results, which stay null or zero until a run gets that far.
 */
using System;
using com.renvonix.engineering;
using com.renvonix.executive;

using com.renvonix.topology;
using com.renvonix.utils;
using com.renvonix.geometry;
using com.renvonix.executive.locale;

namespace com.renvonix.design
{
    /// <summary>
    /// A class for dealing with the depth dimension of multi edge flanges.
    /// </summary>
    public sealed class FlangeConsort
    {
        private MeasurementFormat distanceFormat;
        private UnitOptions unitOptions;
        private DimensionStyle dimStyle;

        private PlaneXYZ dimensionPlane = null;
        private DimensionXYZ depthDimensionXYZ = null;
        private LinearDimensionUV depthDimensionUV = null;

        /// <summary>
        /// Holds the leg length signed by the reversed flag; updateDimensions sets it.
        /// </summary>
        private double adjustedDepth = 0;

        private SM.IMultiEdgeFlangeOperation flangeOperation;

        /// <summary>
        /// This field is static, so each new instance overwrites the value seen by every other
        /// instance.
        /// </summary>
        private static double modelUnitConversionFactor = 1d;

        public FlangeConsort(SM.IMultiEdgeFlangeOperation flangeOperation,
            MeasurementFormat distanceFormat,
            MeasurementFormat angleFormat,
            UnitOptions unitOptions,
            DimensionStyle dimStyle,
            double modelUnitConversionFactor)
        {
            this.flangeOperation = flangeOperation;
            this.distanceFormat = distanceFormat;
            FlangeConsort.modelUnitConversionFactor = modelUnitConversionFactor;
            this.unitOptions = unitOptions;
            this.dimStyle = dimStyle;
        }

        public double AdjustedDepth
        {
            get { return adjustedDepth; }
        }
        public objectspace.jgl.Sequence AllDimensions
        {
            get
            {
                // Builds a new array on each call; it holds the depth dimension once that exists
                // and is empty before.
                objectspace.jgl.Array arr = new objectspace.jgl.Array();
                if (depthDimensionXYZ != null)
                {
                    arr.add(depthDimensionXYZ);
                }
                return arr;
            }
        }
        public DimensionXYZ DepthDimension
        {
            get { return depthDimensionXYZ; }
        }
        public PlaneXYZ DimensionPlane
        {
            get { return dimensionPlane; }
        }

        /// <summary>
        /// Returns the first adjacent face flagged as a layer face, in the order the edge's face
        /// list yields them, or null when there is none.
        /// </summary>
        public IFace getLayerFace(IEdge edge)
        {
            objectspace.jgl.ForwardIterator it = edge.getFaces().start();
            while (!it.atEnd())
            {
                IFace face = (IFace)it.nextElement();
                if (face.LayerFace)
                {
                    return face;
                }
            }
            return null;
        }

        public void updateDimensions()
        {
            IEdge edge = null;
            try
            {
                // If getting the edge fails, the update ends silently and the previous plane and
                // dimension stay as they were.
                edge = flangeOperation.getFirstFlangeEdge();
            }
            catch (Exception)
            {
                return;
            }
            com.renvonix.parametrics.IDoubleParameter flangeLength = flangeOperation.LegLength;
            com.renvonix.parametrics.IAngleParameter angleParameter = flangeOperation.BendAngle;
            if (edge != null && flangeLength != null)
            {
                double offset = 0;
                PointUV depthStart = null;
                PointUV depthEnd = null;
                bool reverse = flangeOperation.Reversed;

                PointXYZ start = edge.StartPoint;
                IFace layerFace = getLayerFace(edge);
                if (layerFace == null)
                {
                    return;
                }
                VectorXYZ normal = null;
                // A cylinder has no single normal, so for a cylindrical face the normal comes from
                // the tangent plane at the edge start.
                if (layerFace.Cylindrical)
                {
                    normal = layerFace.getTangentPlane(start).getAxisPerpendicular(start).direction;
                }
                else
                {
                    normal = layerFace.Normal;
                }
                if (normal == null)
                {
                    return;
                }
                // The flange direction is the coedge direction on the layer face. Crossing it with
                // the normal gives a perpendicular, which is turned about an axis along the edge
                // by the reversed bend angle to give the plane's second direction.
                VectorXYZ flangeDirection = edge.getCoedgeDirection(layerFace.Handle);
                VectorXYZ perpendicular = flangeDirection.crossProduct(normal);
                VectorXYZ resultantVector = TransformXYZ.newRotationAboutAxis(angleParameter.Angle.reverse(),
                    new AxisXYZ(edge.StartPoint, flangeDirection)).transform(perpendicular);
                adjustedDepth = flangeLength.DoubleValue;
                // Reversal flips the sign; for example, a leg length of 10 with Reversed true
                // gives -10.
                adjustedDepth = reverse ? -adjustedDepth : adjustedDepth;
                dimensionPlane = new PlaneXYZ(edge.StartPoint, flangeDirection, resultantVector);
                depthStart = new PointUV(0, 0);
                // The depth runs from the UV origin along the first coordinate, so a depth of -10
                // ends at (-10, 0).
                depthEnd = depthStart.offset(adjustedDepth, 0);

                // The annotation is created only once; later runs reuse it, so dimStyle and the
                // formats are read only on the first complete run.
                if (depthDimensionXYZ == null)
                {
                    Measurement dimensionMeasurement = new Measurement(0, distanceFormat, -1);
                    DimensionAnnotation.updateForModifiedDimensionStyle(dimensionMeasurement, 0, null, false, dimStyle, false);
                    DimensionAnnotation rawDepthDimension = new DimensionAnnotation(dimStyle, unitOptions,
                        new EntityHeaderProperties(0, null),
                        dimensionMeasurement,
                        new TextBundle(dimStyle.dimTextFont));
                    depthDimensionUV = new LinearDimensionUV(dimStyle, rawDepthDimension, new EntityHeaderProperties(0, null));

                    if (dimStyle.showDualDimensions)
                    {
                        DimensionAnnotation rawDualDepthDimension
                            = rawDepthDimension.createDualDimensionAnnotation(rawDepthDimension.getUnitOptions(), depthDimensionUV);
                        depthDimensionUV.setDualAnnotation(rawDualDepthDimension);
                        rawDualDepthDimension.updateForModifiedDimensionStyle(depthDimensionUV, null, false);
                    }

                    // Ties the dimension to the leg-length parameter as its driver.
                    depthDimensionUV.setDriver(flangeLength, false);
                    depthDimensionUV.Format = distanceFormat;


                    depthDimensionXYZ = new LinearDimensionXYZ(depthDimensionUV, dimensionPlane, flangeLength);
                }
                depthDimensionXYZ.setPlane(dimensionPlane);

                // offset stays 0, so the text sits at the plain midpoint, for example (-5, 0) for
                // a depth of -10.
                PointUV depthMidPositon = depthStart.midPoint(depthEnd);
                depthMidPositon = depthMidPositon.offset(0, depthStart.v >= 0 ? offset : -offset);
                depthDimensionUV.modifyDimension(depthStart, depthEnd, depthMidPositon);
            }
        }
    }
}
