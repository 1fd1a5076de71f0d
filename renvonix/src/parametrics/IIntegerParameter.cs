using com.renvonix.net;

namespace com.renvonix.parametrics
{
	/// <summary>
	/// Definition of the public methods available on remote references
	/// to instances hosted directly on the server.</summary>
	public interface IIntegerParameter : IParameter
	{
		/// <summary>
		/// Null when no integer value is held.
		/// </summary>
		int? Integer { get; }
	} // IIntegerParameter
} // com.renvonix.parametrics
