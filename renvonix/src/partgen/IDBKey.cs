using System;

namespace com.renvonix.partgen
{
	/// <summary>
	/// Interface for key objects for keyed objects in parameters, subparameters, or values.</summary>
	public interface IDBKey : IEquatable<IDBKey>
	{
		/// <summary>
		/// Keys compare by IEquatable, so equal values must mean equal keys.
		/// </summary>
		String Value { get; set; }
	} // IDBKey
} // com.renvonix.partgen
