/*
 * Describes a circle of diameter Length cut by one straight chord that lies Width from the
 * opposite side of the circle. The shape is centred on ShapeOrigin and turned by Angle. Its size
 * comes from the constructor, the setters or the indexed parameter map, and getFigure rebuilds the
 * outline from those fields on each call.
 */
using System;
using com.renvonix.geometry;
using com.renvonix.parametrics;
using com.objectspace.jgl;
using IDoubleParameter = com.renvonix.parametrics.IDoubleParameter;

namespace com.renvonix.engineering
{
	public class SingleDShape : Standard2DShape
	{
		private double length;

		private double width;

		public SingleDShape(com.renvonix.geometry.PointUV origin, com.renvonix.geometry.AngleUV angle, int offsetType, double length, double width) : base(origin, angle, offsetType)
		{
			this.length = length;
			this.width = width;
		}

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
				// Keeping 0 < Width ≤ Length holds the chord inside the circle, so the square root
				// in getFigure stays real.
				return (length > 0) && (width > 0) && width <= length;
			}
		}

		/// <summary>
		/// Reads only keys present in the map, after the base class has taken the angle and offset
		/// entries.
		/// </summary>
		public override HashMap IndexedParameters
		{
			set
			{
				base.IndexedParameters = value;
				var lengthParam = (IDoubleParameter)value.get(SINGLED_SHAPE_LENGTH_KEY);
				if (lengthParam != null)
				{
					length = ((IParameter)lengthParam).DoubleValue;
				}

				var widthParam = (IDoubleParameter)value.get(SINGLED_SHAPE_WIDTH_KEY);
				if (widthParam != null)
				{
					width = ((IParameter)widthParam).DoubleValue;
				}
			}
		}


		public override FigureUV getFigure()
		{
			CompositeFigureUV compositeFigure = new CompositeFigureUV();

			var center = ShapeOrigin;
			// The chord sits Width - Length/2 above the centre, and its half-length is the root of
			// r² minus that offset squared: Length 10 and Width 8 give offset 3, half-length 4 and
			// endpoints (-4, 3) and (4, 3) before rotation.
			var offsetFromCenterToOrigin = width - length / 2.0;
			var centerRadius = Math.Sqrt(length / 2.0 * length / 2.0 - (width - length / 2.0) * (width - length / 2.0));

			var offsetLeft = new PointUV(center.u - centerRadius, center.v + offsetFromCenterToOrigin);
			var offsetRight = new PointUV(center.u + centerRadius, center.v + offsetFromCenterToOrigin);
			PointUV[] rotatedPoints = { offsetLeft, offsetRight };
			var angle = Angle;
			rotatedPoints = TransformUV.newRotationAboutPoint(angle, center).transform(rotatedPoints);
			LineUV line = new LineUV(rotatedPoints[0], rotatedPoints[1]);
			CircularArcUV arc = new CircularArcUV(center, rotatedPoints[0], rotatedPoints[1], true);

			compositeFigure.addFigure(line);
			compositeFigure.addFigure(arc);

			return compositeFigure;
		}


		public override object Clone()
		{
			return new SingleDShape(ShapeOrigin, Angle, OffsetType, length, width);
		}
	}
}
