/*
 * Keyed parameter type with names, a type ID, four flags, and a Self property that returns a type.
 */
using System;

namespace com.renvonix.partgen
{
	public interface IDBParameterType : IDBKeyed
	{
		String Name { get; }
		String DisplayName { get; }
		ParameterTypes.ID TypeID { get; }
		Boolean Editable { get; }
		Boolean OpenEdit { get; }
		Boolean Pushed { get; }
		Boolean Selectable { get; }
		IDBParameterType Self { get; }
	} // IDBParameterType
} // com.renvonix.partgen
