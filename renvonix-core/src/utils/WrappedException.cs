/*
 * Localized runtime exception wrapping another exception, which also keeps the inner exception's
 * ToString text captured at construction.
 */
using System;

using com.renvonix.executive.locale;

namespace com.renvonix.utils
{
	public class WrappedException : LRuntimeException
	{
		public readonly System.Exception targetException;
		public readonly string formattedException;

		public WrappedException(System.Exception targetException) : base(targetException)
		{
			this.targetException = targetException;
			formattedException = targetException.ToString();
		}

		/// <summary>
		/// The lower-case name makes this an ordinary method, not an override of ToString, so it
		/// must be called explicitly.
		/// </summary>
		public virtual string toString()
		{
			return "WrappedException: inner exception = " + targetException;
		}
	}
}
