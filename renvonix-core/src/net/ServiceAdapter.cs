/*
 * Base for services that publish a property tree to observers, built on RemoteObservable. A
 * subclass is constructed with an allocation mode; then setMarker creates its PropertyTree and
 * calls initializePropertyTree to fill it. After that, notifyPropertyTreeChanges sends the
 * accumulated changes and notifyAllMonitoredProperties sends a clone of the whole tree. Both
 * notifications reach only observers that are ServicesMonitor instances, and both are skipped
 * while SuppressObserverNotification is set.
 */
using System;
using IRemote = com.renvonix.net.IRemote;
using ServicesMonitor = com.renvonix.utils.ServicesMonitor;
using PropertyTree = com.renvonix.utils.PropertyTree;
using IBusyBodyContextObject = com.renvonix.utils.IBusyBodyContextObject;
using PropertyTreeChanges = com.renvonix.utils.PropertyTreeChanges;
using BinaryPredicate = com.objectspace.jgl.BinaryPredicate;

namespace com.renvonix.net
{
	
	public abstract class ServiceAdapter:RemoteObservable, IServiceAdapter
	{
		virtual public int AllocationMode
		{
			get
			{
				return allocationMode;
			}
			
		}
		virtual public IBusyBodyContextObject BusyBodyContextObject
		{
			get
			{
				return busyBodyContextObject;
			}
			
			set
			{
				this.busyBodyContextObject = value;
			}
			
		}
		/// <summary>
		/// Read from the Orb singleton on every access rather than stored.
		/// </summary>
		virtual public System.String HostnameUrl
		{
			get
			{
				return Orb.Singleton.LocalHostnameUrl;
			}
			
		}
		virtual public PeerEndPoint ServicePeerEndPoint
		{
			get
			{
				return Orb.Singleton.LocalPeerEndPoint;
			}
			
		}
		virtual public bool Public
		{
			get
			{
				return true;
			}
			
		}
		virtual protected internal PropertyTree ServicePropertyTree
		{
			get
			{
				return servicePropertyTree;
			}
			
		}
		virtual internal PropertyTreeChanges PropertyTreeChanges
		{
			get
			{
				return servicePropertyTree.PropertyTreeChanges;
			}
			
		}
		private readonly int allocationMode;
		private System.String marker;
		private PropertyTree servicePropertyTree;
		private IBusyBodyContextObject busyBodyContextObject;
		
		/// <summary>
		/// Both sides are upper-cased, so case is ignored. Any other string throws
		/// System.Exception, and a null string throws on ToUpper.
		/// </summary>
		protected internal ServiceAdapter(System.String allocationModeString):base()
		{
			if (allocationModeString.ToUpper().Equals(IServiceAdapter_Fields.ALLOCATION_NONE_STRING.ToUpper()))
			{
				allocationMode = IServiceAdapter_Fields.ALLOCATION_NONE;
				return ;
			}
			else if (allocationModeString.ToUpper().Equals(IServiceAdapter_Fields.ALLOCATION_LOCAL_STRING.ToUpper()))
			{
				allocationMode = IServiceAdapter_Fields.ALLOCATION_LOCAL;
				return ;
			}
			else if (allocationModeString.ToUpper().Equals(IServiceAdapter_Fields.ALLOCATION_FREE_STRING.ToUpper()))
			{
				allocationMode = IServiceAdapter_Fields.ALLOCATION_FREE;
				return ;
			}
			else
			{
				throw new System.Exception("ServerAdapter: invalid allocation mode");
			}
		}
		
		protected internal ServiceAdapter():this(IServiceAdapter_Fields.ALLOCATION_FREE_STRING)
		{
		}
		
		virtual public System.String getMarker()
		{
			return marker;
		}
		
		/// <summary>
		/// Locks this instance and does nothing until setMarker has created the tree. Observers
		/// receive a clone wrapped in a ServiceEvent, not the live tree.
		/// </summary>
		virtual public void  notifyAllMonitoredProperties()
		{
			lock (this)
			{
				if (servicePropertyTree != null)
				{
					PropertyTreeChanges changes = servicePropertyTree.PropertyTreeChanges;
					setChanged();
					PropertyTree changedTree = (PropertyTree) servicePropertyTree.Clone();
					notifyObservers(new ServiceEvent(changedTree), false, 0, new ServiceAdapter.ServicesMonitorPredicate());
				}
			}
		}
		
		virtual public void  initializeService()
		{
		}
		
		virtual public void  shutdownService()
		{
		}
		
		virtual protected internal void  initializePropertyTree(PropertyTree servicePropertyTree)
		{
		}
		
		/// <summary>
		/// setMarker must run first, because the tree is dereferenced here without a null check.
		/// </summary>
		virtual protected internal void  notifyPropertyTreeChanges()
		{
			setChanged();
			notifyObservers(new ServiceEvent(servicePropertyTree.PropertyTreeChanges), false, 0, new ServiceAdapter.ServicesMonitorPredicate());
		}
		
		/// <summary>
		/// Replaces any earlier tree with a new one named after the marker, then lets the subclass
		/// populate it.
		/// </summary>
		virtual internal void  setMarker(System.String marker)
		{
			this.marker = marker;
			servicePropertyTree = new PropertyTree(marker, marker, 1);
			initializePropertyTree(servicePropertyTree);
		}
		
		/// <summary>
		/// Receives the unwrapped IRemoteObserver through RemoteObservable's predicate wrapper, so
		/// the type test applies to the original observer.
		/// </summary>
		private class ServicesMonitorPredicate:BinaryPredicate
		{
			public virtual bool execute(System.Object observer, System.Object argument)
			{
				return observer is ServicesMonitor;
			}
		}
	}
}
