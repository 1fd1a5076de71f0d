/*
 * Planar figure made of a base rectangle, a top rectangle and a height, placed on a base plane
 * that the base class keeps; the three properties are plain get/set.
 */
namespace com.renvonix.geometry
{
	using Sequence = com.objectspace.jgl.Sequence;

	public class FrustrumXYZ : PlanarFigureXYZ
	{
		virtual public RectangleUV BaseRectangle
		{
			get
			{
				return baseRectangle;
			}
			set
			{
				this.baseRectangle = value;
			}
		}


		virtual public RectangleUV TopRectangle
		{
			get
			{
				return topRectangle;
			}
			set
			{
				this.topRectangle = value;
			}
		}


		virtual public double Height
		{
			get
			{
				return height;
			}
			set
			{
				this.height = value;
			}
		}

		private RectangleUV topRectangle;
		private RectangleUV baseRectangle;
		private double height;

		public FrustrumXYZ(RectangleUV baseRectangle, RectangleUV topRectangle, double height, PlaneXYZ basePlane) : base(basePlane)
		{
			this.baseRectangle = baseRectangle;
			this.topRectangle = topRectangle;
			this.height = height;
		}
		public override FigureXYZ copy()
		{
			// Builds a new frustum from the same rectangle references, the same height and the
			// plane the base holder currently returns, rather than cloning.
			return new FrustrumXYZ(baseRectangle, topRectangle, height, basePlaneHolder.getPlane());
		}
	}
}
