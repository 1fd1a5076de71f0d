/*
 * Describes a circle by its centre and diameter. Its angle is always zero, and length and width
 * both report the diameter. The figure is a single circle.
 */
namespace com.renvonix.engineering
{
	using AngleUV = com.renvonix.geometry.AngleUV;
	using CircleUV = com.renvonix.geometry.CircleUV;
	using FigureUV = com.renvonix.geometry.FigureUV;
	using PointUV = com.renvonix.geometry.PointUV;
	using IDoubleParameter = com.renvonix.parametrics.IDoubleParameter;

	using HashMap = com.objectspace.jgl.HashMap;

	public class RoundShape : Standard2DShape
	{
		public RoundShape(PointUV origin, double diameter,
			int offsetType) : base(origin, AngleUV.ZERO, offsetType)
		{
			this.diameter = diameter;
		}
		public override double ShapeLength
		{
			get
			{
				return Diameter;
			}
		}

		public override double ShapeWidth
		{
			get
			{
				return Diameter;
			}
		}

		public override bool Valid
		{
			get
			{
				return diameter > 0;
			}
		}

		private double diameter;
		public virtual double Diameter
		{
			get
			{
				return diameter;
			}
			set
			{
				diameter = value;
			}
		}


		public override HashMap IndexedParameters
		{
			set
			{
				// Base parameters are applied first; without a diameter key the current diameter
				// stays.
				base.IndexedParameters = value;
				IDoubleParameter diaParameter = (IDoubleParameter)value.get(ROUND_SHAPE_DIAMETER_KEY);
				if (diaParameter != null)
				{
					diameter = diaParameter.DoubleValue;
				}
			}
		}

		public override FigureUV getFigure()
		{
			// The circle takes half the diameter as its radius, so a diameter of 10 gives a radius
			// of 5 around ShapeOrigin.
			return new CircleUV(ShapeOrigin, 0.5 * diameter);
		}

		public override object Clone()
		{
			return new RoundShape(ShapeOrigin, diameter, OffsetType);
		}
	} // end of com.renvonix.engineering.RoundShape
}
