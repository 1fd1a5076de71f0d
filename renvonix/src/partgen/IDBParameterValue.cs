/*
 * Keyed parameter value held as an object, along with its text form and runtime Type.
 */
using System;

namespace com.renvonix.partgen
{
	public interface IDBParameterValue : IDBKeyed
	{
		string StringValue { get; }
		string ToString();
		object Value { get; set; }
		Type ParameterValueType { get; }
	} // IDBParameterValue
} // com.renvonix.partgen
