/*
 * Observable remote service description giving a marker, allocation mode, host URL, end point and
 * public flag, plus a call to notify all monitored properties.
 */
namespace com.renvonix.net
{
    public interface IServiceAdapter : IRemoteObservable, IRemote
	{
		string getMarker();
		int AllocationMode
		{
			get;
		}
		string HostnameUrl
		{
			get;
		}
		PeerEndPoint ServicePeerEndPoint
		{
			get;
		}
		bool Public
		{
			get;
		}
		void notifyAllMonitoredProperties();
	}
}
