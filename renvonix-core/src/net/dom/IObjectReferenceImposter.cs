/*
 * Declares one read-only property that gives a target class name.
 */
using com.renvonix.net.core;

namespace com.renvonix.net.dom
{
	public interface IObjectReferenceImposter
	{
		string TargetClassName { get; }
	}
}
