/*
 * An appearance target that holds the sequence of topologies it is built with; its face test
 * returns false for every face.
 */
using com.objectspace.jgl;
namespace com.renvonix.design
{
	public class AssemblyTopologyAppearanceTarget:RenvonixAppearanceTarget
	{
		public AssemblyTopologyAppearanceTarget(Sequence topologies)
		{
			this.topologies = topologies;
		}
		
		private Sequence topologies;
		
		public override bool includesFace(com.renvonix.topology.IFace face)
		{
			return false;
		}
	}
}
