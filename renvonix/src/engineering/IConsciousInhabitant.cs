/*
 * A remote object that reports its configuration and whether it is available.
 */
using com.renvonix.net;

namespace com.renvonix.engineering
{
	public interface IConsciousInhabitant : IRemote
	{
		IConfiguration Configuration { get; }
		bool Available { get; }
	}
}
