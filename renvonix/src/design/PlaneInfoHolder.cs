/*
 * Abstract base for plane-creating holders that adds nothing to GeometryInfoHolder.
 */
namespace com.renvonix.design
{
	public abstract class PlaneInfoHolder : GeometryInfoHolder
	{
    }
}
