/*
 * Builds the lines and arrowhead of a dimension leader that runs from an anchor point to a target
 * point, either in a 2D plane or in 3D. getFigure maps both points into the plane, adds an
 * optional horizontal shoulder, and asks getLockAngle for a direction tied to the figure the
 * target sits on. It then caches the resulting figure, angle and bend point in fields read back
 * through LeaderFigure, LockAngle and LockLengthEndPt. getLockAngle caches the associated figure
 * until setToPoint or resetAssociatedFigure clears it, and FlippedOrientation reverses whatever
 * angle it finds.
 */
using System;
using com.renvonix.drawing;
using com.renvonix.geometry;
using com.renvonix.utils;
namespace com.renvonix.engineering
{
    /// <summary>
    /// Encapsulates the logic of dimension leaders, including settings, positions, and computation
    /// </summary>
    [Serializable]
    public class Leader : ICloneable
    {
        private ArrowHead arrowHead;
        /// <summary>
        /// Defaults to the origin while fromPoint defaults to (1,1,1), so a leader built with only
        /// an arrowhead still has a nonzero length.
        /// </summary>
        private IPointProducerXYZ toPoint = new PointHolderXYZ(PointXYZ.ORIGIN_XYZ); // where the leader is pointing
        private IPointProducerXYZ fromPoint = new PointHolderXYZ(new PointXYZ(1.0, 1.0, 1.0)); // where the leader is anchored (usually the entity)

        /// <summary>
        /// Figure the target point lies on; filled lazily by getLockAngle and cleared by
        /// setToPoint, so a new target gets its figure looked up again.
        /// </summary>
        private FigureUV associatedFigure;
        /// <summary>
        /// When true, getLockAngle returns the reverse of the computed lock direction.
        /// </summary>
        private Boolean flippedOrientation;
        /// <summary>
        /// Not serialized, so after deserialization it is null until getFigure runs again.
        /// </summary>
        [NonSerialized()]
        private PointUV lockLengthEndPt;
        /// <summary>
        /// Last lock angle computed by getFigure; null when the associated figure gives no
        /// direction.
        /// </summary>
        private AngleUV lockAngle;

        /// <summary>
        /// Result of the most recent getFigure call, replaced on every call.
        /// </summary>
        private CompositeFigureUV leaderFigure;

        /// <summary>
        /// The primary constructor
        /// </summary>
        public Leader(ArrowHead arrowHead)
        {
            this.arrowHead = arrowHead;
        }

        public virtual ArrowHead ArrowHead
        {
            get
            {
                return arrowHead;
            }

            set
            {
                arrowHead = value;
            }
        }

        public virtual FigureUV AssociatedFigure
        {
            get
            {
                return associatedFigure;
            }

            set
            {
                this.associatedFigure = value;
            }
        }

        public virtual object Clone()
        {
            try
            {
                // MemberwiseClone is a shallow copy: the clone shares the arrowhead, point
                // producers and cached figures with this leader. A failure is reported and null is
                // returned instead of throwing.
                return MemberwiseClone();
            }
            catch (System.Exception e)
            {
                ApplicationContext.Singleton.ProblemReporter.report(e);
            }
            return null;
        }

        public virtual Leader copyTransform(IPointProducerXYZ toPointProducerXYZ, PointXYZ fromPoint, bool copyLockProperties = false)
        {
            // Unlike Clone, the arrowhead is cloned, and the anchor becomes a fixed holder of the
            // given point rather than a shared producer.
            Leader leader = new Leader((ArrowHead)arrowHead.Clone());
            leader.fromPoint = new PointHolderXYZ(fromPoint);
            leader.toPoint = toPointProducerXYZ;
            // Without the flag the copy starts with no associated figure, so its first
            // getLockAngle call looks the figure up again; lockAngle is not copied because
            // getFigure recomputes it.
            if (copyLockProperties)
            {
                leader.AssociatedFigure = associatedFigure;
                leader.FlippedOrientation = flippedOrientation;
                leader.lockLengthEndPt = lockLengthEndPt;
            }
            return leader;
        }

        public virtual Boolean FlippedOrientation
        {
            get
            {
                return flippedOrientation;
            }

            set
            {
                this.flippedOrientation = value;
            }
        }


        public virtual IPointProducerXYZ FromPoint
        {
            get
            {
                return fromPoint;
            }

            set
            {
                this.fromPoint = value;
            }
        }


        /// <summary>
        /// Get the FigureUVs that make up the leader and arrowhead
        /// </summary>
        public virtual FigureUV getFigure(PlaneXYZ plane, IDraftingComponent owningDraftingComponent, IPointProducerXYZ toPointProducerXYZ, double fontHeight, double shoulderLength, double leaderLockLength)
        {
            leaderFigure = new CompositeFigureUV();
            // Positions come from the toPoint field; the toPointProducerXYZ argument is only used
            // to work out the lock angle.
            PointUV toPointUV = plane.mapXYZtoUV(toPoint.getPoint());
            PointUV fromPointUV = plane.mapXYZtoUV(fromPoint.getPoint());

            // The shoulder is a horizontal run of shoulderLength along u from the anchor, and the
            // rest of the leader starts at its far end, e.g. anchor (10,5) with shoulder -2 draws
            // a shoulder to (8,5) and the leader continues from (8,5).
            if (shoulderLength != 0)
            {
                PointUV shoulderPointUV = fromPointUV.offset(shoulderLength, 0);
                leaderFigure.addFigure(new LineUV(shoulderPointUV, fromPointUV));
                fromPointUV = shoulderPointUV;

            }

            lockAngle = getLockAngle(plane, owningDraftingComponent, toPointProducerXYZ);
            // The arrowhead's endpoint offset for this font height sets how far from the target
            // the line starts, so the line does not run through the arrowhead; without a lock
            // angle the direction points from target toward anchor.
            VectorUV dir = (lockAngle != null ? lockAngle.asVector() : new VectorUV(toPointUV, fromPointUV)).normalize().scale(arrowHead.getEndpointOffsetLength(fontHeight));
            PointUV endOfLocked = toPointUV.offset(dir);
            // With a lock angle the leader leaves the target along that angle for leaderLockLength
            // beyond the offset point before bending toward the anchor; without one the bend point
            // is just the offset point.
            lockLengthEndPt = (lockAngle != null) ? endOfLocked.getRadialPoint(lockAngle, leaderLockLength) : endOfLocked;
            LineUV LengthLocked = new LineUV(toPointUV, lockLengthEndPt);
            // If the anchor already lies on the locked segment one straight line is enough;
            // otherwise the leader is drawn as two segments meeting at lockLengthEndPt.
            if (fromPointUV.isOnLine(LengthLocked))
            {
                leaderFigure.addFigure(new LineUV(endOfLocked, fromPointUV));
            }
            else
            {
                leaderFigure.addFigure(new LineUV(endOfLocked, lockLengthEndPt));
                leaderFigure.addFigure(new LineUV(lockLengthEndPt, fromPointUV));
            }
            // The arrowhead is oriented from the target toward the bend point, so it follows the
            // locked direction rather than the direct line to the anchor.
            leaderFigure.addFigure(arrowHead.getFigure(toPointUV, lockLengthEndPt, fontHeight));
            return leaderFigure;
        }


        public virtual FigureXYZ getFigureXYZ(double fontHeight)
        {
            CompositeFigureXYZ compositeFigure = new CompositeFigureXYZ();
            PointXYZ toPointXYZ = toPoint.getPoint();
            PointXYZ fromPointXYZ = fromPoint.getPoint();

            double endpointOffset = arrowHead.getEndpointOffsetLength(fontHeight);
            // 3D leaders use no lock angle or shoulder. When the points are no farther apart than
            // the arrowhead offset (or 1e-06), e.g. offset 0.5 and distance 0.3, a plain line
            // without arrowhead is drawn, since stepping back by the offset would pass the anchor.
            if (toPointXYZ.distance(fromPointXYZ) > Math.Max(1e-06, endpointOffset))
            {
                VectorXYZ dir = new VectorXYZ(toPointXYZ, fromPointXYZ).normalize().scale(endpointOffset);
                PointXYZ endOfLocked = toPointXYZ.add(dir.asPoint());
                compositeFigure.addFigure(new LineXYZ(endOfLocked, fromPointXYZ));
                compositeFigure.addFigure(arrowHead.getFigure(toPointXYZ, fromPointXYZ, fontHeight));
            }
            else
            {
                compositeFigure.addFigure(new LineXYZ(toPointXYZ, fromPointXYZ));
            }
            return compositeFigure;
        }

        public virtual AngleUV getLockAngle(PlaneXYZ plane, IDraftingComponent draftingComponent, IPointProducerXYZ toPointProducerXYZ)
        {
            AngleUV retval = null;
            // Only targets tied to an entity parameter can supply a figure; it is fetched when
            // none is cached, or on every call when the target entity is an
            // IAssociativeEntityHolder.
            if (toPointProducerXYZ is IAtAssociatedEntityParameterPointHolderXYZ)
            {
                if (associatedFigure == null || ((IAtAssociatedEntityParameterPointHolderXYZ)toPointProducerXYZ).TargetEntity is IAssociativeEntityHolder)
                {
                    associatedFigure = ((IAtAssociatedEntityParameterPointHolderXYZ)toPointProducerXYZ).getAssociatedFigure(draftingComponent);
                }
            }
            if (associatedFigure is LineUV)
            {
                if (draftingComponent != null)  // Not performed if in the 3D because AtAssociatedEntityParameter can't getAssociativeEntityCenterPt
                {
                    PointUV associativeCenterPt = ((IAtAssociatedEntityParameterPointHolderXYZ)toPointProducerXYZ).getAssociativeEntityCenterPt(draftingComponent);
                    // The lock direction runs from the associated entity's center to its
                    // perpendicular projection on the line's axis; if the center is already on the
                    // axis that vector has no direction, so the line's own perpendicular is used
                    // instead.
                    PointUV associativeProjection = ((LineUV)associatedFigure).asAxis().getPointProjection(associativeCenterPt);
                    VectorUV toPointUVAxisVector = new VectorUV(associativeCenterPt, associativeProjection).normalize();
                    if (associativeProjection.Equals(associativeCenterPt))
                    {
                        retval = ((LineUV)associatedFigure).asVector().perpendicular().asAngle();
                    }
                    else
                    {
                        retval = toPointUVAxisVector.asAngle();
                    }
                }
            }
            else if (associatedFigure is CircularFigureUV || associatedFigure is EllipticalFigureUV || associatedFigure is BSplineCurveUV)
            {
                //Arcs intersect the curve at a point of tangency with the curve
                TransformUV viewToSheetTransform = (draftingComponent is IDrawingView) ? ((IDrawingView)draftingComponent).viewToSheet().invert() : TransformUV.IDENTITY_TRANSFORM;
                // The target is passed through the inverse of the view's view-to-sheet transform
                // before being measured against the figure; outside a drawing view the identity
                // transform leaves it unchanged.
                PointUV toPointUV = plane.mapXYZtoUV(toPointProducerXYZ.getPoint());
                toPointUV = viewToSheetTransform.transform(toPointUV);
                if (associatedFigure is CircularFigureUV)
                {
                    // For a circle the angle points from the center to the target, along the
                    // radius and so normal to the circle there.
                    retval = ((CircularFigureUV)associatedFigure).Centroid.findAngle(toPointUV).NormalizedAngle;
                }
                else if (associatedFigure is EllipticalFigureUV || associatedFigure is BSplineCurveUV)
                {
                    // Ellipses are converted to a B-spline so both curve types share one path: the
                    // normal is the perpendicular of the first-derivative tangent at the parameter
                    // closest to the target.
                    BSplineCurveUV bSplineCurve = (associatedFigure is EllipticalFigureUV) ? FigureBSplineTransformer.convertToBSpline((EllipticalFigureUV)associatedFigure) : (BSplineCurveUV)associatedFigure;
                    if (bSplineCurve != null)
                    {
                        double[] retValue = new double[4]; //startingPoint x, y then tangent vector x,y
                        double closestParameter = bSplineCurve.getParameterAtPoint(toPointUV);
                        CalculatorUV.Singleton.evaluateBSplineAtParameter(bSplineCurve, closestParameter, 1, true, retValue);
                        retval = (new VectorUV(retValue[2], retValue[3])).perpendicular().asAngle();
                    }

                }
            }
            else
            {
                retval = null;
            }

            // Flipping applies only when an angle was found; null still means the leader is not
            // locked.
            return (retval != null && flippedOrientation ? retval.asVector().reverse().asAngle() : retval);
        }

        public CompositeFigureUV LeaderFigure
        {
            get
            {
                return leaderFigure;
            }
        }

        public virtual AngleUV LockAngle
        {
            get
            {
                return lockAngle;
            }
        }
        public virtual PointUV LockLengthEndPt
        {
            get
            {
                return lockLengthEndPt;
            }
        }

        public virtual void resetAssociatedFigure()
        {
            associatedFigure = null;
        }

        public virtual void setToPoint(IPointProducerXYZ toPoint)
        {
            // Changing the target invalidates the cached figure; this method keeps
            // flippedOrientation, whereas the ToPoint setter also clears it.
            this.toPoint = toPoint;
            resetAssociatedFigure();
        }


        public virtual IPointProducerXYZ ToPoint
        {
            get
            {
                return toPoint;
            }

            set
            {
                setToPoint(value);
                // Assigning through the property starts the new target unflipped.
                flippedOrientation = false;
            }
        }


    }
}
