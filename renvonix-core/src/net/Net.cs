using System;

using com.renvonix.net.core;
using com.renvonix.net.dom;
using com.renvonix.net.transport;
using com.renvonix.utils;

namespace com.renvonix.net {
	/// <summary>
	/// The main Network Interface Class.
	/// A Net instance is a container for a collection of PeerEndPoints, LocalProcessEndPoint,
	/// DOM (Distributed Object Manager), disabled Domains, Broadcast service(s), 
	/// performance statistics and more (as of this writing!).
	/// 
	/// One : Many Relationship between creator sites and "Supplier" and "Guest" Peers:
	/// Create `one' Net for `each' Supplier/Guest with one of the above State flags set.
	/// We always use a localProcessEndPoint to create a Net instance, allowing the
	/// PeerEndPoints contained within the Net instance to be bound to the Net instance;
	/// each Supplier PeerEndPoint is "bound" to its own TransportStream service. Other
	/// types of PeerEndPoints are "attached" to the single Net instance created for the
	/// Guest's server. All PeerEndPoint types leverage the DistributedObjectManager's
	/// services.
	/// </summary>
	public sealed class Net:NetComponent {
		/// <summary>
		/// Observable of net clock ticks
		/// </summary>
		public NetClock Clock
			{
				// Retired: reading the clock always throws ObsoleteException, so callers cannot
				// reach the tick observable through Net.
				get { throw new ObsoleteException(); }
			}
		/// <summary>
		/// The bind PeerEndPoint
		/// </summary>
		public ProcessEndPoint bindProcessEndPoint;
		
		/// <summary>
		/// The localPeerEndPoint
		/// </summary>
		public PeerEndPoint localPeerEndPoint;

		/// <summary>
		/// Retired: the getter always throws. The public localPeerEndPoint field is the only
		/// readable form of this value.
		/// </summary>
		public PeerEndPoint LocalPeerEndPoint
		{
			get { throw new ObsoleteException(); }
		}
		/// <summary>
		/// Accessor for the PerformanceCounter for this NET instance.
		/// </summary>
		public PerformanceCounter PerformanceCounter
		{
			// Retired: always throws ObsoleteException.
			get { throw new ObsoleteException(); }
		}
		/// <summary> Sets counter that accumulates byte counts of data received down this Net
		/// in ClientClient request Messages. 
		/// </summary>
		public Counter ClientClientReceivedByteCounter
		{
			// Counters are write-only (there is no getter), and every setter here always throws
			// ObsoleteException.
			set { throw new ObsoleteException(); }
		}
		/// <summary> Sets counter that accumulates message counts of data received down this Net
		/// in ClientClient request Messages. 
		/// </summary>
		public Counter ClientClientReceivedMessageCounter
		{
			set { throw new ObsoleteException(); }
		}
		/// <summary> Sets counter that accumulates byte counts of data received down this Net
		/// in ClientServer request Messages. 
		/// </summary>
		public Counter ClientServerReceivedByteCounter
		{
			set { throw new ObsoleteException(); }
		}
		/// <summary> Sets counter that accumulates message counts of data received down this Net
		/// in ClientServer request Messages. 
		/// </summary>
		public Counter ClientServerReceivedMessageCounter
		{
			set { throw new ObsoleteException(); }
		}
		/// <summary> Sets counter that accumulates byte counts of data sent down this Net
		/// in ClientClient request Messages. 
		/// </summary>
		public Counter ClientClientSentByteCounter
		{
			set { throw new ObsoleteException(); }
		}
		/// <summary> Sets counter that accumulates message counts of data sent down this Net
		/// in ClientClient request Messages. 
		/// </summary>
		public Counter ClientClientSentMessageCounter
		{
			set { throw new ObsoleteException(); }
		}
		/// <summary> Sets counter that accumulates byte counts of data sent down this Net
		/// in ClientServer request Messages. 
		/// </summary>
		public Counter ClientServerSentByteCounter
		{
			set { throw new ObsoleteException(); }
		}
		/// <summary> Sets counter that accumulates message counts of data sent down this Net
		/// in ClientServer request Messages. 
		/// </summary>
		public Counter ClientServerSentMessageCounter
		{
			set { throw new ObsoleteException(); }
		}
		/// <summary> Sets counter that accumulates byte counts of all raw data (protocol and client payloads)
		/// received down this Net
		/// </summary>
		public Counter RawReceivedByteCounter
		{
			set { throw new ObsoleteException(); }
		}
		/// <summary> Sets counter that accumulates byte counts of all raw data (protocol and client payload)
		/// sent down this Net
		/// </summary>
		public Counter RawSentByteCounter
		{
			set { throw new ObsoleteException(); }
		}
		/// <summary> Sets counter that accumulates byte counts of routed payload data
		/// on this Net instance. 
		/// </summary>
		public Counter RoutedByteCounter
		{
			set { throw new ObsoleteException(); }
		}
		/// <summary> Sets counter that accumulates message counts of routed payload messages
		/// on this Net instance. 
		/// </summary>
		public Counter RoutedMessageCounter
		{
			set { throw new ObsoleteException(); }
		}

		/// <summary>
		/// Protocol names, as strings, for the transports a Net can use.
		/// </summary>
		public const string TCP = "TCP";
		public const string SSL = "SSL";
		public const string HTTP = "HTTP";
		public const string HTTPS = "HTTPS";

		/// <summary>
		/// Listen backlogs for server and client Nets. Server Nets allow a longer queue of pending
		/// connections.
		/// </summary>
		private const int SERVER_BACKLOG = 200;
		private const int CLIENT_BACKLOG = 50;

		/// <summary>
		/// Section names under which getProperties would group its entries.
		/// </summary>
		private const string PROPERTY_CONTEXT = "Context";
		private const string PROPERTY_TRANSPORT = "Transport";
		private const string PROPERTY_DOM = "Distributed Object Manager";

		/// <summary>
		/// Static, so it is shared by every Net in the process rather than held per instance.
		/// </summary>
		private static bool isSSLInitialized;

		private NetContext context;
		private com.renvonix.net.transport.Transport transport;
		private DistributedObjectManager dom;


		/// <summary>
		/// The base constructor runs with threadPool before this body throws, so any side effect of
		/// NetComponent's constructor has already happened when the exception leaves.
		/// </summary>
		private Net(ThreadPool threadPool, ProcessEndPoint bindProcessEndPoint, ProcessEndPoint contactProcessEndPoint, ProcessUrl domainProcessUrl, int flags, sbyte[] quickSecret, int connectTimeout, string proxyUserName, string proxyPassword, com.renvonix.utils.IStandardStatusHandler connectStatusHandler):base(threadPool) {
			throw new ObsoleteException();
		}

		/// <summary>
		/// Client Nets take a domain URL, a connect timeout, proxy credentials and a status
		/// handler. Retired: always throws.
		/// </summary>
		public static Net createClientNet(ThreadPool threadPool, ProcessUrl domainProcessUrl, int flags, sbyte[] quickSecret, int connectTimeout, string proxyUserName, string proxyPassword, com.renvonix.utils.IStandardStatusHandler connectStatusHandler) {
			throw new ObsoleteException();
		}

		/// <summary>
		/// Server Nets take bind and contact end points instead of a domain URL. Retired: always
		/// throws.
		/// </summary>
		public static Net createServerNet(ThreadPool threadPool, ProcessEndPoint bindProcessEndPoint, ProcessEndPoint contactProcessEndPoint, int flags, sbyte[] quickSecret) {
			throw new ObsoleteException();
		}

		public static string formatTransferRate(long rate) {
			throw new ObsoleteException();
		}

		/// <summary>
		/// Remote-object operations (bind, lookup, move, narrow, unbind, invoke) are all retired
		/// and always throw ObsoleteException.
		/// </summary>
		public void bindObject(IRemote object_Renamed, string marker) {
			throw new ObsoleteException();
		}

		/// <summary> Forcibly and abruptly terminates the connection between the
		/// Remote Peer indicated by peerEndPoint and this Net instance.
		/// </summary>
		public void closePeerEndPoint(PeerEndPoint peerEndPoint, bool blockForTheFuture, int reason) {
			// blockForTheFuture and reason are accepted, but the call always throws before using
			// them.
			throw new ObsoleteException();
		}

		public void enableConnections(bool enable) {
			throw new ObsoleteException();
		}

		public void enableDomainConnections(ProcessEndPoint domainProcessEndPoint, bool enable, sbyte[] secret) {
			throw new ObsoleteException();
		}

		/// <summary> Returns the communication protocol (eg. SSL, SSLClient) of the given
		/// PeerEndPoint's connection from this Net instance.
		/// </summary>
		public string getPeerProtocol(PeerEndPoint peerEndPoint) {
			throw new ObsoleteException();
		}

		public long getPeerEffectiveTransferRate(PeerEndPoint peerEndPoint) {
			throw new ObsoleteException();
		}

		/// <summary>
		/// Overrides NetComponent. Because it throws, any caller that walks components for their
		/// properties will fail at this Net.
		/// </summary>
		public override void getProperties(PropertyTree propertyTree) {
			throw new ObsoleteException();
		}

		public void invokeOneWay(IRemote object_Renamed, string methodName, System.Type[] argumentClasses, object[] arguments) {
			throw new ObsoleteException();
		}

		public IRemote lookupObject(PeerEndPoint peerEndPoint, string marker) {
			throw new ObsoleteException();
		}

		public void moveObjectLocal(IRemote object_Renamed) {
			throw new ObsoleteException();
		}

		public IRemote narrowObject(IRemote object_Renamed) {
			throw new ObsoleteException();
		}

		public void setClientCodeVersionRange(int[] minimumVersion, int[] maximumVersion) {
			throw new ObsoleteException();
		}

		/// <summary>
		/// ToString always throws, so logging or string-formatting a Net raises ObsoleteException.
		/// </summary>
		public override string ToString() {
			throw new ObsoleteException();
		}

		/// <summary> Retrieves the native PeerEndPoint having the containing this virtual ProcessUrl.
		/// A virtual PeerEndPoint maybe returned if a connection can only be made via
		/// RenvonixNet HTTP.
		/// </summary>
		public PeerEndPoint translatePeerEndPoint(ProcessUrl processUrl) {
			throw new ObsoleteException();
		}

		public void unbindObject(string marker) {
			throw new ObsoleteException();
		}

		/// <summary>
		/// Termination callback from NetComponent. It always throws, so termination handling fails
		/// on this type.
		/// </summary>
		protected internal override void onTerminated(TerminatedEvent event_Renamed) {
			throw new ObsoleteException();
		}

		/// <summary>
		/// Shared factory behind the client and server creators. Retired: always throws.
		/// </summary>
		private static Net createNet(ThreadPool threadPool, ProcessEndPoint bindProcessEndPoint, ProcessEndPoint contactProcessEndPoint, ProcessUrl domainProcessUrl, int flags, sbyte[] quickSecret, int connectTimeout, string proxyUserName, string proxyPassword, com.renvonix.utils.IStandardStatusHandler connectStatusHandler) {
			throw new ObsoleteException();
		}
	}
}
