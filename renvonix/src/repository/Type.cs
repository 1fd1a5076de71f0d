namespace com.renvonix.repository
{
	/// <summary>
	/// Item type codes beyond RepositoryReference's TYPE_* codes. A folder has no file extension.
	/// </summary>
	public static class Type
	{
		public const int Folder = 12;
	}
}
