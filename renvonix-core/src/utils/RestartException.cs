/*
 * Exception signalling a restart, carrying a fixed localized message.
 */
using com.renvonix.executive.locale;

namespace com.renvonix.utils
{
	public class RestartException:LException
	{
		public RestartException():base(LString.getLocalizedString("CORE_THE_APPLICATIO_IS"), true)
		{
		}
	}
}
