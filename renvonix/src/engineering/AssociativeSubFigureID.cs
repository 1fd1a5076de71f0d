/*
 * Names which part of an associative entity is targeted. UNDEFINED_FIGURE_ID is 0, and the other
 * members run explicitly from 1 to 11.
 */
namespace com.renvonix.engineering
{
	public enum AssociativeSubFigureID
	{
		UNDEFINED_FIGURE_ID,
		DIMENSION_FIGURE_1_ID = 1,
		DIMENSION_FIGURE_2_ID =2,
		EXTENSION_LINE_1_ID=3,
		EXTENSION_LINE_2_ID=4,
		SHOULDER_LINE_ID=5,
		DIM_TEXT_UNDERLINE_ID=6,
		DIM_FIGURE_JOG_REMAINDER=7,
		LEFT_SIDE=8,
		TOP_SIDE=9,
		RIGHT_SIDE=10,
		BOTTOM_SIDE=11
	}
}
