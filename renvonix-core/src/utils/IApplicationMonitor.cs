using com.renvonix.net;

namespace com.renvonix.utils
{
	/// <summary>
	/// Interface for a class which can monitor and provide
	/// information about the state of an Renvonix server.
	/// </summary>
	public interface IApplicationMonitor : com.renvonix.net.IRemote
	{
		/// <summary>
		/// Set the level of logging on the server. 0 to disable.
		/// </summary>
		int LogLevel { set; }

		/// <summary>
		/// Retreive the current state of specified monitors on the server.
		/// </summary>
		MonitorUpdate queryMonitors(long lastSequence, MonitorExtendedQueryInfo extended);

		/// <summary>
		/// Retreive information about the system this server is running on.
		/// This includes processor, memory, and drive information.
		/// </summary>
		/// <returns>Information about the current system.</returns>
		SystemInfo querySystemInfo();
	}
}
