/*
 * Boolean topology operation contract that reports its assembly workspace, its tool versions and
 * tool info holders, and whether any tools are missing.
 */
using com.objectspace.jgl;
using com.renvonix.net;
using com.renvonix.geometry;
using com.renvonix.engineering;
namespace com.renvonix.design
{
	public interface IDesignBooleanBaseOperation:ITopologyOperation, IDesignOperation, IDesignComponent, IRemote, ISuppressible, IVisible, IBooleanProducer
	{
		IDesignWorkspace AssemblyWorkspace
		{
			get;
			
		}
		Container AllToolVersions
		{
			get;
		}
		Sequence AllToolInfoHolders
		{
			get;
		}
		bool areAnyToolsMissing();
	}
}
