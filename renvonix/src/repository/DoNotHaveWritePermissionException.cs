using System;

namespace com.renvonix.repository
{

	/// <summary> Exception thrown when the user doesn't have the permission to write to an object in a repository.
	/// For example, trying to get the writable workspace over an object that
	/// he doesn't have write permission to.
	/// 
	/// </summary>
    public class DoNotHaveWritePermissionException:RepositoryUserException
    {
        public virtual string ItemDisplayString
        {
            get
            {
                return itemDisplayString;
            }
        }

        private string itemDisplayString;

		/// <summary> Constructor DoNotHaveWritePermissionException.
		/// 
		/// </summary>
		/// <param name="itemDisplayString">Display string of the item that cannot be written.
		/// </param>
		public DoNotHaveWritePermissionException(string itemDisplayString):base("ERR_REPO_NO_PERMISSION_TO_GET_WRITABLE_WORKSPACE", itemDisplayString)
		{
			this.itemDisplayString = itemDisplayString;
		}
	}
}
