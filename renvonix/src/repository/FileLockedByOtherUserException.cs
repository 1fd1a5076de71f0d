namespace com.renvonix.repository
{
    /// <summary>
    /// Repository exception that is thrown when a file is locked by another user.
    /// </summary>
	public class FileLockedByOtherUserException : RepositoryUserException 
	{
        /// <summary>
        /// Initializes a new instance of the <see cref="FileLockedByOtherUserException"/> class.
        /// </summary>
        /// <param name="itemDisplayString">The item display string.</param>
        public FileLockedByOtherUserException(string itemDisplayString)
            : base("ERR_REPO_FILE_LOCKED_BY_OTHER_USER", itemDisplayString)
		{
		}
    }
}
