/*
 * Exception that is both an LException and an IUserException; its constructors only pass a
 * message, resource ID or positional argument on to LException.
 */
using System;
using com.renvonix.executive;
using com.renvonix.executive.locale;

namespace com.renvonix.utils
{
	
	public class GeneralUserException:LException, IUserException
	{
		
		public GeneralUserException(System.String messageOrResourceID, bool isResourceID)
			: base(messageOrResourceID, isResourceID)
		{
		}
		
		public GeneralUserException(System.String resourceID, System.Object positionalArgument)
			: base(resourceID, positionalArgument)
		{
		}
		
		public GeneralUserException(System.String message)
			: base(message, false)
		{
		}
	}
}
