namespace com.renvonix.admin.secureObjects
{
	/// <summary>
	/// Single-bit flags that combine into one access mask. For example, READ|WRITE|CHECK_OUT =
	/// 1+2+16 = 19.
	/// </summary>
	public class RepositoryItemRights
	{
		// These are unique values not associated to the secureObjectRights.
		// These values are defined in terms of the rights stored the locking Lan Library.
		public const int READ = 1;
		public const int WRITE = 2;
		public const int DELETE = 4;
		public const int ADMIN = 8;
		public const int CHECK_OUT = 16;
		public const int CHECK_IN = 32;
		public const int VIEW_ONLY = 64;
		// Not related to the security masks and not currently available to users.
		public const int NOT_SET = unchecked((int)0x80000000);
	}
}
