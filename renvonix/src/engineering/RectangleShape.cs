/*
 * Describes a rectangle by its centre, rotation angle, length and width, and builds its outline as
 * four lines. Before rotation, length runs along u and width along v. Parameters, validity and
 * cloning all use the same two fields.
 */
namespace com.renvonix.engineering
{
    using com.renvonix.geometry;
    using com.renvonix.parametrics;
    using com.objectspace.jgl;


    public class RectangleShape : Standard2DShape
	{
		public RectangleShape(PointUV origin, AngleUV angle, int offsetType, double length, double width) : base(origin, angle, offsetType)
		{
			this.length = length;
			this.width = width;
		}

		/// <summary>
		/// Corners are placed around ShapeOrigin, rotated together about it by Angle, then joined
		/// in order into a closed loop. Unrotated, centre (0, 0) with length 4 and width 2 gives
		/// (-2, 1), (-2, -1), (2, -1), (2, 1).
		/// </summary>
		public override FigureUV getFigure()
		{
			CompositeFigureUV figure = new CompositeFigureUV();
			PointUV center = ShapeOrigin;
			AngleUV rotation = Angle;
			PointUV[] points = new PointUV[]{new PointUV(center.u - length * 0.5, center.v + width * 0.5), new PointUV(center.u - length * 0.5, center.v - width * 0.5), new PointUV(center.u + length * 0.5, center.v - width * 0.5), new PointUV(center.u + length * 0.5, center.v + width * 0.5)};
			points = TransformUV.newRotationAboutPoint(rotation, center).transform(points);
			figure.addFigure(new LineUV(points[0], points[1]));
			figure.addFigure(new LineUV(points[1], points[2]));
			figure.addFigure(new LineUV(points[2], points[3]));
			figure.addFigure(new LineUV(points[3], points[0]));

			return figure;
		}

		private double length;
		private double width;
		public virtual double Length
		{
			get
			{
				return length;
			}
			set
			{
				length = value;
			}
		}

		public virtual double Width
		{
			get
			{
				return width;
			}
			set
			{
				width = value;
			}
		}

		public override double ShapeLength
		{
			get
			{
				return length;
			}
		}

		public override double ShapeWidth
		{
			get
			{
				return width;
			}
		}

		public override bool Valid
		{
			get
			{
				return (length > 0) && (width > 0);
			}
		}

		public override HashMap IndexedParameters
		{
			set
			{
				// Base parameters are applied first; a key missing from the map leaves the current
				// length or width unchanged.
				base.IndexedParameters = value;
				IDoubleParameter lengthParameter = (IDoubleParameter)value.get(RECTANGLE_SHAPE_LENGTH_KEY);
				if (lengthParameter != null)
				{
					length = lengthParameter.DoubleValue;
				}
				IDoubleParameter widthParameter = (IDoubleParameter)value.get(RECTANGLE_SHAPE_WIDTH_KEY);
				if (widthParameter != null)
				{
					width = widthParameter.DoubleValue;
				}
			}
		}


		public override object Clone()
		{
			return new RectangleShape( ShapeOrigin, Angle, OffsetType, length, width );
		}
	}

}
