/*
 * Character set codes, kept as plain int constants on a struct that holds no instance data, so
 * nothing ties a stored value to this list.
 */
namespace com.renvonix.utils
{
	/// <summary>
	/// Summary description for CharacterSet.
	/// </summary>
	public struct CharacterSet
	{
		public const int ANSI = 0;
		public const int DEFAULT = 1;
		public const int SYMBOL = 2;
		/// <summary>
		/// The values are not contiguous. They jump from 2 to 77 and then to 128, so they cannot be
		/// used as array indexes or looped over as a range.
		/// </summary>
		public const int MAC = 77;
		public const int SHIFTJIS = 128;
		public const int HANGEUL = 129;
		public const int JOHAB = 130;
		public const int GB2312 = 134;
		public const int CHINESEBIG5 = 136;
		public const int GREEK = 161;
		public const int TURKISH = 162;
		public const int VIETNAMESE = 163;
		public const int HEBREW = 177;
		public const int ARABIC = 178;
		public const int BALTIC = 186;
		public const int RUSSIAN = 204;
		public const int THAI = 222;
		public const int EASTEUROPE = 238;
		public const int OEM = 255;
	}

}
