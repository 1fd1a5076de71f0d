using com.renvonix.design;
using com.renvonix.constraint;
using com.renvonix.design.sketchXYZ;
using com.renvonix.net;
using com.objectspace.jgl;

namespace com.renvonix.engineering
{
	/// <summary>
	/// Interface for constraining sketch with sketches on other things.</summary>
	public interface ISketchConstraintSession 
	{
		/// <summary>
		/// Primitives that are drawn, kept apart from the guide primitives that only help with
		/// constraining.
		/// </summary>
		Sequence DisplayPrimitives { get; }
		Sequence GuidePrimitives { get; }

		/// <summary>
		/// Get the kinds of primitives prepared to be related to a primitive, edge, or point.</summary>
		/// <param name="referenceFigure">Can currently be a visible design point (vertex or axis origin)
		/// , a visible design edge, or in the future a sketch primitive.  This is why
		/// the types are not specified in this first version of this interface.</param>
		/// <returns>Primitives we can use previously converted to the reference figure type.</returns>
		Sequence findPrimitivesRelatedTo(IRemote referenceFigure);
		/// <summary>
		/// These overloads find external constraints for a remote figure, a primitive or a
		/// three-dimensional primitive, so callers pick by the kind of figure they hold.
		/// </summary>
		Sequence findExternalConstraints(IRemote referenceFigure);
		Sequence findExternalConstraints(IPrimitive primitive);
		Sequence findExternalConstraints(IPrimitiveXYZ primitive);

		/// <summary>
		/// The reference point snapping is measured against.
		/// </summary>
		IReferencePointUV GetSnapReferencePoint { get; }
	} // ISketchConstraintSession
} // com.renvonix.engineering
