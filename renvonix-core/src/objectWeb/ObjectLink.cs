using System;

namespace com.renvonix.objectWeb
{
	/// <summary>
	/// A link from one WebObject to another. Obsolete: a type without members that the
	/// object web classes refer to.
	/// </summary>
	public class ObjectLink
	{
	}
}
