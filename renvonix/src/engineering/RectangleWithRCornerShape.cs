/*
 * Describes a rectangle around ShapeOrigin, rotated by Angle, with all four corners rounded by one
 * radius, and builds it as four straight edges and four corner arcs. Valid keeps the radius at
 * most half the shorter side, so no straight edge gets a negative length.
 */
namespace com.renvonix.engineering
{
	using com.renvonix.geometry;
	using com.renvonix.parametrics;
	using com.objectspace.jgl;


	public class RectangleWithRCornerShape : Standard2DShape
	{
		public RectangleWithRCornerShape(PointUV origin, AngleUV angle,
			int offsetType, double length, double width,
			double radius) : base(origin, angle, offsetType)
		{
			this.length = length;
			this.width = width;
			this.radius = radius;
		}

		private double length;
		private double width;
		private double radius;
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

		public virtual double Radius
		{
			get
			{
				return radius;
			}
			set
			{
				radius = value;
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
				// Example: length 10 and width 4 allow a radius of up to 2, so 2 is valid and 2.5
				// is not; with equal sides both branches give the same limit.
				if (length > 0 && width > 0 && radius > 0)
				{
					if (length <= width)
					{
						return (radius <= 0.5 * length);
					}
					else
					{
						return (radius <= 0.5 * width);
					}
				}
				return false;
			}
		}

		public override HashMap IndexedParameters
		{
			set
			{
				// Base parameters are applied first; each of the three keys is optional, and a
				// missing one keeps the current value.
				base.IndexedParameters = value;
				IDoubleParameter lengthParameter = (IDoubleParameter)value.get(RECTANGLE_RCORNER_SHAPE_LENGTH_KEY);
				if (lengthParameter != null)
				{
					length = lengthParameter.DoubleValue;
				}
				IDoubleParameter widthParameter = (IDoubleParameter)value.get(RECTANGLE_RCORNER_SHAPE_WIDTH_KEY);
				if (widthParameter != null)
				{
					width = widthParameter.DoubleValue;
				}
				IDoubleParameter radiusParameter = (IDoubleParameter)value.get(RECTANGLE_RCORNER_SHAPE_RADIUS_KEY);
				if (radiusParameter != null)
				{
					radius = radiusParameter.DoubleValue;
				}
			}
		}

		public override FigureUV getFigure()
		{
			CompositeFigureUV figure = new CompositeFigureUV();
			PointUV center = ShapeOrigin;
			double halfLength = length / 2.0;
			double halfWidth = width / 2.0;
			double worldRadius = radius;
			// Eight points where edges meet arcs: the -u edge runs 0 to 1, the -v edge 2 to 3, the
			// +u edge 4 to 5 and the +v edge 6 to 7. Length 10, width 4 and radius 1 at (0, 0)
			// give (-5, 1), (-5, -1), (-4, -2), (4, -2), (5, -1), (5, 1), (4, 2), (-4, 2).
			PointUV[] points = new PointUV[]{new PointUV(center.u - halfLength, center.v + (halfWidth - worldRadius)), new PointUV(center.u - halfLength, center.v - (halfWidth - worldRadius)), new PointUV(center.u - (halfLength - worldRadius), center.v - halfWidth), new PointUV(center.u + (halfLength - worldRadius), center.v - halfWidth), new PointUV(center.u + halfLength, center.v - (halfWidth - worldRadius)), new PointUV(center.u + halfLength, center.v + (halfWidth - worldRadius)), new PointUV(center.u + (halfLength - worldRadius), center.v + halfWidth), new PointUV(center.u - (halfLength - worldRadius), center.v + halfWidth)};

			// Because the points are rotated before the offsets below, the midpoints and arc
			// centres come out already rotated.
			points = TransformUV.newRotationAboutPoint(Angle, center).transform(points);

			LineUV line1 = new LineUV(points[0], points[1]);
			LineUV line2 = new LineUV(points[2], points[3]);
			LineUV line3 = new LineUV(points[4], points[5]);
			LineUV line4 = new LineUV(points[6], points[7]);

			PointUV midPoint1 = new PointUV(line1.getMidpoint());
			PointUV midPoint2 = new PointUV(line2.getMidpoint());
			PointUV midPoint3 = new PointUV(line3.getMidpoint());
			PointUV midPoint4 = new PointUV(line4.getMidpoint());

			// Each vector points from an edge midpoint straight toward the centre, so after
			// normalising and scaling by the radius it moves an edge end inward by exactly one
			// radius.
			VectorUV vector1 = new VectorUV(midPoint1, center);
			VectorUV vector2 = new VectorUV(midPoint2, center);
			VectorUV vector3 = new VectorUV(midPoint3, center);
			VectorUV vector4 = new VectorUV(midPoint4, center);

			vector1 = vector1.normalize();
			vector2 = vector2.normalize();
			vector3 = vector3.normalize();
			vector4 = vector4.normalize();

			vector1 = vector1.scale(worldRadius);
			vector2 = vector2.scale(worldRadius);
			vector3 = vector3.scale(worldRadius);
			vector4 = vector4.scale(worldRadius);

			// Offsetting the first end of each edge gives the centre of the arc that meets that
			// end. In the example, (-5, 1) plus (1, 0) is (-4, 1), one unit from both (-4, 2) and
			// (-5, 1).
			PointUV shiftPoint1 = new PointUV(points[0].offset(vector1));
			PointUV shiftPoint2 = new PointUV(points[2].offset(vector2));
			PointUV shiftPoint3 = new PointUV(points[4].offset(vector3));
			PointUV shiftPoint4 = new PointUV(points[6].offset(vector4));

			// Each arc joins the end of one edge to the start of the next, so the eight pieces
			// close the outline, although all the lines are added before the arcs.
			CircularArcUV arc1 = new CircularArcUV(shiftPoint1, points[7], points[0], true);
			CircularArcUV arc2 = new CircularArcUV(shiftPoint2, points[1], points[2], true);
			CircularArcUV arc3 = new CircularArcUV(shiftPoint3, points[3], points[4], true);
			CircularArcUV arc4 = new CircularArcUV(shiftPoint4, points[5], points[6], true);

			figure.addFigure(line1);
			figure.addFigure(line2);
			figure.addFigure(line3);
			figure.addFigure(line4);
			figure.addFigure(arc1);
			figure.addFigure(arc2);
			figure.addFigure(arc3);
			figure.addFigure(arc4);

			return figure;
		}
		public override object Clone()
		{
			return new RectangleWithRCornerShape(ShapeOrigin,Angle,OffsetType,length,width,radius);
		}
	} // end of com.renvonix.engineering.RectangleWithRCornerShape
}
