/*
 * Declares three delegate types, for web class events, web events and log message strings.
 */
using System.Windows.Forms;

namespace com.renvonix.objectWeb
{
	public delegate void WebClassEventHandler(WebClassEvent webEvent);
	public delegate void WebEventHandler(WebEvent webEvent);
	public delegate void WebLogEventHandler(string message);
}
