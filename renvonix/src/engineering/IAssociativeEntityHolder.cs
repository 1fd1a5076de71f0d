/*
 * Gives access to a held associative entity and to the annotation holders associated with it.
 */
using com.objectspace.jgl;

namespace com.renvonix.engineering
{
	public interface IAssociativeEntityHolder
	{
		IAssociativeEntity getAssociativeEntity();

		HashSet getAssociatedAnnotationHolders();

	}
}
