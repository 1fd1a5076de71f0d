/*
 * Keyed generic category that points to its standard through StandardID, with its own ID and name.
 */
using System;

namespace com.renvonix.partgen
{
	public interface IDBGeneric : IDBKeyed
	{
		#region Public Properties
		int StandardID { get; }
		int GenericID { get; }
		String GenericName { get; }
		#endregion
		#region Public Methods
		String ToString();
		#endregion
	} // IDBGeneric
} // com.renvonix.partgen
