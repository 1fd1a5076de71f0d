/*
 * Serializable exception with no message or data; only its type conveys the condition.
 */
using System;

namespace com.renvonix.utils
{
	[Serializable]
	public class UserCannotChangePasswordException : Exception
	{
		public UserCannotChangePasswordException() : base()
		{
		}
	}
}
