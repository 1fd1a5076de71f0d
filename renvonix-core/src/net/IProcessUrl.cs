/*
 * Network address, name and port of a process, which can be copied with a new port.
 */
using System.Net; 

namespace com.renvonix.net
{
    public interface IProcessUrl
	{
		IPAddress InetAddress
		{
			get;
		}
		string Name
		{
			get;
		}
		int Port
		{
			get;
		}
		IProcessUrl copyWithNewPort(int port);
	}
}
