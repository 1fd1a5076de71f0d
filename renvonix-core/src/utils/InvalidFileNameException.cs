/*
 * Localised exception for bad file names; the parameterless form uses a literal message instead of
 * a resource ID.
 */
using System;
using com.renvonix.executive.locale;

namespace com.renvonix.utils
{
	
	public class InvalidFileNameException:LException
	{
		public InvalidFileNameException(System.String messageOrResourceID, bool isResourceID)
			: base(messageOrResourceID, isResourceID)
		{
		}
		public InvalidFileNameException()
			: base("Invalid filename", false)
		{
		}
	}
}
