/*
 * Localized exception that uses an argument-free key when the user is null, and otherwise a key
 * with the user as its only argument. A name string is first parsed into a User.
 */
using com.renvonix.executive.locale;

namespace com.renvonix.utils
{
	public class UserNotFoundException : LException
	{
		public readonly User user;

		public UserNotFoundException(User user) : base(user == null ? "CORE_THE_USER_DOES_NOT_EXIST" : "CORE_USER_NOT_FOUND", (user == null) ? new object[0] : new object[] {user})
		{
			this.user = user;
		}

		public UserNotFoundException(string userName) : this(new User(userName))
		{
		}
	}
}
