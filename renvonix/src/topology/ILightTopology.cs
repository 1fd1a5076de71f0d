/*
 * Declares a handle to a topology object that reports whether it is loaded, optionally per
 * configuration, and its time stamp.
 */
namespace com.renvonix.topology
{
	public interface ILightTopology
	{
		ITopologyObject Original {get;}
		bool isLoaded();
		bool isLoaded(int? configurationId);
		int getTimeStamp(bool useLoadedBody);
	}
}
