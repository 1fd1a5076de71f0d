/*
 * 2D figure that groups other figures, exposed as a sequence.
 */
namespace com.renvonix.constraint{
	public interface IReferenceSetUV: IReferenceFigureUV{
		objectspace.jgl.Sequence IncludedFigures{
			get;
		}
	} // IReferenceSetUV
} // com.renvonix.constraint
