/*
 * Turns one or two picked geometric objects into a single distance or angle Measurement. Each pick
 * is wrapped in a MeasurementTarget, which applies its transform once and keeps whatever plane,
 * axis, point or circle radius the object yields. setTarget replaces the secondary target and, on
 * reset, makes it the primary as well. The kinds of the two targets then choose a plane, axis or
 * point routine, and each routine ends in setMeasurement or setNoMeasurement. getMeasurement hides
 * the stored result while hasMeasurement is false.
 */
using System;

using com.renvonix.geometry;
using com.renvonix.topology;

namespace com.renvonix.engineering
{
	public sealed class MeasurementConsort
	{
		/// <summary>
		/// Holds a picked object with its transform already applied; a null plane, axis or point,
		/// or a zero doubleValue, means the object offers no such feature.
		/// </summary>
		private class MeasurementTarget
		{
			internal object						original;
			internal TransformXYZ				transform;
			internal PlaneXYZ					plane;
			internal AxisXYZ					axis;
			internal PointXYZ					point;
			internal double						doubleValue;

			/// <summary>
			/// Only the first matching type is used, so a vertex yields just its transformed point,
			/// while a geometry source can set plane, axis and radius together. A null original
			/// matches no branch, so the transform is never read and every feature stays null or
			/// zero.
			/// </summary>
			internal MeasurementTarget(object original, TransformXYZ transform)
			{
				PlaneXYZ plane		= null;
				AxisXYZ	 axis		= null;
				PointXYZ point		= null;
				double	 doubleValue= 0;

				if (original is PlaneXYZ)
					plane = transform.transform((PlaneXYZ)original);
				else if (original is AxisXYZ)
					axis = transform.transform((AxisXYZ)original);
				else if (original is PointXYZ)
					point = transform.transform((PointXYZ)original);
				else if (original is IVertex)
					point = transform.transform(((IVertex)original).getPoint());
				else if (original is IGeometrySource)
				{
					IGeometrySource source = (IGeometrySource)original;

					if (source.hasNormalPlane())
						plane = transform.transform(source.NormalPlane);

					if (source.hasSymmetryAxis())
						axis = transform.transform(source.getSymmetryAxis());

					if (source.Circular)
					{
						// The radius is scaled by how much the transform stretches the unit X
						// vector; for example, radius 5 under a transform that doubles that
						// vector's length gives 10.
						VectorXYZ unitNormal	= transform.transform(VectorXYZ.UNIT_NORMAL_X);
						doubleValue				= source.MajorRadius * unitNormal.Length;
					}
				}

				this.original				= original;
				this.transform				= transform;
				this.plane					= plane;
				this.axis					= axis;
				this.point					= point;
				this.doubleValue			= doubleValue;
			}

			public override bool Equals(object obj)
			{
				if (!(obj is MeasurementTarget))
					return false;

				MeasurementTarget target = (MeasurementTarget)obj;

				// Equality needs both the same original and the same transform, whereas targets
				// ignores the transform.
				return original.Equals(target.original) && transform.Equals(target.transform);
			}

			public bool targets(object obj)
			{
				// The reference check lets a null original match a null object, which calling
				// Equals on a null original could not do.
				return original == obj || (original != null && original.Equals(obj));
			}

			public override int GetHashCode()
			{
				return base.GetHashCode();
			}
		}

		/// <summary>
		/// Both targets start as the same empty instance; primaryTarget == secondaryTarget is what
		/// marks a single-object measurement in setTarget.
		/// </summary>
		private MeasurementTarget primaryTarget;
		private MeasurementTarget secondaryTarget;

		private MeasurementFormat angleFormat;
		private MeasurementFormat distanceFormat;

		private Measurement measurement;
		/// <summary>
		/// getMeasurement returns null while this is false, even though measurement itself is
		/// non-null from construction on.
		/// </summary>
		private bool hasMeasurement = false;

		// NOTE: sets hasMeasurement
		// Assumes the argument has been checked and can be turned into a valid AngleMeasurement
		private AngleUV AngleMeasurement
		{
			set
			{
				// Negative angles are negated and angles above PI are reduced by PI before
				// conversion to degrees, so -30 degrees becomes 30 and 200 degrees becomes 20.
				if (value.isLessThan(AngleUV.ZERO))
					value = AngleUV.ZERO.subtract(value);

				if (value.isGreaterThan(AngleUV.PI))
					value = value.subtract(AngleUV.PI);

				setMeasurement(value.Degrees, angleFormat);
			}
		}

		public MeasurementConsort(MeasurementFormat angleFormat, MeasurementFormat distanceFormat)
		{
			primaryTarget				= new MeasurementTarget(null, null);
			secondaryTarget				= primaryTarget;
			this.angleFormat				= angleFormat;
			this.distanceFormat				= distanceFormat;
			// A zero placeholder keeps measurement non-null, while hasMeasurement stays false
			// until a target produces a result.
			measurement					= new Measurement(0, distanceFormat, -1);
		}

		public Measurement getMeasurement()
		{
			return hasMeasurement ? measurement : null;
		}

		public bool setTarget(object target, TransformXYZ transform, bool reset)
		{
			// Only the picked object is compared, so picking the same object again with a
			// different transform is not a change.
			bool haveChanges	= !secondaryTarget.targets(target);

			if (haveChanges)
				secondaryTarget	= new MeasurementTarget(target, transform);

			// A reset makes the new pick the primary too, which turns the dispatch below into a
			// single-object measurement.
			if (reset && primaryTarget != secondaryTarget)
			{
				haveChanges		= true;
				primaryTarget	= secondaryTarget;
			}

			if (haveChanges)
			{
				// Within each target the plane is tried before the axis and the axis before the
				// point, so a geometry source with both a normal plane and a symmetry axis is
				// measured as a plane. Mixed pairs always pass the plane or axis first, whichever
				// target was picked first.
				if (primaryTarget == secondaryTarget)
					setSingleMeasurement();
				else if (primaryTarget.plane != null)
				{
					if (secondaryTarget.plane != null)
						setPlanePlaneMeasurement(primaryTarget.plane, secondaryTarget.plane);
					else if (secondaryTarget.axis != null)
						setPlaneAxisMeasurement(primaryTarget.plane, secondaryTarget.axis);
					else if (secondaryTarget.point != null)
						setPlanePointMeasurement(primaryTarget.plane, secondaryTarget.point);
					else
						setNoMeasurement();
				}
				else if (primaryTarget.axis != null)
				{
					if (secondaryTarget.plane != null)
						setPlaneAxisMeasurement(secondaryTarget.plane, primaryTarget.axis);
					else if (secondaryTarget.axis != null)
						setAxisAxisMeasurement(primaryTarget.axis, secondaryTarget.axis);
					else if (secondaryTarget.point != null)
						setAxisPointMeasurement(primaryTarget.axis, secondaryTarget.point);
					else
						setNoMeasurement();
				}
				else if (primaryTarget.point != null)
				{
					if (secondaryTarget.plane != null)
						setPlanePointMeasurement(secondaryTarget.plane, primaryTarget.point);
					else if (secondaryTarget.axis != null)
						setAxisPointMeasurement(secondaryTarget.axis, primaryTarget.point);
					else if (secondaryTarget.point != null)
						setPointPointMeasurement(primaryTarget.point, secondaryTarget.point);
					else
						setNoMeasurement();
				}
				else
					setNoMeasurement();
			}

			// When nothing changed, the previous measurement and hasMeasurement are left as they
			// were.
			return haveChanges;
		}

		private void setAxisAxisMeasurement(AxisXYZ src, AxisXYZ dst)
		{
			// Parallel axes are measured as the distance from the first axis to the second axis
			// origin; otherwise the angle between their directions is reported.
			if (src.direction.isParallel(dst.direction))
				setAxisPointMeasurement(src, dst.origin);
			else 
				AngleMeasurement = src.direction.findAngle(dst.direction);
		}

		private void setAxisPointMeasurement(AxisXYZ src, PointXYZ dst)
		{
			// The point is expressed in the UV frame of a plane through the axis origin,
			// perpendicular to the axis, and its distance from the UV origin is reported as the
			// distance to the axis.
			PlaneXYZ plane	= new PlaneXYZ(src.origin, src.direction);
			PointUV	pointUV	= plane.mapXYZtoUV(dst);

			setMeasurement(PointUV.ORIGIN_UV.distance(pointUV), distanceFormat);
		}

		private void setMeasurement(double value, MeasurementFormat format)
		{
			// A non-null measurement is replaced by a new instance rather than updated, so a
			// Measurement returned earlier by getMeasurement keeps its old value.
			hasMeasurement = true;

			if (measurement != null)
				measurement = new Measurement(value, format, -1);
			else
			{
				if (measurement.Format != format)
					measurement.Format = format;

				if (measurement.Value != value)
					measurement.Value = value;
			}
		}

		private void setNoMeasurement()
		{
			hasMeasurement = false;
		}

		/// <summary>
		/// The plane-axis angle is the complement of the normal-to-direction angle: 60 degrees
		/// between normal and direction gives 30, and 120 degrees gives -30, which AngleMeasurement
		/// folds to 30.
		/// </summary>
		private void setPlaneAxisMeasurement(PlaneXYZ src, AxisXYZ dst)
		{
			// Only a dot product whose magnitude is above 1e-06 counts as crossing. A dot product
			// near zero is measured as the distance from the plane to the axis origin.
			if (Math.Abs(src.normal.dotProduct(dst.direction)) > 1e-06)
				AngleMeasurement = AngleUV.HALF_PI.subtract(src.normal.findAngle(dst.direction));
			else
				setPlanePointMeasurement(src, dst.origin);
		}

		/// <summary>
		/// Parallel planes are measured as the distance from the first plane to the second plane
		/// origin; otherwise the angle between the normals is reported.
		/// </summary>
		private void setPlanePlaneMeasurement(PlaneXYZ src, PlaneXYZ dst)
		{
			if (src.normal.isParallel(dst.normal))
				setPlanePointMeasurement(src, dst.origin);
			else
				AngleMeasurement = src.normal.findAngle(dst.normal);
		}

		/// <summary>
		/// The round trip through plane UV coordinates yields a point on the plane, and its
		/// distance to the given point is reported.
		/// </summary>
		private void setPlanePointMeasurement(PlaneXYZ src, PointXYZ dst)
		{
			PointUV pointUV		= src.mapXYZtoUV(dst);
			PointXYZ projected	= src.mapUVtoXYZ(pointUV);

			setMeasurement(projected.distance(dst), distanceFormat);
		}

		private void setPointPointMeasurement(PointXYZ src, PointXYZ dst)
		{
			setMeasurement(src.distance(dst), distanceFormat);
		}

		/// <summary>
		/// Only a circular geometry source leaves a non-zero doubleValue, so a single plane, axis,
		/// point or vertex yields no measurement.
		/// </summary>
		private void setSingleMeasurement()
		{
			if (primaryTarget.doubleValue != 0.0)
				setMeasurement(primaryTarget.doubleValue, distanceFormat);
			else
				setNoMeasurement();
		}
	}
}
