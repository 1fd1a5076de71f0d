/*
 * Builds an arrow figure that shows a direction from a point, for display through IMeshProducer. A
 * unit-sized ArrowXYZ is made for the direction and then given one combined transform from
 * getArrowTransform, which reads the current Origin and DirectionVector. So those fields must hold
 * their values before the transform is built. Setting DirectionVector rebuilds and re-places the
 * arrow. Setting Origin only changes the stored point and leaves the existing arrow where it was.
 */
using System;
using com.renvonix.geometry;
using com.renvonix.topology;
using com.renvonix.util;
using com.renvonix.utils;
using com.renvonix.net;
using com.renvonix.executive.locale;
using com.renvonix.executive;

namespace com.renvonix.design
{
	
	public class DisplayAxis:IMeshProducer
	{
		private ArrowXYZ arrow;
		public const double DEFAULT_SCALE = .01;
		
		public DisplayAxis(PointXYZ origin, VectorXYZ directionVector):this(origin, directionVector, 1.0)
		{
		}
		private VectorXYZ directionVector = VectorXYZ.UNIT_NORMAL_X;
		private PointXYZ origin = PointXYZ.ORIGIN_XYZ;
		/// <summary>
		/// The arrow is created first but transformed only after origin and directionVector are
		/// assigned, because getArrowTransform reads both through the properties.
		/// </summary>
		public DisplayAxis(PointXYZ origin, VectorXYZ directionVector, double lengthToWidthScale)
		{
			this.arrow = new ArrowXYZ(new OwnedPointHolderXYZ(), directionVector, 1, 1, 1, 1, 1);
			this.origin = origin;
			this.directionVector = directionVector;
			this.arrow.applyTransform(getArrowTransform(DEFAULT_SCALE, lengthToWidthScale));
		}
		virtual public VectorXYZ DirectionVector
		{
			get
			{
				return this.directionVector;
			}
			
			// Replaces the arrow and re-places it at the current Origin with a length-to-width
			// ratio of 1.0.
			set
			{
				this.directionVector = value;
				this.arrow = new ArrowXYZ(new OwnedPointHolderXYZ(), value, 1, 1, 1, 1, 1);
				this.arrow.applyTransform(getArrowTransform(DEFAULT_SCALE));
			}
			
		}
		virtual public PointXYZ End
		{
			// Adds the raw, unnormalized directionVector to the origin, so End sits a full vector
			// length away, unlike the arrow tip.
			get
			{
				return this.origin.asVector().add(this.directionVector).asPoint();
			}
			
		}
		virtual public PointXYZ Origin
		{
			get
			{
				return this.origin;
			}
			
			set
			{
				this.origin = value;
			}
			
		}
		virtual public FigureXYZ Figure
		{
			get
			{
				return this.arrow;
			}
			
		}
		virtual public PointXYZ Start
		{
			get
			{
				return this.origin;
			}
			
		}
		private TransformXYZ getArrowTransform(double arrowScale)
		{
			return getArrowTransform(arrowScale, 1.0);
		}
		
		/// <summary>
		/// Combines scale, rotation and translation so an arrow modelled along negative Y points
		/// along DirectionVector. Its tip ends up 8 * arrowScale from Origin; with DEFAULT_SCALE
		/// that is 0.08 along the unit direction.
		/// </summary>
		private TransformXYZ getArrowTransform(double arrowScale, double lengthToWidthRatio)
		{
			VectorXYZ zAxis = new VectorXYZ(0, - 1, 0);
			PointXYZ origin = new PointXYZ(0, 0, 0);
			VectorXYZ direction = this.DirectionVector;
			PointXYZ arrowEndPoint = this.Origin.asVector().add(direction.normalize().scale(8 * arrowScale)).asPoint();
			
			TransformXYZ concatenationTransform, rotationTransform = TransformXYZ.IDENTITY_TRANSFORM, translationTransform, scaleTransform;
			translationTransform = TransformXYZ.newTranslation(new VectorXYZ(origin, arrowEndPoint));
			// Width axes x and z shrink by the ratio while y keeps arrowScale; scale .01 with
			// ratio 2 gives (0.005, 0.01, 0.005).
			scaleTransform = TransformXYZ.newScale(arrowScale / lengthToWidthRatio, arrowScale, arrowScale / lengthToWidthRatio);
			if (!zAxis.Equals(direction.normalize()))
			{
				// A direction parallel to negative Y but not equal to it needs a half turn, since
				// the cross product below would be zero.
				if (zAxis.isParallel(direction))
				{
					rotationTransform = TransformXYZ.newRotationAboutX(AngleUV.PI);
				}
				else
				{
					// Turns by the angle between the vectors about their cross product. For
					// direction (1,0,0) the dot product is 0, the angle is pi/2 and the axis is
					// (0,0,1).
					VectorXYZ rotationVector = zAxis.crossProduct(direction);
					rotationTransform = TransformXYZ.newRotationAboutAxis(AngleUV.fromRadians(System.Math.Acos(zAxis.dotProduct(direction) / (zAxis.Length * direction.Length))), new AxisXYZ(origin, rotationVector));
				}
			}
			concatenationTransform = TransformXYZ.newConcatenation(new TransformXYZ[]{scaleTransform, rotationTransform, translationTransform});
			return concatenationTransform;
		}
	}
}
