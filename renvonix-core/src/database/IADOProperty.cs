/*
 * One named property whose value reads as an int or a string.
 */
using System;

namespace com.renvonix.database
{
	public interface IADOProperty
	{
		int Int { get;}
		string Name { get;}
		string String { get;}
	}
}
