using com.objectspace.jgl;

namespace com.renvonix.engineering
{
	/// <summary>
	/// Summary description for IBlockWorkspace.
	/// </summary>
	public interface IBlockWorkspace : IEngineeringWorkspace, IDimensionStylesProvider
	{
		HashSet EntityLayers { get; }
		IBlockDefinition OwnedBlock { get; }

		/// <summary>
		/// Ends the workspace; do not use it after this call.
		/// </summary>
		void terminate();
	}
}
