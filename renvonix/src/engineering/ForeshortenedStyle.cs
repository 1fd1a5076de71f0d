/*
 * Values are the separate bits 0x1 and 0x2, and no member has value 0.
 */
namespace com.renvonix.engineering
{
	public enum ForeshortenedStyle
	{
		Jogged = 0x1,
		DoubleArrow = 0x2,
	}
}
