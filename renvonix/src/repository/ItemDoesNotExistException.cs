using System;

namespace com.renvonix.repository
{

	/// <summary> Exception class that is thrown while performing operations over items that don't exist.
	/// This exception is thrown when the user tries to perform certain operations like
	/// changing certain properties (ModifiedTime) of an item, deleting items that
	/// don't exist in the repository.
	///
	/// </summary>
	public class ItemDoesNotExistException : RepositoryUserException
	{
        public virtual RepositoryReference Reference
        {
            get
            {
                return reference;
            }
        }

        private RepositoryReference reference;
		
		/// <summary> Constructor ItemDoesNotExistException.
		/// 
		/// </summary>
		/// <param name="reference">Reference of the item that doesn't exist.
		/// </param>
		public ItemDoesNotExistException(RepositoryReference reference) : base("DOM_THE_ITEM_DOES_NOT_EXIST", reference.toDisplayString())
		{
			this.reference = reference;
		}

	}
}
