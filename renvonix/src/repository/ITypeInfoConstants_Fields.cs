/*
 * Integer codes 0 to 7 naming eight primitive value types, in the order boolean, char, byte,
 * short, int, long, float, double.
 */
namespace com.renvonix.repository
{
	public struct ITypeInfoConstants_Fields
	{
		public const int TYPE_INFO_BOOLEAN = 0;
		public const int TYPE_INFO_CHAR = 1;
		public const int TYPE_INFO_BYTE = 2;
		public const int TYPE_INFO_SHORT = 3;
		public const int TYPE_INFO_INT = 4;
		public const int TYPE_INFO_LONG = 5;
		public const int TYPE_INFO_FLOAT = 6;
		public const int TYPE_INFO_DOUBLE = 7;
	}
}
