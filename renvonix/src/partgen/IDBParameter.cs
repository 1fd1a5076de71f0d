/*
 * Keyed parts-database parameter with type, part and display data; its labels and values are read
 * through a supplied entities object, and the value lookup also takes values chosen for parent
 * parameters.
 */
using System;
using System.Collections.Generic;

namespace com.renvonix.partgen
{
	public interface IDBParameter : IDBKeyed
	{
		String DataString { get; set; }
		String DisplayName { get; set; }
		Boolean Editable { get; }
		Boolean OpenEdit { get; }
		String ParameterTypeDisplayName { get; set; }
		int ParameterTypeID { get; set; }
		IDBParameterType ParameterType { get; set; }
		String ParameterTypeName { get; set; }
		int PartID { get; set; }
		int ParameterID { get; set; }
		String ParameterName { get; set; }
		Boolean Pushed { get; }
		Boolean Selectable { get; }

		String ToString();
		int GetHashCode();
		IEnumerable<IDBParameterValue> getParameterLabels(IDBPartsEntities entities);
		/// <summary>
		/// parentValues maps each parent parameter to its chosen value for this lookup.
		/// </summary>
		IEnumerable<IDBParameterValue> getParameterValues(IDBPartsEntities entities, Dictionary<IDBParameter, IDBParameterValue> parentValues);
		bool Equals(Object other);
	} // IDBParameter
} // com.renvonix.partgen
