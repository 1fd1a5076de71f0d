using System;

namespace com.renvonix.objectWeb
{
	/// <summary>
	/// The web that WebObjectClasses belong to. Obsolete: kept so that the
	/// object web classes compile.
	/// </summary>
	public class ObjectWeb
	{
	}
}
