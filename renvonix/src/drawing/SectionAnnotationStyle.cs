/*
 * Four section annotation styles: ANSI or ISO, each closed or open.
 */
namespace com.renvonix.drawing
{
	public enum SectionAnnotationStyle
	{
		ANSI_STYLE_CLOSED,

		ANSI_STYLE_OPEN,

		ISO_STYLE_CLOSED,

		ISO_STYLE_OPEN
	}
}
