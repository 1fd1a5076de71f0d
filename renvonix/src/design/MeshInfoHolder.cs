/*
 * Abstract GeometryInfoHolder subtype with no members of its own; only subclasses can construct
 * it.
 */
namespace com.renvonix.design
{
	public abstract class MeshInfoHolder : GeometryInfoHolder
	{
		protected MeshInfoHolder()
		{
		}
	}
}
