/*
 * An LException carrying an authentication failure. Its only constructor passes a fixed message to
 * the base, then throws ObsoleteException.
 */
using System;

namespace com.renvonix.security
{

	using LException = com.renvonix.executive.locale.LException;
	using ObsoleteException = com.renvonix.utils.ObsoleteException;

	public class AuthenticationException:LException
	{
		public AuthenticationFailure authenticationFailure;

		[Obsolete]
		public AuthenticationException(AuthenticationFailure authenticationFailure):base("Authentication Failure", false)
		{
			{
				throw new ObsoleteException();
			}
		}
	}
}
