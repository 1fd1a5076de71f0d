/*
 * Holds the process-wide IConnectionFactory in a static property. The getter throws
 * SystemException until a non-null value has been set, and setting null brings that state back.
 * Subclasses must implement selfDestruct from IAutoSingleton.
 */
using System;
using IAutoSingleton = com.renvonix.utils.IAutoSingleton;
using ObsoleteException = com.renvonix.utils.ObsoleteException;

namespace com.renvonix.net.transport
{
	
	public abstract class ConnectionFactory:IAutoSingleton
	{
		public static IConnectionFactory Singleton
		{
			get
			{
				if (singleton == null)
					throw new System.SystemException("ConnectionFactory has not been initialized.");
				return singleton;
			}
			
			set
			{
				singleton = value;
			}
			
		}
		private static IConnectionFactory singleton;
		public abstract void  selfDestruct();
	}
}
