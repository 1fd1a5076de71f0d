/*
 * Pairs a FigureUV base shape and a height with the plane given to the PlanarFigureXYZ
 * constructor. The setters store values without checks.
 */
namespace com.renvonix.geometry
{
	public class ExtrudedFigureXYZ : PlanarFigureXYZ
	{
		private FigureUV baseFigure;
		private double height;

		public virtual FigureUV BaseFigure
		{
			get
			{
				return baseFigure;
			}
			set
			{
				baseFigure = value;
			}
		}

		public virtual double Height
		{
			get
			{
				return height;
			}
			set
			{
				height = value;
			}
		}

		public ExtrudedFigureXYZ(PlaneXYZ basePlane, FigureUV baseFigure, double height) : base(basePlane)
		{
			this.baseFigure = baseFigure;
			this.height = height;
		}
	}
}
