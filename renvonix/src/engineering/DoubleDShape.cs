/*
 * Builds the outline of a round shape with two parallel flats cut off it. The base class supplies
 * the origin, angle and offset type, and this class adds a length (the circle's diameter) and a
 * width (the distance between the flats). The two values come from the constructor, the setters or
 * IndexedParameters. getFigure places the four corner points axis-aligned around ShapeOrigin,
 * rotates them by Angle, and then joins them with two straight lines and two arcs into one
 * composite figure.
 */
using System;

using com.renvonix.geometry;
using com.objectspace.jgl;
using com.renvonix.parametrics;

namespace com.renvonix.engineering
{

	public class DoubleDShape:Standard2DShape
	{
		private double length;
		private double width;

		public virtual double Length
		{
			get
			{
				return this.length;
			}
			
			set
			{
				this.length = value;
			}
			
		}
		public virtual double Width
		{
			get
			{
				return this.width;
			}
			
			set
			{
				this.width = value;
			}
			
		}
		
		public override double ShapeLength
		{
			get
			{
				return this.length;
			}
			
		}
		public override double ShapeWidth
		{
			get
			{
				return this.width;
			}
			
		}
		public override bool Valid
		{
			get
			{
				// The check length >= width keeps the square root in getFigure non-negative. When
				// the two are equal, the flats shrink to zero length and the outline becomes a
				// full circle.
				return (this.length > 0.0) && (this.width > 0.0) && (this.length >= this.width);
			}
			
		}
		
		public override HashMap IndexedParameters
		{
			set
			{
				// The base class is set first, and then length and width are replaced only when
				// their keys are present. A map that lacks a key keeps the current value.
				base.IndexedParameters = value;
				IDoubleParameter p1 = (IDoubleParameter) value.get((System.Object)Standard2DShape.DOUBLED_SHAPE_LENGTH_KEY);
				if (p1 != null)
				{
					this.length = p1.DoubleValue;
				}
				
				IDoubleParameter p2 = (IDoubleParameter) value.get((System.Object)Standard2DShape.DOUBLED_SHAPE_WIDTH_KEY);
				if (p2 != null)
				{
					this.width = p2.DoubleValue;
				}
				
			}
			
		}
		public DoubleDShape(PointUV origin, AngleUV angle, int offsetType, double length, double width):base(origin, angle, offsetType)
		{
			this.length = length;
			this.width = width;
		}
		
		// return a composite curve describing this shape
		public override FigureUV getFigure()
		{
			
			CompositeFigureUV resultingFigure = new CompositeFigureUV();
			
			PointUV center = ShapeOrigin;
			double halfWidth = width / 2;
			// The expression (length/2*length)/2 equals length²/4. For example, length 10 and
			// width 6 give sqrt(25 - 9) = 4, so the corners sit at (±4, ±3) from the center, each
			// at distance 5, which is half the length.
			double lineHalfLength = System.Math.Sqrt(length / 2 * length / 2 - width / 2 * width / 2);
			PointUV[] Points = new PointUV[]{new PointUV(center.u - lineHalfLength, center.v + halfWidth), new PointUV(center.u - lineHalfLength, center.v - halfWidth), new PointUV(center.u + lineHalfLength, center.v - halfWidth), new PointUV(center.u + lineHalfLength, center.v + halfWidth)};
			
			// The corners are built unrotated around the center. Rotating them about that same
			// center keeps every corner at distance length/2 from it.
			Points = TransformUV.newRotationAboutPoint(Angle, center).transform(Points); // fix up the angles for the current orientation

			//four points are used to define d-shape: 0:top-left 1:bottom-left 2: bottom-right 3:top-right
			LineUV leftLine = new LineUV(Points[1], Points[2]);
			LineUV rightLine = new LineUV(Points[3], Points[0]);
			// leftLine joins bottom-left to bottom-right and so forms the bottom flat, while
			// rightLine joins top-right to top-left and forms the top flat.
			PointUV midLeftPoint = new PointUV((Points[1].u + Points[2].u) / 2, (Points[1].v + Points[2].v) / 2);
			PointUV midRightPoint = new PointUV((Points[0].u + Points[3].u) / 2, (Points[0].v + Points[3].v) / 2);
			// This point is the midpoint of the two flats' midpoints, which is the rotated center
			// itself. Both arcs therefore share a radius of length/2.
			PointUV curveCenterPoint = new PointUV((midLeftPoint.u + midRightPoint.u) / 2, (midLeftPoint.v + midRightPoint.v) / 2);
			CircularArcUV leftCurve = new CircularArcUV(curveCenterPoint, Points[0], Points[1], true);
			CircularArcUV rightCurve = new CircularArcUV(curveCenterPoint, Points[2], Points[3], true);
			
			resultingFigure.addFigure(leftLine);
			resultingFigure.addFigure(rightLine);
			resultingFigure.addFigure(leftCurve);
			resultingFigure.addFigure(rightCurve);
			return resultingFigure;
		}
		
		public override System.Object Clone()
		{
			// The copy is built from the current origin, angle, offset type and dimensions. Any
			// other base-class state is not passed on.
			return new DoubleDShape(ShapeOrigin, Angle, OffsetType, length, width);
		}
	}
}
