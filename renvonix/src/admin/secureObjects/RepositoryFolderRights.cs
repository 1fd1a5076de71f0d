namespace com.renvonix.admin.secureObjects
{
	/// <summary>
	/// Folder rights reuse the item bit values, so a folder mask and an item mask can be compared
	/// directly. Check-out, check-in and view-only have no folder counterpart.
	/// </summary>
	public class RepositoryFolderRights
	{
		// These are unique values not associated to the folder's secureObjectRights (static Rights).
		// These values define the possible sets of access rights with regards to a folder's contents.
		public const int READ = RepositoryItemRights.READ;
		public const int WRITE = RepositoryItemRights.WRITE;
		public const int DELETE = RepositoryItemRights.DELETE;
		public const int ADMIN = RepositoryItemRights.ADMIN;
	}
}
