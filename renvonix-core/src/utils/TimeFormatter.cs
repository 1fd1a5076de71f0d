/*
 * Formats DateTime values with the current culture's format info. Every method locks the
 * TimeFormatter type, and toLocalizedTime takes its short time pattern from the Localizer's
 * locale.
 */
using System;
using System.Globalization;

namespace com.renvonix.utils
{
	public class TimeFormatter
	{
		public static System.String formatDate(System.DateTime time, System.String customFormat)
		{
			lock (typeof(TimeFormatter))
			{
				return time.ToString(customFormat, DateTimeFormatInfo.CurrentInfo);
			}
		}
		
		public static System.String formatTime(System.DateTime time, System.String customFormat)
		{
			lock (typeof(TimeFormatter))
			{
				return time.ToString(customFormat, DateTimeFormatInfo.CurrentInfo);
			}
		}
		
		public static System.String toLocalizedTime(System.DateTime time)
		{
			// The nested lock taken in formatTime is re-entrant, so it does not block here.
			lock (typeof(TimeFormatter))
			{
				return formatTime(time, com.renvonix.executive.locale.Localizer.Locale.DateTimeFormat.ShortTimePattern);
			}
		}
		public TimeFormatter()
		{
		}
	}
}
