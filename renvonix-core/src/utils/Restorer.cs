/*
 * Base restorer: subclasses supply restore, execution is always allowed, and debugDump prints the
 * class name.
 */
using System;

namespace com.renvonix.utils
{
	
	public abstract class Restorer : IRestorer
	{
		public abstract void restore();
		public virtual bool canExecuteRestore()
		{
			return true;
		}
		public virtual void debugDump(System.String prefix)
		{
			System.Console.WriteLine(prefix + ApplicationContext.getShortClassNameAndHash(this));
		}
	}
}
