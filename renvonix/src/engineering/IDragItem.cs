/*
 * Reports the point at which a drag item's chooser is located.
 */
using com.renvonix.geometry;

namespace com.renvonix.engineering
{
	public interface IDragItem
	{
		PointUV getDragItemChooserLocation();
	}
}
