/*
 * Bit codes for each kind of secure object, one bit per kind, so several kinds can be ORed into
 * one mask; for example, DESIGN | DRAWING gives 0x6. The SecureObjectList property and
 * getRightsForType throw ObsoleteException.
 */
namespace com.renvonix.admin.secureObjects
{
	public sealed class SecureObjectTypes
	{
		// Named masks for the security bitmasks
		public const int FOLDER = unchecked(0x00000001);
		public const int DESIGN = unchecked(0x00000002);
		public const int DRAWING = unchecked(0x00000004);
		public const int SYMBOL = unchecked(0x00000008);
		public const int FEATURE = unchecked(0x00000010);
		public const int UNKNOWN = unchecked(0x00000020);
		public const int BOMTABLE = unchecked(0x00000040);
		public const int GLOBALPARAM = unchecked(0x00000080);

		public static SecureObjectRights[] SecureObjectList
		{
			get
			{
				throw new com.renvonix.utils.ObsoleteException();
			}
		}

		public static SecureObjectRights getRightsForType(int secureObjectType)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}
	}
}
