/*
 * Runs a process-wide object request broker singleton that keeps locally bound objects keyed by
 * marker, tracks services in a per-orb UrlInfo registry, and fans out OrbEvents to subscribers.
 * initializeClass creates the instance and puts it into offline STANDALONE mode through
 * configureForOffline. After that, bind, unbind and createService change the bound-object map and
 * the service registry and publish service-added or service-removed events through EventPublisher.
 * EventPublisher keeps one EventSubscriber per subscriber, each with its own event masks, queue
 * and worker thread, so delivery is asynchronous and separate for each subscriber. Events that
 * arrive from remote proxies update the recorded service lists of their peers and are republished
 * locally. Many interface members throw ObsoleteException instead of doing work.
 */
using System;
using System.Linq;
using System.Text;
using System.Runtime.CompilerServices;
using com.renvonix.utils;
namespace com.renvonix.net
{
	using Proxy = com.renvonix.net.dom.Proxy;
	using ApplicationContext = com.renvonix.utils.ApplicationContext;
	using ErrorHandling = com.renvonix.utils.ErrorHandling;
	using Auditor = com.renvonix.utils.Auditor;
	using IAutoSingleton = com.renvonix.utils.IAutoSingleton;
	using IAuditable = com.renvonix.utils.IAuditable;
	using IBusyBodyContextObject = com.renvonix.utils.IBusyBodyContextObject;
	using Counter = com.renvonix.utils.Counter;
	using ExtendedObservable = com.renvonix.utils.ExtendedObservable;
	using IExtendedObserver = com.renvonix.utils.IExtendedObserver;
	using ObsoleteException = com.renvonix.utils.ObsoleteException;
	using ProblemReporter = com.renvonix.utils.ProblemReporter;
	using Observable = com.objectspace.jgl.Observable;
	using Observer = com.objectspace.jgl.Observer;
	using Pair = com.objectspace.jgl.Pair;
	using Sequence = com.objectspace.jgl.Sequence;
	using Array = com.objectspace.jgl.Array;
	using Container = com.objectspace.jgl.Container;
	using DList = com.objectspace.jgl.DList;
	using ForwardIterator = com.objectspace.jgl.ForwardIterator;
	using HashMap = com.objectspace.jgl.HashMap;
	using HashSet = com.objectspace.jgl.HashSet;
	using InputIterator = com.objectspace.jgl.InputIterator;
	using MapIterator = com.objectspace.jgl.MapIterator;
	using SList = com.objectspace.jgl.SList;
	using OutputIterator = com.objectspace.jgl.OutputIterator;
	
	
	
	
	
	
	
	
	public sealed class Orb:IAutoSingleton, IOrb, IOrbEventSubscriber, IRemote, IExtendedObserver, IAuditable
	{
		public Sequence AllPeerHostNames
		{
			get
			{
				throw new ObsoleteException();
			}
			
		}
		public Sequence AllServices
		{
			get
			{
				throw new ObsoleteException();
			}
			
		}
		public ProcessEndPoint LocalBindProcessEndPoint
		{
			get
			{
				// Offline, selfPeerEndPoint is PeerEndPoint.NULL_PEER_END_POINT, so this returns
				// that end point's process end point.
				return selfPeerEndPoint.peerProcessEndPoint;
			}
			
		}
		public System.String LocalHostnameUrl
		{
			get
			{
				return selfHostnameUrl;
			}
			
		}
		public PeerEndPoint LocalPeerEndPoint
		{
			get
			{
				return selfPeerEndPoint;
			}
			
		}
		public PerformanceCounter PerformanceCounter
		{
			get
			{
				// Builds a fresh PerformanceCounter on each read from false and the local process
				// end point; nothing is cached.
				return new PerformanceCounter(false, selfPeerEndPoint.peerProcessEndPoint);
			}
			
		}
		public Sequence Services
		{
			get
			{
				// Returns the new array that UrlInfo.Services builds on each read, so callers can
				// iterate it while services are bound or unbound.
				return localUrlInfo.Services;
			}
			
		}
		public long TotalBytesReceived
		{
			get
			{
				return 0;
			}
			
		}
		public long TotalBytesSent
		{
			get
			{
				return 0;
			}
			
		}
		public bool Reconnecting
		{
			get
			{
				throw new ObsoleteException();
			}
			
		}
		public bool Secure
		{
			get
			{
				throw new ObsoleteException();
			}
			
		}
		public IStandardStatusHandler ConnectStatusHandler
		{
			set
			{
				throw new ObsoleteException();
			}
			
		}
		public static Orb Singleton
		{
			get
			{
				// Locks on the Orb type, the same monitor that initializeClass and terminate use;
				// the assert means callers must run initializeClass first.
				lock (typeof(Orb))
				{
					ErrorHandling.assert(singleton != null);
					return singleton;
				}
			}
		}
		public static bool ClassInitialized
		{
			get
			{
				lock (typeof(Orb))
				{
					// Lets callers test for an instance without tripping the assert in Singleton.
					return singleton != null;
				}
			}
		}
		public int getMode()
		{
			return getMode(flags);
		}
		private void  onPeerEndPointClosed(PeerEndPoint closedPeerEndPoint)
		{
			throw new ObsoleteException();
		}
		/// <summary>
		/// Mode values kept in the low two bits of flags and read back by getMode;
		/// configureForOffline sets flags to STANDALONE.
		/// </summary>
		public const int STANDALONE = 0;
		public const int CLIENT = 1;
		public const int SERVER = 2;
		
		
		private const char MARKER_SEPERATOR = ';';
		private const System.String ORB_MARKER = "Orb";
		private const System.String OFFLINE_SELF_HOST_NAME = "Local Host";
		/// <summary>
		/// Set only by initializeClass and cleared by selfDestruct; the static members read and
		/// write it under the lock on typeof(Orb).
		/// </summary>
		private static Orb singleton; // Singleton
		/// <summary>
		/// bind, unbind and the subscription methods take this with lockRead, and
		/// configureForOffline takes it with lockWrite while it resets mode state.
		/// </summary>
		private readonly Synchronizer stateSynchronizer = new Synchronizer();
		/// <summary>
		/// RemoteObservable instances added by registerObservable; destruct terminates whatever is
		/// still listed.
		/// </summary>
		private readonly SList localObservables = new SList();
		private readonly EventPublisher eventPublisher;
		/// <summary>
		/// Maps marker to bound IRemote; unlike localUrlInfo it also holds non-service objects, and
		/// lookup reads only this map.
		/// </summary>
		private readonly HashMap localBoundObjectMap = new HashMap();
		private int flags;
		private PeerEndPoint selfPeerEndPoint;
		private System.String selfHostnameUrl;
		/// <summary>
		/// Service registry for this orb; newLocalUrlInfo replaces it on reconfiguration and
		/// carries the existing services over.
		/// </summary>
		private UrlInfo localUrlInfo;
		/// <summary>
		/// Maps a peer's process end point to its UrlInfo; onOrbEvent reads it and
		/// configureForOffline resets it to an empty map.
		/// </summary>
		private HashMap peerOrbInfoMap;
		
		private const System.String PROPERTY_ORB = "Orb";
		
		private IStandardStatusHandler connectStatusHandler;
		private int auditMode;
		
		private static System.String AUDIT_CLIENT_RAW_RECEIVED_BYTES = "Client Raw Received Bytes";
		private static System.String AUDIT_CLIENT_RAW_SENT_BYTES = "Client Raw Sent Bytes";
		private static System.String AUDIT_CLIENT_P2P_RECEIVED_MESSAGES = "Client P2P Received Messages";
		private static System.String AUDIT_CLIENT_P2P_RECEIVED_BYTES = "Client P2P Received Bytes";
		private static System.String AUDIT_CLIENT_P2P_SENT_MESSAGES = "Client P2P Sent Messages";
		private static System.String AUDIT_CLIENT_P2P_SENT_BYTES = "Client P2P Sent Bytes";
		private static System.String AUDIT_CLIENT_CS_RECEIVED_MESSAGES = "Client C/S Received Messages";
		private static System.String AUDIT_CLIENT_CS_RECEIVED_BYTES = "Client C/S Received Bytes";
		private static System.String AUDIT_CLIENT_CS_SENT_MESSAGES = "Client C/S Sent Messages";
		private static System.String AUDIT_CLIENT_CS_SENT_BYTES = "Client C/S Sent Bytes";
		private static System.String AUDIT_SERVER_RAW_RECEIVED_BYTES = "Server Raw Received Bytes";
		private static System.String AUDIT_SERVER_RAW_SENT_BYTES = "Server Raw Sent Bytes";
		private static System.String AUDIT_SERVER_ROUTED_MESSAGES = "Server Routed Messages";
		private static System.String AUDIT_SERVER_ROUTED_BYTES = "Server Routed Bytes";
		private static System.String AUDIT_SERVER_CS_RECEIVED_MESSAGES = "Server C/S Received Messages";
		private static System.String AUDIT_SERVER_CS_RECEIVED_BYTES = "Server C/S Received Bytes";
		private static System.String AUDIT_SERVER_CS_SENT_MESSAGES = "Server C/S Sent Messages";
		private static System.String AUDIT_SERVER_CS_SENT_BYTES = "Server C/S Sent Bytes";
		private IRemote pointOfContact;
		private volatile SupportClass.ThreadClass connectThread;
		private readonly Counter rawReceivedByteCounter = new Counter();
		private readonly Counter rawSentByteCounter = new Counter();
		private readonly Counter routedByteCounter = new Counter();
		private readonly Counter routedMessageCounter = new Counter();
		private readonly Counter clientClientReceivedMessageCounter = new Counter();
		private readonly Counter clientClientReceivedByteCounter = new Counter();
		private readonly Counter clientClientSentMessageCounter = new Counter();
		private readonly Counter clientClientSentByteCounter = new Counter();
		private readonly Counter clientServerReceivedMessageCounter = new Counter();
		private readonly Counter clientServerReceivedByteCounter = new Counter();
		private readonly Counter clientServerSentMessageCounter = new Counter();
		private readonly Counter clientServerSentByteCounter = new Counter();
		
		private Orb()
		{
			// eventPublisher is readonly and must be assigned here; the other state fields stay
			// unset until configureForOffline runs from initializeClass.
			eventPublisher = new EventPublisher(this);
			ApplicationContext.Singleton.registerAutoSingleton(this);
			ApplicationContext.Singleton.Auditor.registerAuditable(this);
		}
		
		public static void  initializeClass()
		{
			lock (typeof(Orb))
			{
				// A second call finds the instance and does nothing, so configureForOffline runs
				// once for each created instance.
				if (singleton == null)
				{
					//
					// create local .NET end point
					//
					singleton = new Orb();
					//
					// configure orb
					//
					singleton.configureForOffline();
				}
			}
		}
		
		public static void  terminate()
		{
			lock (typeof(Orb))
			{
				if (singleton != null)
				{
					// Tears down subscribers, observables and services, then clears the singleton
					// so that a later initializeClass builds a fresh Orb.
					singleton.selfDestruct();
				}
			}
		}
		
		public void  selfDestruct()
		{
			// terminate calls this while holding the typeof(Orb) lock; destruct finishes before
			// the singleton reference is dropped.
			destruct();
			singleton = null;
		}
		
		public void  update(ExtendedObservable observable, System.Object argument)
		{
			throw new ObsoleteException();
		}
		
		public bool wantUpdate(ExtendedObservable observable, System.Object argument)
		{
			throw new ObsoleteException();
		}
		
		public Sequence getAuditItems(Auditor auditor)
		{
			throw new ObsoleteException();
		}
		
		public IRemote getPointOfContact()
		{
			throw new ObsoleteException();
		}
		
		public void  ping(System.Object object_Renamed)
		{
			throw new ObsoleteException();
		}
		
		public PeerOrbInfo registerClient(IOrb peerOrb,PeerOrbInfo peerOrbInfo)
		{			
			throw new ObsoleteException();
		}

		public void  subscribeToEvents(IOrbEventSubscriber subscriber, int eventMask,PeerEndPoint specificPeerEndPoint)
		{
			// The work is done under the read lock so it does not interleave with
			// configureForOffline, which holds the write lock while it removes remote subscribers.
			stateSynchronizer.lockRead();
			try
			{
				eventPublisher.subscribeToEvents(subscriber,eventMask,specificPeerEndPoint);
			}
			finally
			{
				stateSynchronizer.unlock();
			}
		}
		
		public void  unsubscribeToEvents(IOrbEventSubscriber subscriber,PeerEndPoint specificPeerEndPoint)
		{
			stateSynchronizer.lockRead();
			try
			{
				eventPublisher.unsubscribeToEvents(subscriber,specificPeerEndPoint);
			}
			finally
			{
				stateSynchronizer.unlock();
			}
		}
		
		public void  onOrbEvent(OrbEvent orbEvent)
		{
			// Only events whose source orb is a remote Proxy are handled; an event from any other
			// source is ignored here.
			if (orbEvent.orb is com.renvonix.net.dom.Proxy)
			{
				// event from remote distributed object
				UrlInfo urlInfo = null;
				switch (orbEvent.type)
				{
					
					// Service-added and service-removed events, the same types
					// that bind and unbind fire.
					case OrbEvent.TYPE_ADD_SERVICE: 
						// Looks up the peer's service registry by the origin's process end point;
						// if none is recorded, the service change is skipped but the event is
						// still republished below.
						urlInfo = (UrlInfo) peerOrbInfoMap.get(orbEvent.originPeerEndPoint.peerProcessEndPoint);
						if (urlInfo != null)
						{
							urlInfo.addService(orbEvent.marker, orbEvent.service);
						}
						break;
					
					case OrbEvent.TYPE_REMOVE_SERVICE: 
						urlInfo = (UrlInfo) peerOrbInfoMap.get(orbEvent.originPeerEndPoint.peerProcessEndPoint);
						if (urlInfo != null)
						{
							urlInfo.removeService(orbEvent.marker);
						}
						break;
					}
				// Republishes to local subscribers; fireEvent uses the travel log to skip
				// subscribers on peers the event has already passed through.
				eventPublisher.fireEvent(orbEvent);
			}
		}
		
		/// <summary>
		/// Bind an object to this orb.
		/// </summary>
		public void  bind(IRemote obj, System.String marker)
		{
			//
			// lock orb state
			//
			stateSynchronizer.lockRead();
			try
			{
				// A duplicate marker raises OrbException inside the try, so the general catch
				// below wraps it in a second OrbException before it leaves bind.
				if (localBoundObjectMap.get(marker) != null)
				{
					throw new OrbException("Marker is already in use: " + marker, false);
				}
				// The object is stored before any service work; an object that is not a
				// ServiceAdapter goes only into this map and fires no event.
				localBoundObjectMap.put(marker, obj);
				//
				// fire service event
				//
				if (obj is ServiceAdapter)
				{
					ServiceAdapter service = (ServiceAdapter) obj;
					// The service learns its marker so that destruct and newLocalUrlInfo can
					// recover its key later through getMarker.
					service.setMarker(marker);
					localUrlInfo.addService(marker, service);
					// Private services are still bound and listed in Services; only the
					// service-added event (TYPE_ADD_SERVICE) is withheld.
					if (service.Public)
					{
						// The event carries this orb's end point, host name URL and flags as they
						// are at bind time, which while offline are NULL_PEER_END_POINT, "Local
						// Host" and STANDALONE.
						eventPublisher.fireEvent(new OrbEvent(OrbEvent.TYPE_ADD_SERVICE, selfPeerEndPoint, selfHostnameUrl, flags, this, marker, service, null));
					}
				}
				//
				// done
				//
				return ;
			}
			catch (System.Exception exception0)
			{
				throw new OrbException(exception0);
			}
			finally
			{
				//
				// unlock state
				//
				stateSynchronizer.unlock();
			}
		}
		
		public void  cancel()
		{
			throw new ObsoleteException();
		}
		
		public void  closePeer(PeerEndPoint peerEndPoint,bool blockForTheFuture,int reason)
		{
			throw new ObsoleteException();
		}
		
		public void  configure(int flags, System.String bindUrl, System.String contactUrl
			, System.String domainUrl, sbyte[] quickSecret, int connectTimeout, System.String proxyUserName
			, System.String proxyPassword)
		{			
			throw new ObsoleteException();
		}
		
		/// <summary>
		/// Connect to the network.
		/// </summary>
		public void  connect()
		{
			throw new ObsoleteException();
		}
		
		/// <summary>
		/// Create and bind service.
		/// </summary>
		public ServiceAdapter createService(IBusyBodyContextObject busyBodyContextObject, System.String className, System.String marker, System.String[] parameters)
		{
			try
			{
				System.Text.StringBuilder sb = new System.Text.StringBuilder();
				sb.Append(className + " with marker " + marker);
				if (parameters == null)
				{
					// A null parameter list becomes an empty array, so the String[] constructor
					// always receives an array.
					parameters = new System.String[0];
				}
				else
				{
					for (int c = 0; c < parameters.Length; c++)
						sb.Append(" " + parameters[c]);
				}
				// The class is always resolved from the renvonix-server assembly and must have a
				// public constructor that takes a String[]. A missing type or constructor leads to
				// a NullReferenceException, which is wrapped as an OrbException.
				ServiceAdapter service = (ServiceAdapter)System.Type.GetType(className + ", renvonix-server").
					GetConstructor(new Type[] { typeof(System.String[]) }).Invoke(new object[] { parameters});
				// Order matters: the context object is set, the service is bound (firing its added
				// event if public), and only then initialized, so subscribers can see it before
				// initializeService runs; if initializeService throws, the service remains bound
				// under its marker.
				service.BusyBodyContextObject = busyBodyContextObject;
				bind(service, marker);
				service.initializeService();
				return service;
			}
			catch (System.Reflection.TargetInvocationException exception0)
			{
				// An exception thrown by the constructor arrives as TargetInvocationException;
				// GetBaseException unwraps it to the innermost cause.
				throw new OrbException(exception0.GetBaseException());
			}
			catch (OrbException exception1)
			{
				// An OrbException, such as one from bind, passes through unchanged rather than
				// being wrapped again.
				throw exception1;
			}
			catch (System.Exception exception2)
			{
				throw new OrbException(exception2);
			}
		}
		
		/// <summary>
		/// Disconnect from the network.
		/// </summary>
		public void  disconnect()
		{			
			throw new ObsoleteException();
		}
		
		public void  enableConnections(bool enable)
		{			
			throw new ObsoleteException();
		}
		
		public void  enableDomainConnections(ProcessEndPoint domainProcessEndPoint, bool enable,sbyte[] secret)
		{			
			throw new ObsoleteException();
		}
		
		public void  enableOppertunistic(bool enable,bool connect)
		{			
			throw new ObsoleteException();
		}
		
		public PeerEndPoint getPeerEndPointOfObject(IRemote obj)
		{
			// A Proxy reports the peer it stands for; any other object, including this orb and
			// local subscribers, is placed at selfPeerEndPoint, which is NULL_PEER_END_POINT while
			// offline.
			if (obj is com.renvonix.net.dom.Proxy)
			{
				return ((com.renvonix.net.dom.Proxy) obj).PeerEndPoint;
			}
			return selfPeerEndPoint;
		}
		
		public long getPeerEffectiveTransferRate(PeerEndPoint peerEndPoint,IPeerEffectiveTransferRateProgress progressCallback)
		{
			throw new ObsoleteException();
		}
		
		public System.String getPeerHostNameUrl(ProcessEndPoint processEndPoint)
		{
			throw new ObsoleteException();
		}
		
		public IRemote getPeerPointOfContact(PeerEndPoint peerEndPoint)
		{
			throw new ObsoleteException();
		}
		
		public void  invokeOneWay(IRemote target, System.String methodName, System.Type[] parameterClasses, System.Object[] parameters)
		{
			throw new ObsoleteException();
		}
		
		public bool isLocalObject(IRemote object_Renamed)
		{
			throw new ObsoleteException();
		}

		public IRemote lookup(PeerEndPoint peerEndPoint, System.String marker)
		{
			// The peerEndPoint argument is not consulted and only local bindings are searched; a
			// marker with no binding yields null, the same result bind tests for.
			return (IRemote) localBoundObjectMap.get(marker);
		}
		
		public void  moveObjectLocal(IRemote object_Renamed)
		{
			throw new ObsoleteException();
		}
		
		public IRemote narrow(IRemote object_Renamed)
		{
			throw new ObsoleteException();
		}
		
		public Container narrowContainer(Container container)
		{
			throw new ObsoleteException();
		}
		
		public void  setClientCodeVersionRange(int[] minimumVersion, int[] maximumVersion)
		{
			throw new ObsoleteException();
		}
		
		public void  setPointOfContact(IRemote pointOfContact)
		{
			this.pointOfContact = pointOfContact;
		}
		
		/// <summary>
		/// Unbind an object from this orb.
		/// </summary>
		public void  unbind(System.String marker)
		{
			//
			// lock orb state
			//
			stateSynchronizer.lockRead();
			try
			{
				// Removing an unknown marker is allowed; only a ServiceAdapter result leads to
				// removal from the registry and an event.
				object obj = localBoundObjectMap.remove(marker);
				if (obj is ServiceAdapter)
				{
					ServiceAdapter service = (ServiceAdapter) obj;
					//
					// fire service event
					//
					localUrlInfo.removeService(marker);
					// The marker is cleared after removal from the registry; the event still
					// carries the marker string passed in.
					service.setMarker(null);
					if (service.Public)
					{
						eventPublisher.fireEvent(new OrbEvent(OrbEvent.TYPE_REMOVE_SERVICE, selfPeerEndPoint, selfHostnameUrl, flags, this, marker, service, null));
					}
				}
			}
			catch (System.Exception exception0)
			{
				// A failure is logged through ApplicationContext.debug and not rethrown, so
				// destruct goes on to unbind the remaining services.
				ApplicationContext.debug("Orb.unbindObject: " + exception0.ToString());
			}
			finally
			{
				//
				// unlock state
				//
				stateSynchronizer.unlock();
			}
		}
		
		public PeerEndPoint urlToPeerEndPoint(System.String url)
		{
			throw new ObsoleteException();
		}
		
		/// <summary>
		/// Connect to the network.
		/// </summary>
		private void  connectBackground()
		{			
			throw new ObsoleteException();
		}

		/// <summary>
		/// Connect to the network.
		/// </summary>
		private void  connectForeground()
		{
			throw new ObsoleteException();
		}

		/// <summary>
		/// Internally called by connect methods.
		/// </summary>
		private void  connectInternal()
		{
			throw new ObsoleteException();
		}

		private void  configureForOffline()
		{
			configureForOffline(null);
		}
		
		private void  configureForOffline(TerminatedEvent terminatedEvent)
		{
			OrbEvent synthesizedOrbEvent = null;
			//
			// lock orb state
			//
			stateSynchronizer.lockWrite();
			try
			{
				//
				// reset mode related attributes
				//
				peerOrbInfoMap = new HashMap();
				// Drops state tied to peers: the peer registries and the subscribers that are
				// remote Proxies; local subscribers stay.
				eventPublisher.removeAllRemoteSubscribers();
				//
				// set offline settings
				//
				flags = STANDALONE;
				// selfPeerEndPoint and selfHostnameUrl must be set before newLocalUrlInfo runs,
				// because the UrlInfo constructor reads selfPeerEndPoint through
				// getPeerEndPointOfObject(this).
				selfPeerEndPoint = PeerEndPoint.NULL_PEER_END_POINT;
				selfHostnameUrl = OFFLINE_SELF_HOST_NAME;
				// Existing services are copied into the new registry, so reconfiguring does not
				// drop bound services.
				localUrlInfo = newLocalUrlInfo(flags, selfHostnameUrl);
				//
				// synthesize termination event if necessary
				//
				System.Object reason = null;
				if (terminatedEvent != null)
				{
					// The termination reason, if there is one, travels in the synthesized event;
					// without a TerminatedEvent it is null.
					reason = terminatedEvent.reason;
				}
				// Built while the lock is held so that it captures the freshly set offline
				// identity and flags.
				synthesizedOrbEvent = new OrbEvent(16, selfPeerEndPoint, selfHostnameUrl, flags, this, null, null, reason);
				//
				// trace
				//
				ApplicationContext.trace("Orb.configure: I am " + ((selfPeerEndPoint != null) ? selfPeerEndPoint.ToString() : "") + " (offline)");
			}
			finally
			{
				//
				// unlock state
				//
				stateSynchronizer.unlock();
			}
			//
			// fire event signifying ORB context closure (if necessary)
			//
			if (synthesizedOrbEvent != null)
			{
				// Fired only after the write lock is released, so posting to subscribers runs
				// without holding the state lock.
				eventPublisher.fireEvent(synthesizedOrbEvent);
			}
		}
		
		private void  configureForServer(int flags,System.String bindUrl,System.String contactUrl, sbyte[] quickSecret)
		{
			throw new ObsoleteException();
		}
		
		private void  destruct()
		{
			//
			// terminate all event subscribers
			//
			if (eventPublisher != null)
			{
				// Disabling and removing subscribers first means the events fired by the unbind
				// calls below find an empty subscriber map.
				eventPublisher.terminate();
			}
			//
			// terminate all observables explicitly (if any)
			//
			SList tempSet = (SList) localObservables.Clone();
			while (!tempSet.isEmpty())
			{
				((RemoteObservable) tempSet.popFront()).terminate();
			}
			//
			// shutdown local services and unbind them
			//
			if (localUrlInfo != null)
			{
				// Services returns a separate array, so unbind can remove entries from the
				// registry while this iterator walks the copy.
				ForwardIterator iterator = localUrlInfo.Services.start();
				while (!iterator.atEnd())
				{
					ServiceAdapter service = (ServiceAdapter) iterator.get();
					// Each service is shut down before it is unbound.
					service.shutdownService();
					unbind(service.getMarker());
					iterator.advance();
				}
			}
		}
		
		// This method formats a whole number like 1234 to look like 1,234.
		// It makes the number easier to read.
		private System.String formatNumber(long number)
		{
			// Walks the digits from the right and prepends each one, adding a comma before every
			// fourth, seventh and so on; 1234567 becomes 1,234,567.
			System.String str = System.Convert.ToString(number);
			System.String result = System.String.Empty;
			for (int i = 0; i < str.Length; i++)
			{
				if (i > 0 && (i % 3) == 0)
				{
					result = "," + result;
				}
				result = str[str.Length - (i + 1)] + result;
			}
			return result;
		}
		
		private int  getMode(int flags)
		{
			// Keeps only the two low bits: flags 6 (binary 110) gives 2, SERVER, and any higher
			// bits are ignored.
			return flags & 0x03;
		}
		
		private UrlInfo newLocalUrlInfo(int flags, System.String selfHostnameUrl)
		{
			// Services are copied out first because the new UrlInfo replaces the old one once the
			// caller assigns it.
			Array savedServices = new Array();
			//
			// copy over all current services if not null
			//
			if (localUrlInfo != null)
			{
				ForwardIterator iterator = localUrlInfo.Services.start();
				while (!iterator.atEnd())
				{
					savedServices.add(iterator.get());
					iterator.advance();
				}
			}
			//
			// create new service info trampling old one
			//
			UrlInfo info = new UrlInfo(this, this, flags, selfHostnameUrl);
			//
			// restore services
			//
			for (int i = 0; i < savedServices.size(); i++)
			{
				ServiceAdapter service = (ServiceAdapter) savedServices.at(i);
				// Each service is re-registered under its own marker; for a duplicate marker,
				// addService keeps the first service.
				info.addService(service.getMarker(), service);
			}
			//
			// done
			//
			return info;
		}
		
		/// <summary>
		/// Lists RemoteObservable instances so that destruct can terminate them;
		/// unregisterObservable takes them off the list.
		/// </summary>
		internal void  registerObservable(RemoteObservable remoteObservable)
		{
			localObservables.add(remoteObservable);
		}
		
		internal void  unregisterObservable(RemoteObservable remoteObservable)
		{
			localObservables.remove(remoteObservable);
		}
		
		/// <summary>
		/// Delivery for one subscriber: holds that subscriber's event masks and a FIFO queue
		/// drained by a thread requested through ApplicationContext.assignThreadTo.
		/// </summary>
		private sealed class EventSubscriber : IThreadRunnable
		{
			public EventSubscriber(Orb enclosingInstance, IOrbEventSubscriber subscriber)
			{
				InitBlock(enclosingInstance);
				this.subscriber = subscriber;
			}
			public void Run()
			{
				while (true)
				{
					OrbEvent orbEvent;
					//
					// get next event
					//
					lock (eventQueue)
					{
						// isAlive is cleared under the queue lock in the same step that finds the
						// queue empty, so postEvent either sees a live worker that will pop its
						// event or starts a new one.
						if (eventQueue.size() == 0)
						{
							isAlive = false;
							break;
						}
						orbEvent = (OrbEvent) eventQueue.popFront();
					}
					//
					// process subscriber event
					//
					try
					{
						// While disabled, popped events are dropped rather than delivered.
						if (enabled)
						{
							subscriber.onOrbEvent(orbEvent);
						}
					}
					catch (System.Exception exception0)
					{
						// A failing subscriber is reported and logged, and the loop continues with
						// the next event.
						ApplicationContext.Singleton.ProblemReporter.report(exception0, false, false);
						ApplicationContext.debug("Orb.EventPublisher.run: subscriber: " + (subscriber.GetType().FullName) + "(" + Enclosing_Instance.getPeerEndPointOfObject(subscriber) + ")");
					}
				}
			}
			public void  enable(bool enabled)
			{
				lock (eventQueue)
				{
					this.enabled = enabled;
				}
			}
			public void  postEvent(OrbEvent e)
			{
				//
				// omit local object events for proxies
				//
				if ((subscriber is Proxy) && ((e.type & OrbEvent.LOCAL_EVENTS) != 0))
				{
					// Proxies are not sent events whose type has any LOCAL_EVENTS bit set.
					return ;
				}
				//
				// check if we need to queue event
				//
				bool needToQueue = false;
				lock (urlMaskMap)
				{
					// The NULL_PEER_END_POINT entry is the mask for events from any origin, and
					// the origin's own mask is checked only if that fails; with wildcard mask
					// 0x01, mask 0x04 for peer P and an event of type 0x04 from P, 0x01 & 0x04 is
					// 0, then 0x04 & 0x04 is nonzero, so the event is queued.
					int? loadMask = (int?)urlMaskMap.get(PeerEndPoint.NULL_PEER_END_POINT);
					if (loadMask != null)
					{
						if ((loadMask & e.type) != 0)
						{
							needToQueue = true;
						}
					}
					if (!needToQueue)
					{
						loadMask = (int?)urlMaskMap.get(e.originPeerEndPoint);
						if (loadMask != null)
						{
							if ((loadMask & e.type) != 0)
							{
								needToQueue = true;
							}
						}
					}
				}
				//
				// queue event
				//
				if (needToQueue)
				{
					lock (eventQueue)
					{
						eventQueue.pushBack(e);
						// A live worker will reach this event, so no new thread is requested.
						if (isAlive)
						{
							return ;
						}
						isAlive = true;
					}
					//
					// start asynchronous processing of event
					//
					if (enabled)
					{
						ApplicationContext.assignThreadTo(this, "EventSubscriber.postEvent");
					}
				}
			}
			public void  subscribeToEvents(int eventMask,PeerEndPoint specificPeerEndPoint)
			{
				if (specificPeerEndPoint == null)
				{
					// A null end point means any origin and is stored under the
					// NULL_PEER_END_POINT key that postEvent checks first.
					specificPeerEndPoint = PeerEndPoint.NULL_PEER_END_POINT;
				}
				lock (urlMaskMap)
				{
					int? currentMask = (int?)urlMaskMap.get(specificPeerEndPoint);
					if (currentMask == null)
					{
						currentMask = eventMask;
					}
					else
					{
						// Masks only grow here: subscribing 0x04 on top of an existing 0x03 stores
						// 0x07.
						currentMask = currentMask | eventMask; // adds new event to mask
					}
					urlMaskMap.put(specificPeerEndPoint, currentMask);
				}
			}
			public bool unsubscribeToEvents(PeerEndPoint specificPeerEndPoint)
			{
				lock (urlMaskMap)
				{
					// Drops the whole mask for that end point, not single bits, and returns true
					// once no masks remain so the publisher can forget the subscriber.
					urlMaskMap.remove(specificPeerEndPoint);
					return urlMaskMap.isEmpty();
				}
			}
			internal readonly IOrbEventSubscriber subscriber;
			/// <summary>
			/// Run and postEvent read this without the queue lock; enable sets it under that lock.
			/// </summary>
			private volatile bool enabled = true;
			/// <summary>
			/// True while a worker is draining eventQueue or one has been requested; guarded by the
			/// eventQueue lock.
			/// </summary>
			private volatile bool isAlive;
			private readonly com.objectspace.jgl.SList eventQueue = new com.objectspace.jgl.SList();
			private readonly com.objectspace.jgl.HashMap urlMaskMap = new com.objectspace.jgl.HashMap();
			private Orb enclosingInstance;
			
			
			public Orb Enclosing_Instance
			{
				get
				{
					return enclosingInstance;
				}
				
			}
			private void  InitBlock(Orb enclosingInstance)
			{
				this.enclosingInstance = enclosingInstance;
			}
		}
		
		private sealed class EventPublisher
		{
			private Orb enclosingInstance;
			
			/// <summary>
			/// Maps each IOrbEventSubscriber to its EventSubscriber, with one entry per subscriber
			/// object that is reused across subscriptions.
			/// </summary>
			private readonly HashMap subscriberMap = new HashMap();
			public EventPublisher(Orb enclosingInstance)
			{
				InitBlock(enclosingInstance);
			}
			internal void fireEvent(OrbEvent e)
			{
				//
				// backup previous travelog and copy it into event if it existed
				//
				HashSet previousTravelLog = e.TravelLog;
				// The log is read before this orb's end point is added; a subscriber whose end
				// point is in that log is skipped, so the event is not handed back to a peer it
				// has already visited.
				e.addUrlToTravelLog(Enclosing_Instance.selfPeerEndPoint);
				//
				// distribute event to registered subscribers
				//
				ForwardIterator iterator = ((HashMap) subscriberMap.Clone()).start();
				while (!iterator.atEnd())
				{
					EventSubscriber subscriber = (EventSubscriber) ((Pair) iterator.get()).second;
					PeerEndPoint peerEndPoint = Enclosing_Instance.getPeerEndPointOfObject(subscriber.subscriber);
					if (previousTravelLog.get(peerEndPoint) == null)
					{
						subscriber.postEvent(e);
					}
					iterator.advance();
				}
			}
			internal void removeAllRemoteSubscribers()
			{
				lock (this)
				{
					// Keys are collected first and removed after the walk, so the map is not
					// changed under its own iterator.
					Array removedKeys = new Array();
					ForwardIterator iterator = subscriberMap.start();
					while (!iterator.atEnd())
					{
						Pair pair = (Pair) iterator.get();
						if (((EventSubscriber) pair.second).subscriber is Proxy)
						{
							removedKeys.add(pair.first);
						}
						iterator.advance();
					}
					for (int i = 0; i < removedKeys.size(); i++)
					{
						subscriberMap.remove(removedKeys.at(i));
					}
				}
			}
			internal void removeRemotePeerSubscribers(PeerEndPoint peerEndPoint)
			{
				lock (this)
				{
					Array removedKeys = new Array();
					ForwardIterator iterator = subscriberMap.start();
					while (!iterator.atEnd())
					{
						Pair pair = (Pair) iterator.get();
						EventSubscriber eventSubscriber = (EventSubscriber) pair.second;
						// Matches subscribers by the peer end point that getPeerEndPointOfObject
						// reports; local subscribers match selfPeerEndPoint.
						if (Enclosing_Instance.getPeerEndPointOfObject(eventSubscriber.subscriber).Equals(peerEndPoint))
						{
							removedKeys.add(pair.first);
						}
						iterator.advance();
					}
					for (int i = 0; i < removedKeys.size(); i++)
					{
						subscriberMap.remove(removedKeys.at(i));
					}
				}
			}
			internal void  subscribeToEvents(IOrbEventSubscriber subscriber, int eventMask,PeerEndPoint specificPeerEndPoint)
			{
				lock (this)
				{
					// Subscribing again reuses the existing EventSubscriber and merges the new
					// mask into it.
					EventSubscriber eventSubscriber = (EventSubscriber) subscriberMap.get(subscriber);
					if (eventSubscriber == null)
					{
						eventSubscriber = new EventSubscriber(enclosingInstance, subscriber);
						subscriberMap.put(subscriber, eventSubscriber);
					}
					eventSubscriber.subscribeToEvents(eventMask,specificPeerEndPoint);
				}
			}
			internal void  terminate()
			{
				lock (subscriberMap)
				{
					ForwardIterator iterator = ((HashMap) subscriberMap.Clone()).start();
					while (!iterator.atEnd())
					{
						// Each subscriber is disabled, so its worker drops any events still
						// queued, and is then removed.
						Pair pair = (Pair) iterator.get();
						((EventSubscriber) pair.second).enable(false);
						subscriberMap.remove(pair.first);
						iterator.advance();
					}
				}
			}
			internal void  unsubscribeToEvents(IOrbEventSubscriber subscriber,PeerEndPoint specificPeerEndPoint)
			{
				EventSubscriber targetSubscriber = null;
				lock (subscriberMap)
				{
					// A null end point removes the subscriber entirely, with all of its masks.
					if (specificPeerEndPoint == null)
					{
						subscriberMap.remove(subscriber);
						return ;
					}
					targetSubscriber = (EventSubscriber) subscriberMap.get(subscriber);
					if (targetSubscriber != null)
					{
						// Only the mask for this end point is removed; the subscriber itself goes
						// once its last mask is gone.
						if (targetSubscriber.unsubscribeToEvents(specificPeerEndPoint))
						{
							subscriberMap.remove(subscriber);
						}
					}
				}
			}
			public Orb Enclosing_Instance
			{
				get
				{
					return enclosingInstance;
				}
				
			}
			private void  InitBlock(Orb enclosingInstance)
			{
				this.enclosingInstance = enclosingInstance;
			}
		}
		
		/// <summary>
		/// Service registry for one orb, keyed by marker, with the orb's identity fixed at
		/// construction; each map access locks on the instance.
		/// </summary>
		private sealed class UrlInfo
		{
			private Orb enclosingInstance;
			internal readonly com.renvonix.net.IOrb orb;
			internal readonly int flags;
			internal readonly System.String hostnameUrl;
			internal readonly PeerEndPoint peerEndPoint;
			
			internal Sequence ServiceEvents
			{
				get
				{
					lock (this)
					{
						Array result = new Array();
						ForwardIterator iterator = markerToServiceMap.start();
						while (!iterator.atEnd())
						{
							Pair pair = (Pair) iterator.get();
							System.String marker = (System.String) pair.first;
							IServiceAdapter service = (IServiceAdapter) pair.second;
							if (service.Public)
							{
								// Builds one TYPE_ADD_SERVICE event for each public service, each
								// already carrying the local end point in its travel log; private
								// services are left out.
								OrbEvent serviceEvent = new OrbEvent(OrbEvent.TYPE_ADD_SERVICE, peerEndPoint, hostnameUrl, flags, orb, marker, service, null);
								serviceEvent.addUrlToTravelLog(Enclosing_Instance.selfPeerEndPoint);
								result.add(serviceEvent);
							}
							iterator.advance();
						}
						return result;
					}
				}
				
			}
			internal Sequence Services
			{
				get
				{
					lock (this)
					{
						// Returns a new array on each call, so callers may keep or iterate it
						// while the map changes.
						Array result = new Array();
						ForwardIterator iterator = markerToServiceMap.start();
						while (!iterator.atEnd())
						{
							Pair pair = (Pair) iterator.get();
							result.add(pair.second);
							iterator.advance();
						}
						return result;
					}
				}
				
			}
			public Orb Enclosing_Instance
			{
				get
				{
					return enclosingInstance;
				}
				
			}
			// fields
			private readonly HashMap markerToServiceMap = new HashMap();
			internal UrlInfo(Orb enclosingInstance, IOrb orb,int flags,String hostnameUrl)
			{
				InitBlock(enclosingInstance);
				this.orb = orb;
				this.flags = flags;
				this.hostnameUrl = hostnameUrl;
				// Computed once: for a Proxy it is the remote peer, and for a local orb it is the
				// selfPeerEndPoint current when this UrlInfo is built.
				peerEndPoint = Enclosing_Instance.getPeerEndPointOfObject(orb);
			}
			public override System.String ToString()
			{
				return peerEndPoint.ToString();
			}
			internal bool addService(System.String marker,IServiceAdapter service)
			{
				lock (this)
				{
					// The first binding wins: a second addService with the same marker leaves the
					// map unchanged and returns false.
					if (markerToServiceMap.get(marker) == null)
					{
						markerToServiceMap.put(marker, service);
						return true;
					}
					return false;
				}
			}
			internal IServiceAdapter getService(String marker)
			{
				lock (this)
				{
					IServiceAdapter service = (IServiceAdapter) markerToServiceMap.get(marker);
					if (service == null)
					{
						// Here a missing marker raises OrbException instead of returning null.
						throw new OrbException("CORE_SERVICE_NOT_FOUND", marker);
					}
					return service;
				}
			}
			internal bool removeService(System.String marker)
			{
				lock (this)
				{
					// Returns true only if a service was registered under the marker.
					return markerToServiceMap.remove(marker) != null;
				}
			}
			private void  InitBlock(Orb enclosingInstance)
			{
				this.enclosingInstance = enclosingInstance;
			}
		}
	}
}
