using System;

namespace com.renvonix.objectWeb
{
	/// <summary>
	/// The web that WebObjectClasses belong to. Obsolete: a type without members that the
	/// object web classes refer to.
	/// </summary>
	public class ObjectWeb
	{
	}
}
