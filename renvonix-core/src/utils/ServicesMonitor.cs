using System;

namespace com.renvonix.utils
{

	using RemoteObservable = com.renvonix.net.IRemoteObservable;
	using IRemoteObserver = com.renvonix.net.IRemoteObserver;
	using IRemote = com.renvonix.net.IRemote;
	using IOrbEventSubscriber = com.renvonix.net.IOrbEventSubscriber;

	/// <summary>
	/// Keeps a PropertyTree with one subtree per peer hostname URL, holding each service's
	/// properties. It also keeps a queue of ServicesEvent records that query returns. Orb events
	/// add or remove host subtrees, rebuild the tree, or subscribe to a new service and ask it to
	/// send its properties; service updates then replace or patch that service's subtree. Each
	/// change is queued as the tree's PropertyTreeChanges, stamped with the current sequence. Once
	/// MAX_QUEUED_CHANGES is reached, the queue collapses into a single full-tree snapshot.
	/// initialize must run first to subscribe to Orb events.
	/// </summary>
	public sealed class ServicesMonitor : IMonitorable, IRemoteObserver, IRemote, IOrbEventSubscriber
	{

		public const string IDENTIFIER = "ServicesMonitor";

		private const string SERVICE_PROPERTY = "Services";
		/// <summary>
		/// Number of queued change events at which the queue is replaced by one full snapshot.
		/// </summary>
		private const int MAX_QUEUED_CHANGES = 100;

		private PropertyTree servicesPropertyTree;
		private long sequence;
		private readonly com.objectspace.jgl.Queue eventQueue = new com.objectspace.jgl.Queue();


		public ServicesMonitor()
		{
			servicesPropertyTree = new PropertyTree(SERVICE_PROPERTY, SERVICE_PROPERTY, 3);
		}

		public string Identifier
		{
			get
			{
				return IDENTIFIER;
			}
		}

		public void update(com.renvonix.net.IRemoteObservable observable, object eventObj)
		{
			// Lock order is this, then eventQueue (taken in addEvent). query and update(long) take
			// only eventQueue.
			lock (this)
			{
				if (eventObj is com.renvonix.net.ServiceEvent)
				{
					com.renvonix.net.ServiceEvent evt = (com.renvonix.net.ServiceEvent)eventObj;
					string serviceHostnameUrl = evt.ServiceHostnameUrl;
					PropertyTree subTree = servicesPropertyTree.getSubTree(serviceHostnameUrl);
					// Events for a host with no subtree are ignored. Subtrees are created by Orb
					// event type 1 or by initializePropertyTree.
					if (subTree != null)
					{
						object serviceEventArgument = evt.ServiceEventArgument;
						if (serviceEventArgument is PropertyTree)
						{
							PropertyTree eventTree = (com.renvonix.utils.PropertyTree)serviceEventArgument;
							// Works on a clone rather than the event's own tree and gives it mode
							// 3, the same mode as the root. It then replaces any existing subtree
							// that has the same key.
							eventTree = (PropertyTree)eventTree.Clone();
							eventTree.Mode = 3;
							string eventTreeKey = eventTree.TreeKey;
							subTree.removeSubTree(eventTreeKey);
							subTree.attachSubTree(eventTree);
							PropertyTreeChanges tree = servicesPropertyTree.PropertyTreeChanges;
							addEvent(tree);
						}
						else if (serviceEventArgument is PropertyTreeChanges)
						{
							PropertyTreeChanges changes = (com.renvonix.utils.PropertyTreeChanges)serviceEventArgument;
							PropertyTree subSubTree = subTree.getSubTree(changes.treeKey);
							// When a patch targets an unknown subtree, or applying it throws, the
							// service is asked to resend all of its properties. observable must be
							// an IServiceAdapter, or the cast throws.
							if (subSubTree == null)
							{
								com.renvonix.net.IServiceAdapter service = (com.renvonix.net.IServiceAdapter) observable;
								requestServiceProperties(service);
							}
							else
							{
								try
								{
									subSubTree.applyPropertyTreeChanges(changes);
									PropertyTreeChanges tree = servicesPropertyTree.PropertyTreeChanges;
									addEvent(tree);
								}
								catch (Exception)
								{
									com.renvonix.net.IServiceAdapter service = (com.renvonix.net.IServiceAdapter) observable;
									requestServiceProperties(service);
								}
							}
						}
					}
				}
			}
		}

		public void onOrbEvent(com.renvonix.net.OrbEvent orbEvent)
		{
			switch (orbEvent.type)
			{
				// Rebuilds the whole tree and queues it as a full snapshot, which replaces all
				// pending events.
				case 16:
					lock (this)
					{
						initializePropertyTree();
						addEvent((PropertyTree)servicesPropertyTree.Clone());
					}
					break;
				case 1:
					lock (this)
					{
						try
						{
							string originHostnameUrl = orbEvent.originHostnameUrl;
							// Adds a subtree for the origin host only if it is not there yet, then
							// queues the resulting changes.
							if (servicesPropertyTree.getSubTree(originHostnameUrl) == null)
							{
								servicesPropertyTree.addSubtree(originHostnameUrl, originHostnameUrl);
							}
							PropertyTreeChanges tree = servicesPropertyTree.PropertyTreeChanges;
							addEvent(tree);
						}
						catch (Exception ex)
						{
							ApplicationContext.advise("ServicesMonitor.onOrbEvent: " + ex);
						}
					}
					break;
				case 2:
					lock (this)
					{
						try
						{
							string originHostnameUrl = orbEvent.originHostnameUrl;
							// Drops the origin host's subtree and queues the change.
							servicesPropertyTree.removeSubTree(originHostnameUrl);
							PropertyTreeChanges tree = servicesPropertyTree.PropertyTreeChanges;
							addEvent(tree);
						}
						catch (Exception ex)
						{
							ApplicationContext.advise("ServicesMonitor.onOrbEvent: " + ex);
						}
					}
					break;
				case 4:
					// This case runs without the lock. The service's answer arrives later through
					// update.
					com.renvonix.net.IServiceAdapter service = orbEvent.service;
					service.addObserver(this);
					requestServiceProperties(service);
					break;
				default:
					break;
			}
		}

		public void initialize(long sequence)
		{
			try
			{
				// A failed subscription is reported, but the tree is still built from the Orb's
				// current peers and services.
				com.renvonix.net.Orb.Singleton.subscribeToEvents(this, -1, null);
			}
			catch (Exception e)
			{
                ApplicationContext.Singleton.ProblemReporter.report(e, true, false);
			}
			initializePropertyTree();
		}

		public void query(MonitorUpdate update, long lastSequence, long newSequence, MonitorExtendedQueryInfo extended)
		{
			object data = extended == null ? null : extended.getData(IDENTIFIER);
			// Full data is sent only when the extended info holds a boxed true. A null value or a
			// value of another type means false.
			bool sendFull = data is bool ? (true == (bool?)data) : false;
			com.objectspace.jgl.Array events = new com.objectspace.jgl.Array();
			lock (eventQueue)
			{
				for (System.Collections.IEnumerator e = eventQueue.elements(); e.MoveNext(); )
				{
					ServicesEvent evt = (ServicesEvent) e.Current;
					// Example: with lastSequence 5 and queued events stamped 4, 5 and 6, only the
					// event stamped 6 is returned.
					if (sendFull || evt.sequence > lastSequence)
					{
						events.add(evt);
					}
				}
				// Events added after this query are stamped with newSequence, so the next query
				// passing this value as lastSequence skips them unless the sequence has moved on.
				sequence = newSequence;
			}
			update.setData(IDENTIFIER, events);
		}

		public void update(long sequence)
		{
			lock (eventQueue)
			{
				this.sequence = sequence;
			}
		}

		private void addEvent(PropertyTree propertyTree)
		{
			lock (eventQueue)
			{
				// A snapshot replaces every queued event, because the full tree supersedes them.
				eventQueue.clear();
				eventQueue.push(new ServicesEvent(sequence, propertyTree));
			}
		}

		private void addEvent(PropertyTreeChanges propertyTreeChanges)
		{
			lock (eventQueue)
			{
				// Example: with 100 changes queued, the 101st is not pushed; the queue is cleared
				// and a clone of the whole tree is pushed instead. The nested call takes the
				// eventQueue lock again, which Monitor allows on the same thread.
				if (eventQueue.size() >= MAX_QUEUED_CHANGES)
				{
					addEvent((PropertyTree)servicesPropertyTree.Clone());
				}
				else
				{
					eventQueue.push(new ServicesEvent(sequence, propertyTreeChanges));
				}
			}
		}

		private void initializePropertyTree()
		{
			// Replaces the tree with a fresh root and adds an empty subtree for each peer. It then
			// asks each service for its properties, which arrive later through update.
			servicesPropertyTree = new PropertyTree(SERVICE_PROPERTY, SERVICE_PROPERTY, 3);
			// add services
			for (com.objectspace.jgl.ForwardIterator i = com.renvonix.net.Orb.Singleton.AllPeerHostNames.start(); !i.atEnd(); i.advance())
			{
				string peerHostnameUrl = (string)i.get();
				servicesPropertyTree.addSubtree(peerHostnameUrl, peerHostnameUrl);
			}
			for (com.objectspace.jgl.ForwardIterator i = com.renvonix.net.Orb.Singleton.AllServices.start(); !i.atEnd(); i.advance())
			{
				com.renvonix.net.IServiceAdapter service = (com.renvonix.net.IServiceAdapter) i.get();
				requestServiceProperties(service);
			}
		}

		private void requestServiceProperties(com.renvonix.net.IServiceAdapter service)
		{
			try
			{
				// One-way call with no arguments. Failures are ignored, so a service that cannot
				// be reached simply sends nothing.
				com.renvonix.net.Orb.Singleton.invokeOneWay(service, "notifyAllMonitoredProperties", new Type[0], new object[0]);
			}
			catch (Exception)
			{
				;
			}
		}

	}

}
