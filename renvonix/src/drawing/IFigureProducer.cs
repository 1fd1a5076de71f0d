using com.renvonix.geometry;
using com.objectspace.jgl;

namespace com.renvonix.drawing
{
	/// <summary>
	/// Defines an object that defines a view's boundaries like partial, detail and dependent views.
	/// </summary>
	public interface IFigureProducer
	{
		/// <summary>
		/// Returns a cloned and transformed view defining figure based on a supplied transform.
		/// </summary>
		CompositeFigureUV getTransformedFigure(TransformUV figureTransform);

		/// <summary>
		/// Update the view defining anchor point.
		/// </summary>
		void updateAnchorPoint();

		/// <summary>
		/// Updates the view defining figure based on the transformation of primitives.
		/// Optionally reverse the figure orientation. Use with caution, this may make the defining figure orientation inconsistent
		/// if over used since alot of functionality depends on the orientation.
		/// </summary>
		void updateViewDefinitionFigure(bool reverseFigure = false);

		/// <summary>
		/// Gets/sets the figure that defines the view's boundary. 
		/// </summary>
		CompositeFigureUV ViewDefinitionFigure { get; set; }

		/// <summary>
		/// Gets the primitives that define the view's boundary, with source plane coordinates. Used to update the full-resolution extents, etc.
		/// </summary>
		Sequence ViewDefinitionPrimitives { get; set; }
	}
}
