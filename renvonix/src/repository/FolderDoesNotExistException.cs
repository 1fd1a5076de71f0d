using System;

namespace com.renvonix.repository
{

    /// <summary> Exception class that is thrown while performing operations over a folder that doesn't exist.
    /// This exception is thrown when the user performs certain operations like
    /// creating and deleting folders over folders that don't exist in the repository.
    ///
    /// </summary>
    public class FolderDoesNotExistException : RepositoryUserException
    {
        public virtual string FolderReference
        {
            get
            {
                return folderReference;
            }
        }

        private string folderReference;

		/// <summary> Constructor FolderDoesNotExistException.
		/// 
		/// </summary>
		/// <param name="folderReferenceAsDisplayString">Display string of the missing folder.
		/// </param>
		/// <param name="folderReference">Reference of the missing folder.
		/// </param>
		public FolderDoesNotExistException(string folderReferenceAsDisplayString, string folderReference):base("DOM_THE_FOLDER_DOES_NOT_EXIST", folderReferenceAsDisplayString)
		{
			this.folderReference = folderReference;
		}
	}
}
