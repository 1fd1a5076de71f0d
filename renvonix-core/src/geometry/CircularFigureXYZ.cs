/*
 * Abstract base for circles and arcs that lie in a 3D base plane, keeping center and radius in
 * holders owned by the figure. Points are computed in the plane's own UV coordinates and then
 * mapped back to XYZ. evaluateAtPercentAlong works through the 2D figure and plane that a subclass
 * returns from get2DFigure. Subclasses also supply IsRightHanded, which sets the tangent
 * direction, and Length. Changing the center, the radius or a holder calls resetCachedData.
 */
using System;
using Array = com.objectspace.jgl.Array;
using Sequence = com.objectspace.jgl.Sequence;

namespace com.renvonix.geometry
{
    public abstract class CircularFigureXYZ : PlanarFigureXYZ, IDataAlongPathXYZ
    {
        /* data */
        private OwnedPointHolderXYZ centerHolder;
        private OwnedDoubleValueHolder radiusHolder;

        public virtual PointXYZ Center
        {
            get
            {
                return centerHolder.getPoint();
            }
            set
            {
                centerHolder.setPoint(value);
                resetCachedData();
            }
        }

        public override PointXYZ Centroid
        {
            get 
            {
                return Center;
            }
        }

        public virtual Sequence PointHolders
        {
            get
            {
                return new Array(1, centerHolder);
            }
        }

        public virtual Sequence DoubleValueHolders
        {
            get
            {
                return new Array(1, radiusHolder);
            }
        }

        public virtual double[] ParametricRange
        {
            get
            {
                return new double[] { 0.0, 1.0 };
            }
        }


        public virtual double Radius
        {
            get
            {
                return radiusHolder.getValue();
            }
            set
            {
                radiusHolder.setValue(value);
                resetCachedData();
            }
        }

		/// <summary>
		/// Return the 'radius' point. This is a point that, along with the center,point will
		/// fully describebe the radius of the circle-like figure.
		/// <p>
		/// The point value is calculated by checking the value of the Radius and adding that to the X-Coordinate of
		/// the center point.
		/// </p>
		/// </summary>
		/// <returns> PointXYZ - the point that will specify the end of a radius drawn from the cetner of the
		/// circle-like figure.</returns>
		public virtual PointXYZ RadiusPoint
        {
            get
            {
				// The offset is along world X whatever the base plane is; applyTransform uses only
				// its distance from Center.
				return centerHolder.getPoint().add(new PointXYZ(Radius, 0.0, 0.0));
            }
        }

        public virtual Sequence SelfIntersections
        {
            get
            {
                return new Array();
            }
        }

        public VectorXYZ getTangentAtPoint(PointXYZ targetPoint, bool bRightHandRule)
        {
            PlaneXYZ xyPlane = this.getBasePlane();
            VectorXYZ stdNormal = xyPlane.normal;
            VectorXYZ radiusVector3D = targetPoint.subtract(this.Center).asVector();
            // Crossing the plane normal with the radius vector gives a unit vector in the plane,
            // at a right angle to the radius and counterclockwise about the normal. The figure's
            // IsRightHanded decides whether that vector is negated.
            VectorXYZ tangent2D = stdNormal.crossProduct(radiusVector3D).normalize();
            if (!IsRightHanded)
            {
                tangent2D = tangent2D.negate();
            }
            return tangent2D;
        }

        public virtual bool evaluateAtPercentAlong(double percentAlong, out double paramAt, out PointXYZ pointAt, out VectorXYZ tangentAt, out Nullable<bool> bIsAtTerminalPoint)
        {
            bIsAtTerminalPoint = false;
            percentAlong = percentAlong > 100 ? 100 : percentAlong;
            percentAlong = percentAlong < 0 ? 0 : percentAlong;
            paramAt = percentAlong / 100; // convert to a parameter range of 0 to 1

            CircularFigureUV figureUV;
            PlaneXYZ planeXYZ;

            // The subclass supplies the matching 2D figure and its plane. The parameter is
            // evaluated there, and the resulting point is mapped into 3D.
            get2DFigure(out figureUV, out planeXYZ);

            PointUV pointUV = figureUV.getParametricPoint(paramAt);

            pointAt = planeXYZ.mapUVtoXYZ(pointUV);

            // Uses the same snapping as in 2D: within 1e-06 of getStart in the first half, or of
            // getEnd otherwise, the stored end point is returned.
            if (percentAlong < 50)
            {
                if (pointAt.distance(this.getStart()) < 1e-06)
                {
                    pointAt = this.getStart();
                    bIsAtTerminalPoint = true;
                }
            }
            else
            {
                if (pointAt.distance(this.getEnd()) < 1e-06)
                {
                    pointAt = this.getEnd();
                    bIsAtTerminalPoint = true;
                }
            }
            tangentAt = this.getTangentAtPoint(pointAt, this.IsRightHanded);
            return true;
        }

        public double TotalLength
        {
            // Forwards to the Length that the subclass supplies.
            get { return Length; }
        }

        public abstract bool IsRightHanded { get; }

        public virtual bool Degenerate
        {
            get
            {
                // Any radius below 1e-06 counts as degenerate, and so does every negative radius.
                return radiusHolder.getValue() < 1e-06;
            }

        }

        /// <summary>
        /// Must return a 2D circular figure and the plane whose UV mapping carries that figure's
        /// points back into this figure's space.
        /// </summary>
        public abstract void get2DFigure(out CircularFigureUV circularFigureUV, out PlaneXYZ figurePlane);

        protected internal CircularFigureXYZ(PlaneXYZ basePlane, double radius)
            : base(basePlane)
        {
            centerHolder = new OwnedPointHolderXYZ(this);
            radiusHolder = new OwnedDoubleValueHolder(this);

            // The holders are created first because the Radius and Center setters write through
            // them. The center then starts at the base plane's origin.
            this.Radius = radius;
            this.Center = basePlane.origin;
        }

        protected internal CircularFigureXYZ()
        {
            // Radius and center keep whatever values the new holders start with.
            centerHolder = new OwnedPointHolderXYZ(this);
            radiusHolder = new OwnedDoubleValueHolder(this);
        }

        public override void applyTransform(TransformXYZ transform)
        {
            // The base transform runs first. The radius is then rebuilt from the distance between
            // the transformed center and the transformed radius point.
            base.applyTransform(transform);
            modifyCircularFigure(transform.transform(this.Center), transform.transform(this.RadiusPoint));
        }

        public IPointHolderXYZ getCenterHolder()
        {
            return centerHolder;
        }

        public override PointXYZ getParametricPoint(double param)
        {
            if (param < 0 || param > 1)
            {
                return null;
            }
            double dRads = 0.0;
            // Closed figures sweep a full turn from the plane's u axis. Any open figure that is
            // not a CircleXYZ must be a CircularArcXYZ, or the casts below throw
            // InvalidCastException.
            if (isClosed() || (this is CircleXYZ))
            {
                dRads = AngleUV.TWO_PI.Radians * param;
            }
            else
            {
                dRads = ((CircularArcXYZ)this).StartAngle.Radians + ((CircularArcXYZ)this).getIncludedAngle().Radians * param;
            }

            // compute in XY plane
            PointUV localCenter = this.getBasePlane().mapXYZtoUV(Center);
            // The center is mapped into plane coordinates and the point is placed at angle dRads
            // and distance Radius there, then mapped back.
            PointUV radialPoint = new PointUV(localCenter.u + (Radius * Math.Cos(dRads)), localCenter.v + (Radius * Math.Sin(dRads)));

            // map back into 3D space
            return this.getBasePlane().mapUVtoXYZ(radialPoint);
        }

        public IDoubleValueHolder getRadiusHolder()
        {
            return radiusHolder;
        }

        public void modifyCircularFigure(PointXYZ center, PointXYZ start)
        {
            // The radius becomes the straight 3D distance to start; for example, center (0,0,0)
            // and start (3,4,0) give 5.
            modifyCircularFigure(center, center.distance(start));
        }

        public void modifyCircularFigure(PointXYZ center, double radius)
        {
            centerHolder.setPoint(center);
            radiusHolder.setValue(radius);
        }

        public void setCenterHolder(OwnedPointHolderXYZ centerHolder)
        {
            // Installs the holder, claims it through Owner and resets cached data.
            this.centerHolder = centerHolder;
            centerHolder.Owner = this;
            resetCachedData();
        }

        public void setRadiusHolder(OwnedDoubleValueHolder radiusHolder)
        {
            this.radiusHolder = radiusHolder;
            radiusHolder.Owner = this;
            resetCachedData();
        }

        public abstract double Length { get; }

    }
}
