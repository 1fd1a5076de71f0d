/*
 * Typed access to one recordset column value with a Null flag; some accessors also write.
 */
using System;

namespace com.renvonix.database
{
	public interface IADOField
	{
		bool Boolean { get;}
		sbyte Byte { get;}
		double Double { get;set;}
		float Float { get;}
		int Int { get;set;}
		long Long { get;set;}
		short Short { get;}
		string String { get;set;}
		bool Null { get;}
	}
}
