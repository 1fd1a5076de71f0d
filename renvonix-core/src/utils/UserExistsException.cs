/*
 * Localized exception that hands its resource key and the user to the base and keeps the user.
 */
using com.renvonix.executive.locale;

namespace com.renvonix.utils
{
	public class UserExistsException : LException
	{
		public readonly User user;

		public UserExistsException(User user) : base("CORE_THE_USER_ALREADY_EXISTS", user)
		{
			this.user = user;
		}
	}
}
