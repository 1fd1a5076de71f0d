namespace com.renvonix.repository{
	using BoundUser = com.renvonix.admin.BoundUser;
	using LString = com.renvonix.executive.locale.LString;

	
	/// <summary>
	/// Exception thrown when an item cannot be checked out because
	/// it is locked by another user.
	/// </summary>
	public class LockedByOtherUserException:UnableToCheckoutException
	{
		/// <summary>
		/// The user who currently has the item locked.
		/// </summary>
		private BoundUser user;
		
		/// <summary>
		/// Create an exception that indicates the item to checkout is
		/// currently locked by the given user.
		/// </summary>
		public LockedByOtherUserException(BoundUser userWithLock):base(LString.getLocalizedString("DOM_THIS_ITEM_IS_LOCKED", userWithLock.UserName))
		{
			// The base call reads userWithLock.UserName for the localized message, so a null user
			// fails with NullReferenceException there, before this assignment runs.
			user = userWithLock;
		}
		
		/// <summary>
		/// Get the user that has the item locked.
		/// </summary>
		public virtual BoundUser UserWithLock
		{
			get
			{
				return user;
			}
			
		}
	}
}
