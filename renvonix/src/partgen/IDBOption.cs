/*
 * Keyed option with a settable integer ID and a display name.
 */
using System;

namespace com.renvonix.partgen
{
	public interface IDBOption : IDBKeyed
	{
		#region Public Properties
		int OptionID { get; set; }
		String DisplayName { get; }
		#endregion
	} // IDBOption
} // com.renvonix.partgen
