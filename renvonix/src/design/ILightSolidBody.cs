/*
 * Describes a solid body that maps source topology to light topology, marks its topology as loaded
 * and prepares its mesh factory.
 */
using com.renvonix.topology;

namespace com.renvonix.design
{
	public interface ILightSolidBody:ISolidBody
	{
		ITopologyObject getMappedLightTopology(ITopologyObject sourceTopology);
		void setLoadedTopology();
	
		void prepareMeshFactory();
	}
}
