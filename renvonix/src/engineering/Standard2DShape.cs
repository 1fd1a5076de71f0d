/*
 * Base for parametric flat shapes placed by an origin, a rotation angle and an offset type; each
 * subclass supplies its outline, length, width and validity rule. The indexed parameter setter
 * updates the angle and offset type from a key map, and subclasses extend it for their own sizes.
 * transform gives a moved and rotated copy. computeShapeOriginMoveVector gives the vector from the
 * centre to the corner named by the offset type, which patterns use to shift a shape.
 */
using System;
using com.renvonix.geometry;
using com.renvonix.parametrics;
using com.objectspace.jgl;

namespace com.renvonix.engineering
{
	[Serializable]
	public abstract class Standard2DShape : ICloneable
	{
		public abstract FigureUV getFigure();
		public abstract double ShapeLength { get; }
		public abstract double ShapeWidth { get; }
		public abstract bool Valid { get; }

		public const int OFFSET_UPPERLEFT = 0;
		public const int OFFSET_UPPERRIGHT = 1;
		public const int OFFSET_CENTER = 2;
		public const int OFFSET_LOWERLEFT = 3;
		public const int OFFSET_LOWERRIGHT = 4;

		public const string STANDARD_SHAPE_OFFSET_TYPE_KEY = "STANDARD_SHAPE_OFFSET_TYPE";
		public const string STANDARD_SHAPE_ANGLE_KEY = "STANDARD_SHAPE_ANGLE";

		public const string ROUND_SHAPE_DIAMETER_KEY = "ROUND_SHAPE_DIAMETER";

		public const string SQUARE_SHAPE_SIDE_KEY = "SQUARE_SHAPE_SIDE";

		public const string SINGLED_SHAPE_LENGTH_KEY = "SINGLED_SHAPE_LENGTH";
		public const string SINGLED_SHAPE_WIDTH_KEY = "SINGLED_SHAPE_WIDTH";

		public const string OBROUND_SHAPE_LENGTH_KEY = "OBROUND_SHAPE_LENGTH";
		public const string OBROUND_SHAPE_WIDTH_KEY = "OBROUND_SHAPE_WIDTH";

		public const string RECTANGLE_SHAPE_LENGTH_KEY = "RECTANGLE_SHAPE_LENGTH";
		public const string RECTANGLE_SHAPE_WIDTH_KEY = "RECTANGLE_SHAPE_WIDTH";

		public const string DOUBLED_SHAPE_LENGTH_KEY = "DOUBLED_SHAPE_LENGTH";
		public const string DOUBLED_SHAPE_WIDTH_KEY = "DOUBLED_SHAPE_WIDTH";

		public const string RECTANGLE_RCORNER_SHAPE_LENGTH_KEY = "RECTANGLE_RCORNER_SHAPE_LENGTH";
		public const string RECTANGLE_RCORNER_SHAPE_WIDTH_KEY = "RECTANGLE_RCORNER_SHAPE_WIDTH";
		public const string RECTANGLE_RCORNER_SHAPE_RADIUS_KEY = "RECTANGLE_RCORNER_SHAPE_RADIUS";

		public const string TEXT_SHAPE_SIZE_KEY = "TEXT_SHAPE_SIZE";
		public const string TEXT_SHAPE_LINE_SPACING_KEY = "TEXT_SHAPE_LINE_SPACING";

		private int offsetType = OFFSET_CENTER;
		private AngleUV angle = AngleUV.ZERO;
		private PointUV shapeOrigin = PointUV.ORIGIN_UV;


		protected internal Standard2DShape(com.renvonix.geometry.PointUV shapeOrigin, com.renvonix.geometry.AngleUV shapeAngle, int offsetType)
		{
			this.offsetType = offsetType;
			this.shapeOrigin = shapeOrigin;
			angle = shapeAngle;
		}

        public virtual HashMap IndexedParameters
        {
			// Keys missing from the map leave the field unchanged; an entry under a key must be of
			// the matching parameter type, or the cast throws InvalidCastException.
			set
			{
				var angleParam = (IAngleParameter)value.get(STANDARD_SHAPE_ANGLE_KEY);
				if (angleParam != null)
				{
					angle = angleParam.Angle;
				}

				var offsetParam = (IIntegerParameter)value.get(STANDARD_SHAPE_OFFSET_TYPE_KEY);
				if (offsetParam != null)
				{
					offsetType = offsetParam.Integer.Value;
				}
			}
		}

		public virtual AngleUV Angle
		{
			get
			{
				return angle;
			}
			set
			{
				angle = value;
			}
		}


		public virtual int OffsetType
		{
			get
			{
				return offsetType;
			}
			set
			{
				offsetType = value;
			}
		}


		public virtual PointUV ShapeOrigin
		{
			get
			{
				return shapeOrigin;
			}
		}

		/// <summary>
		/// Returns a new empty sequence on each call unless a subclass overrides it.
		/// </summary>
		public virtual Sequence ShapeAuxilaryPoints
		{
			get
			{
				return new com.objectspace.jgl.Array();
			}
		}

		/// <summary>
		/// Makes a memberwise, shallow copy; the subclasses shown here override it to rebuild from
		/// their fields.
		/// </summary>
		public virtual object Clone()
		{
			try
			{
				return MemberwiseClone();
			}
			catch (Exception)
			{
				return null;
			}
		}

		/// <summary>
		/// Works on a clone: the clone's origin is offset by the vector and its angle is increased
		/// by rotationAngle, and only the clone's fields are assigned.
		/// </summary>
		public virtual Standard2DShape transform(VectorUV offset, AngleUV rotationAngle)
		{
			Standard2DShape newShape = (Standard2DShape)Clone();
			newShape.shapeOrigin = newShape.shapeOrigin.offset(offset);
			newShape.angle = newShape.angle.add(rotationAngle);
			return newShape;
		}

		public virtual Sequence getShape(PointUV shapeOrigin, double patternAngle, bool applyAngleVector)
		{
			// A composite figure yields its list of child figures; any other figure is wrapped in
			// a one-element Array.
			FigureUV figure = getFigure();
			if (figure is CompositeFigureUV)
			{
				return ((CompositeFigureUV)figure).Figures;
			}
			else
			{
				return new com.objectspace.jgl.Array(1, figure);
			}
		}

		/// <summary>
		/// Rotates the half-size vector (±Length/2, ±Width/2) for the chosen corner by Angle: with
		/// angle zero, Length 4 and Width 2, lower-left gives (-2, -1) and upper-right gives (2,
		/// 1). OFFSET_CENTER and any unknown code give a zero vector.
		/// </summary>
		public virtual VectorUV computeShapeOriginMoveVector()
		{
			double dimensionAlongAngle = ShapeLength * 0.5;
			double dimensionPerpAngle = ShapeWidth * 0.5;
			var angle = Angle;

			switch (offsetType)
			{
			case OFFSET_UPPERLEFT:
				return new VectorUV(-(dimensionAlongAngle * angle.Cosine + dimensionPerpAngle * angle.Sine), -(dimensionAlongAngle * angle.Sine - dimensionPerpAngle * angle.Cosine));
			case OFFSET_UPPERRIGHT:
				return new VectorUV(dimensionAlongAngle * angle.Cosine - dimensionPerpAngle * angle.Sine, dimensionAlongAngle * angle.Sine + dimensionPerpAngle * angle.Cosine);
			case OFFSET_LOWERLEFT:
				return new VectorUV(-(dimensionAlongAngle * angle.Cosine - dimensionPerpAngle * angle.Sine), -(dimensionAlongAngle * angle.Sine + dimensionPerpAngle * angle.Cosine));
			case OFFSET_LOWERRIGHT:
				return new VectorUV(dimensionAlongAngle * angle.Cosine + dimensionPerpAngle * angle.Sine, dimensionAlongAngle * angle.Sine - dimensionPerpAngle * angle.Cosine);
			default:
				return new VectorUV(0, 0);
			}
		}



	}
}
