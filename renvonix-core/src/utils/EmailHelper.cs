/*
 * Makes a minimal structural check of an e-mail address and reports the first problem by throwing
 * InvalidEmailAddressException with a reason code; otherwise it returns normally.
 */
using System;

namespace com.renvonix.utils
{
	public class EmailHelper
	{
		private EmailHelper()
		{
		}
		public static void validateEmailAddress(string emailAddress)
		{
			if (emailAddress == null) {
				throw new InvalidEmailAddressException(InvalidEmailAddressException.REASON_BLANK);
			}
			string address = emailAddress.Trim();
			if (address.Length <= 0) {
				throw new InvalidEmailAddressException(InvalidEmailAddressException.REASON_BLANK);
			}
			// Only the first '@' splits the address, so "a@b@c" passes with domain "b@c", while
			// "a@" fails for lack of a domain.
			int index = address.IndexOf('@');
			if (index < 0) {
				throw new InvalidEmailAddressException(InvalidEmailAddressException.REASON_NO_AT_SIGN);
			}
			string userName = address.Substring(0, index);
			if (userName == null || userName.Length <= 0) {
				throw new InvalidEmailAddressException(InvalidEmailAddressException.REASON_NO_USER_NAME);
			}
			string domain = address.Substring(index + 1, address.Length - (index + 1));
			if (domain == null || domain.Length <= 0) {
				throw new InvalidEmailAddressException(InvalidEmailAddressException.REASON_NO_DOMAIN);
			}
		}
	}
}
