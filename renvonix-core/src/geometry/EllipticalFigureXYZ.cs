using com.renvonix.utils;
using com.objectspace.jgl;

using System;
using Array = com.objectspace.jgl.Array;

namespace com.renvonix.geometry
{
	/// <summary> EllipticalFigureXYZ describes an elliptical figure that is
	/// defined by its center point, major radius point, minor radius point
	///  and base plane. 
	/// </summary>
	public abstract class EllipticalFigureXYZ:PlanarFigureXYZ
	{
		private void  InitBlock()
		{
			centerHolder = new OwnedPointHolderXYZ(this);
			majorRadiusHolder = new OwnedPointHolderXYZ(this);
			minorRadiusHolder = new OwnedPointHolderXYZ(this);
		}
		
		/// <summary> Returns the center point of the ellipse</summary>
		virtual public PointXYZ Center
		{
			get
			{
				return centerHolder.getPoint();
			}
			
		}
		
		/// <summary> Returns the line that represents the ellipse's major axis</summary>
		virtual public LineXYZ MajorAxis
		{
			get
			{
				return new LineXYZ(centerHolder.getPoint(), majorRadiusHolder.getPoint());
			}
			
		}
		
		/// <summary> Returns the major radius as computed from the center and major
		/// axis points
		/// </summary>
		/// <value> double returns the ellipse's major radius
		/// </value>
		virtual public double MajorRadius
		{
			get
			{
				return centerHolder.getPoint().distance(majorRadiusHolder.getPoint());
			}
			
		}
		
		/// <summary> Returns the minor radius as computed from the center and
		/// minor axis points
		/// </summary>
		/// <value> double returns the ellipse's minor radius
		/// </value>
		virtual public double MinorRadius
		{
			get
			{
				return centerHolder.getPoint().distance(minorRadiusHolder.getPoint());
			}
			
		}
		
		/// <summary> Returns the line that represents the ellipse's minor axis</summary>
		virtual public LineXYZ MinorAxis
		{
			get
			{
				return new LineXYZ(centerHolder.getPoint(), minorRadiusHolder.getPoint());
			}
			
		}
		
		/// <summary> </summary>
		/// <returns> PointXYZ returns the point of the ellipse's radius major
        /// axis radius. This point lies on the perimeter of the ellipse.
        /// </returns>
		virtual public PointXYZ MajorRadiusPoint
		{
			get
			{
				return majorRadiusHolder.getPoint();
			}
			
		}
		
		/// <summary> </summary>
		/// <returns> PointXYZ returns the point of the ellipse's minor
        /// axis radius. This point lies on the perimeter of the ellipse.
        /// </returns>
		virtual public PointXYZ MinorRadiusPoint
		{
			get
			{
				return minorRadiusHolder.getPoint();
			}
			
		}
		
		/// <summary>Returns the angle point to the end of the Major Axis
        /// </summary>
		virtual public AngleUV MajorAxisAngle
		{
			get
			{
				PlaneXYZ basePlane = getBasePlane();
				PointUV center = basePlane.mapXYZtoUV(centerHolder.getPoint());
				PointUV radiusPoint = basePlane.mapXYZtoUV(majorRadiusHolder.getPoint());
				return center.findAngle(radiusPoint);
			}
			
		}
		
		/// <summary>Returns the  the parameter range
        /// </summary>
		virtual public double[] ParametricRange
		{
			get
			{
				return new double[]{0, 1};
			}
			
		}
		
		virtual public Sequence PointHolders
		{
			get
			{
				Array ptHolders = new Array();
				(ptHolders).add(centerHolder);
				(ptHolders).add(majorRadiusHolder);
				(ptHolders).add(minorRadiusHolder);
				return ptHolders;
			}
			
		}

		/// <summary> This is the EllipseXYZ constructor with center point,
		/// major axis point and minor axis point as parameters.
        /// </summary>
		/// <param name="center">PointXYZ the center point of the ellipse
        /// </param>
		/// <param name="majorAxisPoint">PointXYZ the end point of the major axis
        /// </param>
		/// <param name="minorAxisPoint">PointXYZ the end point of the minor axis
        /// </param>
		public EllipticalFigureXYZ(PointXYZ center, PointXYZ majorAxisPoint, PointXYZ minorAxisPoint):base()
		{
			// InitBlock must run before anything else here, because both modifyEllipticalFigure
			// overloads write into the three holders it creates.
			InitBlock();
			VectorXYZ majorAxisVector = (majorAxisPoint.subtract(center)).asVector();
			VectorXYZ minorAxisVector = (minorAxisPoint.subtract(center)).asVector();
			VectorXYZ normal = majorAxisVector.crossProduct(minorAxisVector);
			// The base plane needs to exist before modifyEllipticalFigure runs. Its normal is the
			// cross product of the two axis vectors, so it is zero if the axis points are
			// collinear with the centre.
			setBasePlane(new PlaneXYZ(center, normal, majorAxisVector));
			modifyEllipticalFigure(center, majorAxisPoint, minorAxisPoint);
		}
		
		/// <summary> This is the EllipseXYZ constructor with center point,
		/// major radius, minor radius and angle (major axis angle) as
		/// parameters.
        /// </summary>
		public EllipticalFigureXYZ(PlaneXYZ basePlane, PointXYZ center, double majorRadius, double minorRadius):base(basePlane)
		{
			InitBlock();
			// This constructor always lays the major axis at 90 degrees in the UV space of the
			// supplied plane. The minor axis then ends up at 180 degrees.
			AngleUV angle = AngleUV.fromDegrees(90.0);
			modifyEllipticalFigure(center, majorRadius, minorRadius, angle);
		}
		
		public override void  applyTransform(TransformXYZ transform)
		{
			// Only the three defining points are transformed. The base plane is then rebuilt from
			// them, so rotations and shears carry the plane along with the points.
			modifyEllipticalFigure(transform.transform(Center), transform.transform(MajorRadiusPoint), transform.transform(MinorRadiusPoint));
		}
		
		/// <summary> Returns the the center's PointHolderXYZ</summary>
		/// <returns> PointXYZ returns the center holder
		/// </returns>
		public virtual IPointHolderXYZ getCenterHolder()
		{
			return centerHolder;
		}
		
		public override PointXYZ Centroid
		{
			get
			{
				return Center;
			}
			
		}
		
		/// <summary> Returns the the major radius holder</summary>
		/// <returns> PointXYZ returns the radius holder
		/// </returns>
		public virtual IPointHolderXYZ getMajorRadiusHolder()
		{
			return majorRadiusHolder;
		}
		
		/// <summary> Returns the the minor radius holder</summary>
		/// <returns> PointXYZ returns the radius holder
		/// </returns>
		public virtual IPointHolderXYZ getMinorRadiusHolder()
		{
			return minorRadiusHolder;
		}
		
		/// <summary> Returns the radius points of the ellipse. This represents
		/// the radius vector extend line
		/// </summary>
		/// <returns> Array the array (of 2 points) defining this
		/// radius point
		/// </returns>
		public Array getMajorRadiusPoints()
		{
			Array majorRadiusPoints = new Array();
			PointXYZ radiusPoint = majorRadiusHolder.getPoint();
			(majorRadiusPoints).pushBack(radiusPoint);
			
			PointXYZ center = centerHolder.getPoint();
			// This mirrors the radius point through the centre: centre + (centre - radius point).
			// For example, centre (0,0,0) with radius point (2,0,0) gives (-2,0,0).
			PointXYZ extendRadiusPoint = ((((radiusPoint.subtract(center)).asVector()).negate()).asPoint()).add(center);
			(majorRadiusPoints).pushBack(extendRadiusPoint);
			return majorRadiusPoints;
		}
		
		
		/// <summary> Returns the point on the figure that corresponds to the
		/// specified normalized parameter.
        /// </summary>
		/// <param name="param">double value in the range [0.0..1.0]
		/// representing a position on this figure
        /// </param>
		/// <returns> PointXYZ the Point on the figure defined by the specified
		/// parameter; null if the parameter is outside the range [0.0..1.0]
        /// </returns>
		public override PointXYZ getParametricPoint(double param)
		{
			if (param < 0.0 || param > 1.0)
				return null;
			
			double angle = 0.0;
			if (isClosed())
			{
				PointUV end = getBasePlane().mapXYZtoUV(MajorAxis.getEnd());
				// A closed figure sweeps a full turn, starting at the major axis end. For example,
				// param 0.25 gives the major axis angle plus a quarter turn.
				angle = getBasePlane().mapXYZtoUV(Center).findAngle(end).Radians + AngleUV.TWO_PI.Radians * param;
			}
			else
			{
				PointUV start = getBasePlane().mapXYZtoUV(getStart());
				PointUV center = getBasePlane().mapXYZtoUV(Center);
				
				AngleUV angleStart = center.findAngle(start);
				// The sweep is the arc's included angle, wrapped in its direction of travel. It is
				// negative for a clockwise arc, and then the points are traced clockwise.
				double angleTotal = ((EllipticalArcXYZ)this).IncludedAngle.Radians;
				angle = angleStart.Radians + (angleTotal * param);
			}
			
			PointUV center2 = getBasePlane().mapXYZtoUV(Center);
            // The major radius lies along the major axis angle in UV space and the minor radius
            // a quarter turn from it, so the point is rotated by the major axis angle.
            double majorAngle = MajorAxisAngle.Radians;
            double t = angle - majorAngle;
            double du = MajorRadius * Math.Cos(t);
            double dv = MinorRadius * Math.Sin(t);
            PointUV point = new PointUV(center2.u + du * Math.Cos(majorAngle) - dv * Math.Sin(majorAngle), center2.v + du * Math.Sin(majorAngle) + dv * Math.Cos(majorAngle));
            return getBasePlane().mapUVtoXYZ(point);
		}
		
		/// <summary> Sets the the center point portion of the ellipse from
		/// the holder.
        /// </summary>
		public virtual void  setCenterHolder(OwnedPointHolderXYZ centerHolder)
		{
			this.centerHolder = centerHolder;
			// Claiming ownership and resetting the cache keep the derived data from going stale
			// after a holder is swapped in.
			centerHolder.Owner = this;
			resetCachedData();
		}
		
		/// <summary> Sets the the radius point portion of the ellipse from
		/// the holder.
        /// </summary>
		public virtual void  setMajorRadiusHolder(OwnedPointHolderXYZ majorRadiusHolder)
		{
			this.majorRadiusHolder = majorRadiusHolder;
			majorRadiusHolder.Owner = this;
			resetCachedData();
		}
		
		/// <summary> Sets the the minor axis point portion of the ellipse from
		/// the holder.
        /// </summary>
		public virtual void  setMinorRadiusHolder(OwnedPointHolderXYZ minorRadiusHolder)
		{
			this.minorRadiusHolder = minorRadiusHolder;
			minorRadiusHolder.Owner = this;
			resetCachedData();
		}
		
		/// <summary> Modifies the ellipse from its center point, radii and
		/// major axis angle.
        /// </summary>
		/// <param name="center">PointXYZ the center point.
        /// </param>
		/// <param name="majorRadius">double the major radius.
        /// </param>
		/// <param name="minorRadius">double the minor radius.
        /// </param>
		/// <param name="majorAxisAngle">AngleUV the angle of the major axis.
        /// </param>
		public virtual void  modifyEllipticalFigure(PointXYZ center, double majorRadius, double minorRadius, AngleUV majorAxisAngle)
		{
			PlaneXYZ plane = getBasePlane();
			// The radii only decide the lengths here. The direction comes from the unit vector of
			// the angle, mapped out of the base plane's UV space.
			VectorXYZ majorVector = plane.mapUVtoXYZ(((majorAxisAngle.asVector()).normalize()).scale(majorRadius));
			PointXYZ majorAxisPoint = ((center.asVector()).add(majorVector)).asPoint();
			
			// The minor axis is always at 90 degrees to the major axis within the plane.
			AngleUV minorAxisAngle = majorAxisAngle.add(AngleUV.HALF_PI);
			VectorXYZ minorVector = plane.mapUVtoXYZ(((minorAxisAngle.asVector()).normalize()).scale(minorRadius));
			PointXYZ minorAxisPoint = ((center.asVector()).add(minorVector)).asPoint();
			
			// The holders are set last, after both points have been derived from the current base
			// plane. This overload leaves the base plane as it is.
			centerHolder.setPoint(center);
			majorRadiusHolder.setPoint(majorAxisPoint);
			minorRadiusHolder.setPoint(minorAxisPoint);
		}
		
		public  void  modifyEllipticalFigure(EllipseXYZ target)
		{
			modifyEllipticalFigure(target.Center, target.getMajorRadiusHolder().getPoint(), target.getMinorRadiusHolder().getPoint());
		}
		
		/// <summary> Modifies the entire figure. Parameters represent Center point, 
		/// Major and Minor axis points.</summary>
		public virtual void  modifyEllipticalFigure(PointXYZ center, PointXYZ majorAxisPoint, PointXYZ minorAxisPoint)
		{
			// The holders are updated before the plane is rebuilt. The new plane is derived from
			// the new points, so the two stay consistent.
			centerHolder.setPoint(center);
			majorRadiusHolder.setPoint(majorAxisPoint);
			minorRadiusHolder.setPoint(minorAxisPoint);
			
			VectorXYZ majorAxisVector = (majorAxisPoint.subtract(center)).asVector();
			VectorXYZ minorAxisVector = (minorAxisPoint.subtract(center)).asVector();
			VectorXYZ normal = majorAxisVector.crossProduct(minorAxisVector);
			setBasePlane(new PlaneXYZ(center, normal, majorAxisVector));
		}
		
		public override void  generateMeshData()
		{
			// This leaves an empty vertex and normal set with a single edge-visibility entry, so
			// nothing is drawn from this mesh.
			float[] vertices = new float[Constants.ZERO];
			float[] normals = new float[Constants.ZERO];
			int[] edgeVisibility = new int[Constants.ONE];
			setMeshData(vertices, normals, edgeVisibility);
		}
		
		private OwnedPointHolderXYZ centerHolder;
		private OwnedPointHolderXYZ majorRadiusHolder;
		private OwnedPointHolderXYZ minorRadiusHolder;
	}
}
