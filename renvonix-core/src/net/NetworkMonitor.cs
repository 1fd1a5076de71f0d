using System;

using com.renvonix.net.transport;
using com.renvonix.utils;

namespace com.renvonix.net {
	public class NetworkMonitor:ExtendedObservable, IAutoSingleton, IExtendedObserver {
		/// <summary>
		/// Accessor for the singleton instance.
		/// </summary>
		/// <value> The network monitor singleton.
		/// </value>
		public static NetworkMonitor Singleton
			{
				get
				{
					// Locks on the type, the same lock selfDestruct uses, so creating and clearing
					// the singleton cannot interleave. After selfDestruct, the next access builds
					// a new instance.
					lock (typeof(NetworkMonitor)) {
						if (singleton == null) {
							singleton = new NetworkMonitor();
						}
						
						return singleton;
					}
				}
				
			}
		/// <summary>
		/// Accessor for the isEnabled flag
		/// </summary>
		/// <value> True if the Transport services are enabled.
		/// </value>
		/// <summary>
		/// Sets the enabled state.
		/// </summary>
		/// <value> The new enabled state.
		/// </value>
		virtual public bool Enabled
			{
				set
				{
					// Disabling freezes polling: update returns early and NetworkAvailable reports
					// false until this is set back to true.
					enabled = value;
				}
				
				get
				{
					return enabled;
				}
				
			}
		/// <summary>
		/// Accessor for the runOnce flag
		/// </summary>
		/// <value> runOnce value
		/// </value>
		/// <summary>
		/// Sets the runOnce state
		/// </summary>
		/// <value> The new runOnce state.
		/// </value>
		virtual public bool RunOnce
			{
				set
				{
					runOnce = value;
				}
				
				get
				{
					return runOnce;
				}
				
			}
		/// <summary>
		/// the state of the network
		/// </summary>
		virtual public bool NetworkAvailable
			{
				get
				{
					lock (this) {
						// Both terms are read under the same lock that update holds.
						return enabled && isNetworkAvailable;
					}
				}
				
			}
		private const string RESOURCE_SERVER_ADDRESS = "ServerName";
		
		private static NetworkMonitor singleton;
		
		private bool enabled = true;
		private bool runOnce;
		private bool isPolling;
		/// <summary>
		/// Sampled once at construction, so the constructor's first update has a baseline to
		/// compare against.
		/// </summary>
		private bool isNetworkAvailable = Wininet.InternetGetConnectedState(new int[1], 0);
		private long lastPollAt;
		private bool haveRunOnce = false;
		
		
		
		/// <summary>
		/// Constructor that needs to be private due to singleton functionality
		/// </summary>
		private NetworkMonitor():base(1) {
			
			
			// Registers before subscribing, then polls once so the state is current before the
			// first clock tick arrives.
			ApplicationContext.Singleton.registerAutoSingleton(this);
			update(null, null);
			ApplicationContext.Singleton.Clock15.addObserver(this);
		}
		
		public virtual void  selfDestruct() {
			lock (typeof(NetworkMonitor)) {
				// Unsubscribes under the type lock so no fresh instance can be created in between.
				ApplicationContext.Singleton.Clock15.deleteObserver(this);
				singleton = null;
			}
		}
		
		public virtual void  update(ExtendedObservable observable, System.Object argument) {
			lock (this) {
				if (!enabled)
					return ;
				bool wasAvailable = isNetworkAvailable;
				// Asks Wininet whether any connection exists. The flags buffer is discarded.
				bool isAvailable = Wininet.InternetGetConnectedState(new int[1], 0);
				isNetworkAvailable = isAvailable;
				// Listeners are notified only when the state flips, never on an unchanged poll.
				if (isNetworkAvailable != wasAvailable) {
					
					noteChanges();
				}
			}
		}
		
		public virtual bool wantUpdate(ExtendedObservable observable, System.Object argument) {
			// Only clock notifications trigger a poll. Updates from other observables are
			// declined.
			return observable is Clock;
		}
	}
}
