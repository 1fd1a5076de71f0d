/*
 * Declares the collaboration exception type on top of LException, with constructors for a
 * localized string with arguments, a localized string, or a raw string plus an isResourceID flag.
 * Each constructor passes its message to the LException base and then throws
 * com.renvonix.utils.ObsoleteException.
 */
using System;
using com.renvonix.executive;
using com.renvonix.executive.locale;

namespace com.renvonix.net.collaboration
{
	public class CollaborationException:LException
	{
		/// <summary>
		/// The base(message) call runs before this body, so the LException constructor completes
		/// and then ObsoleteException is thrown.
		/// </summary>
		public CollaborationException(LStringWithArguments message):base(message)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}

		public CollaborationException(LString message):base(message)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}
		
		/// <summary>
		/// isResourceID is forwarded unchanged to LException alongside the string.
		/// </summary>
		public CollaborationException(System.String message, bool isResourceID):base(message, isResourceID)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}
	}
}
