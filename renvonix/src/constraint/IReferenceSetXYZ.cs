/*
 * 3D figure that groups other figures and keeps dependent transform holders. Figures can be
 * included one at a time or as a sequence, removed singly, or cleared with removeAll.
 */
namespace com.renvonix.constraint{
	public interface IReferenceSetXYZ:IReferenceFigureXYZ{
		objectspace.jgl.Sequence DependentTransforms{get;}
		objectspace.jgl.Sequence IncludedFigures{get;}
		void addDependentTransform(geometry.ITransformHolderXYZ dependent);
		void include(IReferenceFigureXYZ figure);
		void include(objectspace.jgl.Sequence geometries);
		void remove(IReferenceFigureXYZ figure);
		void removeAll();
	} // IReferenceSetXYZ
} // com.renvonix.constraint
