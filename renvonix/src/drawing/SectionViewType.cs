/*
 * Kinds of section view: standard, aligned, removed or broken-out.
 */
namespace com.renvonix.drawing
{
	public enum SectionViewType
	{
		STANDARD_SECTION_TYPE,

		ALIGNED_SECTION_TYPE,

		REMOVED_SECTION_TYPE,

		BROKEN_OUT_SECTION_TYPE
	}
}
