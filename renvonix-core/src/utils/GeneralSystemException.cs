/*
 * Passes its message or resource ID and flag unchanged to LException, adding the ISystemException
 * marker.
 */
using com.renvonix.executive;
using com.renvonix.executive.locale;
using System;

namespace com.renvonix.utils
{
	public class GeneralSystemException : LException, ISystemException
	{
		public GeneralSystemException(String messageOrResourceID, bool isResourceID)
			: base(messageOrResourceID, isResourceID)
		{
		}
	}
}
