/*
 * Localized exception for property errors, built from a message or resource ID, or wrapping
 * another exception.
 */
using System;
using com.renvonix.executive.locale;

namespace com.renvonix.utils
{
	
	public class PropertyException:LException
	{
		
		internal PropertyException( string messageOrResourceID, bool isResourceID):base(messageOrResourceID, isResourceID)
		{

		}

		internal PropertyException( Exception exception):base( exception)
		{
			
		}
	}
}
