using System;

namespace com.renvonix.objectWeb
{
	/// <summary>
	/// A link from one WebObject to another. Obsolete: kept so that the
	/// object web classes compile.
	/// </summary>
	public class ObjectLink
	{
	}
}
