using System;
using System.IO;

using com.renvonix.utils;

namespace com.renvonix.net.core
{
	/// <summary>Provides information about the current execution environment.
	/// 
	/// <p>Every net component has a net context associated with its creationking context.
	/// This is created
	/// in lazy evaluation from the static context cache. The context cache is specific
	/// to the ClassLoader of the net component or net object.
	/// 
	/// <p>Class loaders are global objects that keep track of all the objects which have been
	/// loaded by NT. In other words the class object is a dictionary into which objects
	/// have been accessioned. If you were to remove an object from the map but still have other
	/// objects referring to it, then those object would be left dangling. If there are no other
	/// objects referring to it, then it could be garbage collected because of the fact that
	/// no entity in NT is pointing at it.
	/// 
	/// <p>As a conclusion, this means that sometimes the execution context needs to be shared
	/// with something similar to a singleton (such as in the case of the GlobalContextDictionary),
	/// but not necessarily.
	/// </summary>
	public sealed class NetContext:NetComponent
	{
		/// <summary>
		/// Static writer shared by all contexts; enableMessageLogging and log would use it, both
		/// throw.
		/// </summary>
		private static StreamWriter printer;

		/// <summary>
		/// Public mutable fields form the context configuration; other components read them
		/// directly, e.g. threadPool in NetSubComponent.
		/// </summary>
		public int instanceId;

		private PeerEndPoint localPeerEndPoint;

		public PeerEndPoint LocalPeerEndPoint
		{
			get
			{
                throw new ObsoleteException();
            }
		}

		/// <summary>
		/// The one remote process assumed to relay between this process and the others.
		/// </summary>
		public ProcessEndPoint contactProcessEndPoint;
		public bool isDomainServer;

		/// <summary>
		/// NetSubComponent dereferences this in its base call, so a null context fails there before
		/// any ObsoleteException.
		/// </summary>
		public ThreadPool threadPool;

		public NetClock clock;

		public int controlFlags;
		/// <summary>
		/// Timeout value and proxy credentials are held here with no unit or validation shown.
		/// </summary>
		public int connectTimeout;
		public String proxyUserName, proxyPassword;

		public PerformanceCounter performanceCounter;

        public IStandardStatusHandler connectStatusHandler;

		/// <summary>
		/// Write-only property; setting it throws.
		/// </summary>
		public ProcessEndPoint DomainProcessEndPoint
		{
            // set property
			set
			{
                throw new ObsoleteException();
            }
		}

		/// <summary>
		/// Always throws, so no context exists and no NetSubComponent can be built from one.
		/// </summary>
		public NetContext(ThreadPool threadPool, bool isDomainServer, ProcessEndPoint contactProcessEndPoint, int controlFlags, int connectTimeout, String proxyUserName, String proxyPassword, IStandardStatusHandler connectStatusHandler):base(threadPool)
		{
            throw new ObsoleteException();
        }

		public static void enableMessageLogging(String logFilePath)
		{
            throw new ObsoleteException();
        }

		public static void log(String logMessage)
		{
            throw new ObsoleteException();
        }

		public override void getProperties(PropertyTree propertyTree)
		{
            throw new ObsoleteException();
		}


		protected internal override void onTerminated(TerminatedEvent terminatedEvent)
		{
            throw new ObsoleteException();
        }
	}
}
