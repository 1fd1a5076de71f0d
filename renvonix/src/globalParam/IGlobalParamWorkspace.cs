using com.renvonix.utils;
using com.renvonix.net;
using com.renvonix.repository;
using com.renvonix.engineering;

namespace com.renvonix.globalParam
{
	/// <summary>
	/// Interface for publically exposing a version restorable image of the parameters of a global
	/// parameter entity.</summary>
	public interface IGlobalParamWorkspace : IEngineeringWorkspace, IWorkspace, IRemote, IDimensionStylesProvider
	{
		/// <summary>
		/// The global parameter object whose parameters this workspace holds.
		/// </summary>
		IGlobalParam OwnedGlobalParam { get; }
	} // IGlobalParamWorkspace
} // com.renvonix.globalParam
