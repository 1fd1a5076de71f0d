using com.renvonix.constraint;
using com.renvonix.geometry;
using com.renvonix.engineering;
using com.renvonix.design;

namespace com.renvonix.design
{
	/// <summary> A point holder subclass that specializes in dealing with intersections
	/// between two figures in a sketch.
	/// </summary>
	public class TwoFigureSketchPointInfoHolder:SketchPointInfoHolder
	{
		private IBlockPrimitive primitive1;
		private IBlockPrimitive primitive2;

		/// <summary> A hook for the first primitive figure.
		/// </summary>
		/// <returns> The first primitive figure involved in the sketch plane.
		/// </returns>
		public virtual IBlockPrimitive Primitive1
		{
			get
			{
				return primitive1;
			}

		}
		/// <summary> A hook for the second primitive figure.
		/// </summary>
		/// <returns> The second primitive figure involved in the sketch plane.
		/// </returns>
		public virtual IBlockPrimitive Primitive2
		{
			get
			{
				return primitive2;
			}

		}
		/// <summary>
		/// The primitives are stored as given; canCommit reads their figures without a null check.
		/// </summary>
		public TwoFigureSketchPointInfoHolder(IDesignSketch sketch, PlaneXYZ sketchPlane, IBlockPrimitive primitive1, IBlockPrimitive primitive2):base(sketch, sketchPlane)
		{
			this.primitive1 = primitive1;
			this.primitive2 = primitive2;
		}
		
		public override bool canCommit()
		{
			FigureUV figure1 = primitive1.Figure;
			FigureUV figure2 = primitive2.Figure;
			
			// A node figure is a single point, so it cannot give an intersection with another
			// figure; otherwise at least one intersection must exist.
			return !(figure1 is NodeUV) && !(figure2 is NodeUV) && !figure1.getIntersections(figure2).isEmpty();
		}
	}
}
