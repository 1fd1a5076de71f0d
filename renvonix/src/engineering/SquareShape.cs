/*
 * A square of side Side, centred on ShapeOrigin and turned by Angle. getFigure rebuilds four lines
 * from the current side on each call. The side can come from the constructor, the setter or the
 * indexed parameter map.
 */
using com.renvonix.geometry;
using com.renvonix.parametrics;
using com.objectspace.jgl;
using IDoubleParameter = com.renvonix.parametrics.IDoubleParameter;

namespace com.renvonix.engineering
{
	public class SquareShape : Standard2DShape
	{
		private double side;


		public SquareShape(com.renvonix.geometry.PointUV origin, com.renvonix.geometry.AngleUV angle, int offsetType, double side) : base(origin, angle, offsetType)
		{
			this.side = side;
		}

		public override double ShapeLength
		{
			get
			{
				return side;
			}
		}

		public override double ShapeWidth
		{
			get
			{
				return side;
			}
		}

		public virtual double Side
		{
			get
			{
				return side;
			}
			set
			{
				side = value;
			}
		}

		public override bool Valid
		{
			get
			{
				return side > 0;
			}
		}

		/// <summary>
		/// Changes the side only when the map holds its key; the base setter handles angle and
		/// offset first.
		/// </summary>
		public override HashMap IndexedParameters
		{
			set
			{
				base.IndexedParameters = value;
				var sideParam = (IDoubleParameter)value.get(SQUARE_SHAPE_SIDE_KEY);
				if (sideParam != null)
				{
					side = ((IParameter)sideParam).DoubleValue;
				}
			}
		}

		public override FigureUV getFigure()
		{
			CompositeFigureUV compositeFigure = new CompositeFigureUV();

			var center = ShapeOrigin;

			// Corners run upper-left, lower-left, lower-right, upper-right before rotation: side 2
			// at the origin gives (-1, 1), (-1, -1), (1, -1), (1, 1), and the four lines join them
			// in turn and close back to the first.
			PointUV[] rotatedPoints = { new PointUV(center.u - side * 0.5, center.v + side * 0.5), new PointUV(center.u - side * 0.5, center.v - side * 0.5), new PointUV(center.u + side * 0.5, center.v - side * 0.5), new PointUV(center.u + side * 0.5, center.v + side * 0.5) };
			rotatedPoints = TransformUV.newRotationAboutPoint(Angle, center).transform(rotatedPoints);
			LineUV line1 = new LineUV(rotatedPoints[0], rotatedPoints[1]);
			LineUV line2 = new LineUV(rotatedPoints[1], rotatedPoints[2]);
			LineUV line3 = new LineUV(rotatedPoints[2], rotatedPoints[3]);
			LineUV line4 = new LineUV(rotatedPoints[3], rotatedPoints[0]);

			compositeFigure.addFigure(line1);
			compositeFigure.addFigure(line2);
			compositeFigure.addFigure(line3);
			compositeFigure.addFigure(line4);

			return compositeFigure;
		}

		public override object Clone()
		{
			// Builds a new square from the current fields instead of using the base memberwise
			// copy.
			return new SquareShape(ShapeOrigin, Angle, OffsetType, side);
		}
	}
}
