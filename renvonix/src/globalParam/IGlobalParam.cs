using com.renvonix.net;
using com.objectspace.jgl;
using System.Resources;
using com.renvonix.design;

namespace com.renvonix.globalParam
{
	/// <summary>
	/// Interface for the public methods that might be exposed by a global
	/// parameter object through a remote object.
	/// 
	/// Global parameter objects will host a set of parameters that are like common
	/// storage for other design objects that are able to see parameters of some kind.</summary>
	public interface IGlobalParam : IDesignConfigurationsHost, IRemote
	{
		/// <summary>
		/// The parameters held by the global parameter object, shared by the design objects that
		/// can see them.
		/// </summary>
		Sequence Parameters { get; }
		IGlobalParamWorkspace Owner { get; }
		/// <summary>
		/// Parameter data kept apart from the sequence of parameters.
		/// </summary>
		HashMap ParameterData { get; }
	} // IGlobalParam
} // com.renvonix.globalParam
