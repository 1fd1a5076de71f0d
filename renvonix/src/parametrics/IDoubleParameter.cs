using System;
using com.renvonix.net;

namespace com.renvonix.parametrics
{
	/// <summary>
	/// Definition of the public methods available on remote references
	/// to instances hosted directly on the server.</summary>
	public interface IDoubleParameter : IParameter
	{
		/// <summary>
		/// Null when no double value is held.
		/// </summary>
		double? Double { get; }
	} // IDoubleParameter
} // com.renvonix.parametrics
