/*
 * Describes a 2D slot shape of given length and width: two parallel straight sides joined by a
 * half-circle arc at each end, placed at an origin and turned by an angle. Length and width come
 * from the constructor, their properties, or the indexed parameter map, and getFigure builds the
 * outline from them as a composite figure.
 */
using System;
using PointUV = com.renvonix.geometry.PointUV;
using AngleUV = com.renvonix.geometry.AngleUV;
using IDoubleParameter = com.renvonix.parametrics.IDoubleParameter;
using java = System;

using TransformUV = com.renvonix.geometry.TransformUV;
using LineUV = com.renvonix.geometry.LineUV;
using CompositeFigureUV = com.renvonix.geometry.CompositeFigureUV;
using CircularArcUV = com.renvonix.geometry.CircularArcUV;
using FigureUV = com.renvonix.geometry.FigureUV;

namespace com.renvonix.engineering
{
	public class ObRoundShape:Standard2DShape
	{
		virtual public double Length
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
		virtual public double Width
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
		override public double ShapeLength
		{
			get
			{
				return length;
			}
			
		}
		override public double ShapeWidth
		{
			get
			{
				return width;
			}
			
		}
		/// <summary>
		/// The straight sides are length minus width long, so the shape needs a length at least
		/// equal to a positive width.
		/// </summary>
		override public bool Valid
		{
			get
			{
				return (length > 0 && width > 0 && length >= width);
			}
		}
		/// <summary>
		/// Sets the base map first, then reads length and width from their keys when present; a
		/// missing key keeps the current value.
		/// </summary>
		override public com.objectspace.jgl.HashMap IndexedParameters
		{
			set
			{
				base.IndexedParameters = value;
				
				IDoubleParameter tempParameter = (IDoubleParameter) value.get(OBROUND_SHAPE_LENGTH_KEY);
				if (tempParameter != null)
				{
					length = tempParameter.DoubleValue;
				}
				
				tempParameter = (IDoubleParameter) value.get(OBROUND_SHAPE_WIDTH_KEY);
				if (tempParameter != null)
				{
					width = tempParameter.DoubleValue;
				}
			}
		}
        private double length;
        private double width;
        public ObRoundShape(PointUV shapeOrigin, AngleUV angle, int offsetType, double length, double width):base(shapeOrigin, angle, offsetType)
		{
			this.length = length;
			this.width = width;
		}
		
		public override FigureUV getFigure()
		{
			CompositeFigureUV compositeFigure = new CompositeFigureUV();
			
			PointUV origin = ShapeOrigin;
			
			// hDist is the distance of each arc center from the origin along u and vDist the arc
			// radius: length 10 and width 4 give 3 and 2, so the sides run from u -3 to 3 at v
			// plus or minus 2 and the arcs reach u plus or minus 5, the full length.
			double hDist = ((length / 2.0) - (width / 2.0));
			double vDist = (width / 2.0);
			
			PointUV[] xyzaboutorigin = new PointUV[]{new PointUV(origin.u - hDist, origin.v + vDist), new PointUV(origin.u - hDist, origin.v - vDist), new PointUV(origin.u + hDist, origin.v - vDist), new PointUV(origin.u + hDist, origin.v + vDist)};
			xyzaboutorigin = TransformUV.newRotationAboutPoint(Angle, origin).transform(xyzaboutorigin);
			
			// leftV joins corners 0 and 3, the +v side, and rightV corners 1 and 2, the -v side;
			// each arc is centered midway between the two corners at its end.
			LineUV leftV = new LineUV(xyzaboutorigin[0], xyzaboutorigin[3]);
			LineUV rightV = new LineUV(xyzaboutorigin[1], xyzaboutorigin[2]);
			PointUV midLeft = new PointUV(PointUV.midPoint(xyzaboutorigin[0], xyzaboutorigin[1]));
			PointUV midRight = new PointUV(PointUV.midPoint(xyzaboutorigin[2], xyzaboutorigin[3]));
			
			CircularArcUV left = new CircularArcUV(midLeft, xyzaboutorigin[0], xyzaboutorigin[1], true);
			CircularArcUV right = new CircularArcUV(midRight, xyzaboutorigin[2], xyzaboutorigin[3], true);
			
			compositeFigure.addFigure(leftV);
			compositeFigure.addFigure(rightV);
			compositeFigure.addFigure(left);
			compositeFigure.addFigure(right);
			
			return compositeFigure;
		}
		
		/// <summary>
		/// The new shape gets the same origin, angle, offset type, length and width.
		/// </summary>
		public override System.Object Clone()
		{
			return new ObRoundShape(ShapeOrigin, Angle, OffsetType, length, width);
		}
	}
}
