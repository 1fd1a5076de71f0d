/*
 * Whether a view aligns normally or to the section cutting plane.
 */
namespace com.renvonix.drawing
{
	public enum ViewAlignmentOrientation
	{
		STANDARD_ALIGNMENT,

		SECTION_CUTTING_PLANE_ALIGNMENT
	}
}
