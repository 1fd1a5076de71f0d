using System;

namespace com.renvonix.objectWeb
{
	/// <summary>
	/// Base class of the parts of an object web (classes, objects, links, events).
	/// The object web is obsolete: the derived classes throw ObsoleteException.
	/// </summary>
	public abstract class ObjectWebComponent
	{
	}
}
