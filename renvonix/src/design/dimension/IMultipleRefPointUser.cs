/*
 * Cached data that exposes auxiliary points, a location point holder, a generic dependent and its
 * driving primitives.
 */
using com.renvonix.constraint;
using com.renvonix.geometry;
using com.objectspace.jgl;



namespace com.renvonix.design.dimension {
public interface IMultipleRefPointUser : ICachedData{
	HashMap getAuxilaryPoints();
	IPointHolderUV getLocationPointHolder();
	OwnedGenericDependentUV getGenericDependent();
	Sequence getDrivingPrimitives();
}
}
