/*
 * Lets remote objects be observed by IRemoteObserver instances, built on the ExtendedObservable
 * machinery. A private ObservableAdapter subclass holds the observer list and changed state. Each
 * IRemoteObserver is wrapped in an ObserverAdapter before it reaches that list. Predicates and
 * auxiliary notifiers from callers are wrapped too, so they see the original observer again, and
 * updates reach each observer with this RemoteObservable as the observable. When the observer
 * count moves between zero and one, the adapter registers or unregisters this object with the Orb
 * singleton and then calls the overridable hooks.
 */
using System;
using IRemote = com.renvonix.net.IRemote;
using ExtendedObservable = com.renvonix.utils.ExtendedObservable;
using ApplicationContext = com.renvonix.utils.ApplicationContext;
using IExtendedObserver = com.renvonix.utils.IExtendedObserver;
using IBridge = com.renvonix.utils.IBridge;
using ThreadPool = com.renvonix.utils.ThreadPool;
using UnaryPredicate = com.objectspace.jgl.UnaryPredicate;
using BinaryPredicate = com.objectspace.jgl.BinaryPredicate;

namespace com.renvonix.net
{
	
	[Serializable()]
	public abstract class RemoteObservable:IRemoteObservable
	{
		/// <summary>
		/// When true, all three notifyObservers overloads return without touching the adapter.
		/// setChanged and clearChanged are still forwarded, so a changed state set while suppressed
		/// is left as it is.
		/// </summary>
		virtual public bool SuppressObserverNotification
		{
			get
			{
				return suppressObserverNotification;
			}
			
			set
			{
				suppressObserverNotification = value;
			}
			
		}
		/// <summary>
		/// Owns the observer list and changed state; it is created once in the main constructor and
		/// never replaced.
		/// </summary>
		private readonly RemoteObservable.ObservableAdapter observableAdapter;
		private bool suppressObserverNotification;
		
		/// <summary>
		/// Every other constructor chains here. A null auxiliaryNotifier gives the adapter a null
		/// notifier rather than a wrapper around null.
		/// </summary>
		protected internal RemoteObservable(ThreadPool threadPool, int extensions, RemoteObservable.IRemoteAuxiliaryNotifier auxiliaryNotifier):base()
		{
			observableAdapter = new RemoteObservable.ObservableAdapter(this, threadPool, extensions, (auxiliaryNotifier == null)?null:new RemoteObservable.AuxiliaryNotifierAdapter(this, auxiliaryNotifier));
		}
		
		protected internal RemoteObservable(ThreadPool threadPool):this(threadPool, 1, (RemoteObservable.IRemoteAuxiliaryNotifier) null)
		{
		}
		
		protected internal RemoteObservable(int extensions):this(ApplicationContext.Singleton.ThreadPool, extensions, (RemoteObservable.IRemoteAuxiliaryNotifier) null)
		{
		}
		
		/// <summary>
		/// Passes 4 as extensions where the other convenience constructors pass 1; the thread pool
		/// comes from the ApplicationContext singleton.
		/// </summary>
		protected internal RemoteObservable(RemoteObservable.IRemoteAuxiliaryNotifier auxiliaryNotifier):this(ApplicationContext.Singleton.ThreadPool, 4, auxiliaryNotifier)
		{
		}
		
		protected internal RemoteObservable():this(ApplicationContext.Singleton.ThreadPool, 1, (RemoteObservable.IRemoteAuxiliaryNotifier) null)
		{
		}
		/// <summary>
		/// Writes to the console and indents each nested level by three more spaces; a null prefix
		/// is treated as empty.
		/// </summary>
		public  void  debugDumpObservers(System.String prefix)
		{
			if (prefix == null)
				prefix = "";
			System.Console.Out.WriteLine(prefix + "RemoveObservable.debugDumpObservers() ... ");
			prefix += "   ";
			System.Console.Out.WriteLine(prefix + ApplicationContext.getShortClassNameAndHash(this));
			System.Console.Out.WriteLine(prefix + "observableAdapter = ...");
			prefix += "   ";
			observableAdapter.debugDump(prefix);
		}
		
		/// <summary>
		/// Builds a new wrapper on each call; the boolean result comes straight from the adapter.
		/// </summary>
		virtual public bool addObserver(IRemoteObserver observer)
		{
			return observableAdapter.addObserver(new RemoteObservable.ObserverAdapter(this, observer));
		}
		
		virtual public bool addWeakObserver(IRemoteObserver observer)
		{
			return observableAdapter.addWeakObserver(new RemoteObservable.ObserverAdapter(this, observer));
		}
		
		/// <summary>
		/// The fresh wrapper matches the one built by addObserver because ObserverAdapter equality
		/// compares the wrapped observers.
		/// </summary>
		virtual public void  deleteObserver(IRemoteObserver observer)
		{
			observableAdapter.deleteObserver(new RemoteObservable.ObserverAdapter(this, observer));
		}
		
		virtual public int countObservers()
		{
			return observableAdapter.countObservers();
		}
		
		virtual public void  deleteObservers()
		{
			observableAdapter.deleteObservers();
		}
		
		/// <summary>
		/// The caller's predicate is tested against each unwrapped IRemoteObserver, not against the
		/// internal wrapper.
		/// </summary>
		virtual public void  deleteObservers(UnaryPredicate where)
		{
			observableAdapter.deleteObservers(new RemoteObservable.DeleteObserversPredicate(where));
		}
		
		virtual public bool hasChanged()
		{
			return observableAdapter.hasChanged();
		}
		
		virtual public void  notifyObservers()
		{
			if (!suppressObserverNotification)
				observableAdapter.notifyObservers();
		}
		
		virtual public void  notifyObservers(System.Object argument)
		{
			if (!suppressObserverNotification)
				observableAdapter.notifyObservers(argument);
		}
		
		/// <summary>
		/// The predicate is wrapped so it receives the original IRemoteObserver and the argument;
		/// the override flag and extension count pass through unchanged.
		/// </summary>
		virtual public void  notifyObservers(System.Object argument, bool override_Renamed, int overrideExtensions, BinaryPredicate where)
		{
			if (!suppressObserverNotification)
				observableAdapter.notifyObservers(argument, override_Renamed, overrideExtensions, new RemoteObservable.NotifyObserversPredicate(where));
		}
		
		protected internal virtual void  clearChanged()
		{
			observableAdapter.clearChanged();
		}
		
		/// <summary>
		/// Empty hook that subclasses override. ObservableAdapter calls it only after registering
		/// this object with the Orb when the first observer arrives.
		/// </summary>
		protected internal virtual void  onOneObserver()
		{
		}
		
		/// <summary>
		/// Empty hook, called after this object is unregistered from the Orb when the last observer
		/// leaves.
		/// </summary>
		protected internal virtual void  onZeroObservers()
		{
		}
		
		protected internal virtual void  resumeObserver(IRemoteObserver observer)
		{
			observableAdapter.resumeObserver(observer);
		}
		
		protected internal virtual void  setChanged()
		{
			observableAdapter.setChanged();
		}
		
		/// <summary>
		/// Runs under the lock on this instance, the same lock that terminate and
		/// ServiceAdapter.notifyAllMonitoredProperties take.
		/// </summary>
		protected internal virtual void  suspendObserver(IRemoteObserver observer)
		{
			lock (this)
			{
				observableAdapter.suspendObserver(observer);
			}
		}
		
		/// <summary>
		/// Removes every observer while holding this instance's lock.
		/// </summary>
		internal virtual void  terminate()
		{
			lock (this)
			{
				deleteObservers();
			}
		}
		
		/// <summary>
		/// Adapts a caller's UnaryPredicate to the wrapped list. execute assumes each element is an
		/// ObserverAdapter and throws on the cast otherwise.
		/// </summary>
		private class DeleteObserversPredicate:UnaryPredicate
		{
			private readonly UnaryPredicate where;
			
			public DeleteObserversPredicate(UnaryPredicate where)
			{
				this.where = where;
			}
			
			public virtual bool execute(System.Object obj)
			{
				RemoteObservable.ObserverAdapter wrapped = (RemoteObservable.ObserverAdapter) obj;
				return where.execute(wrapped.observer);
			}
		}
		
		/// <summary>
		/// Unwraps observers for two-argument predicates in the same way; the notification argument
		/// is passed through as is.
		/// </summary>
		private class NotifyObserversPredicate:BinaryPredicate
		{
			private readonly BinaryPredicate where;
			
			public NotifyObserversPredicate(BinaryPredicate where)
			{
				this.where = where;
			}
			
			public virtual bool execute(System.Object observerObject, System.Object argumentObject)
			{
				RemoteObservable.ObserverAdapter wrapped = (RemoteObservable.ObserverAdapter) observerObject;
				return where.execute(wrapped.observer, argumentObject);
			}
		}
		
		/// <summary>
		/// Serves as ExtendedObservable's auxiliary notifier. notify unwraps the observer, hands
		/// the caller's notifier the enclosing RemoteObservable and returns its boolean result.
		/// </summary>
		internal class AuxiliaryNotifierAdapter:ExtendedObservable.IAuxiliaryNotifier
		{
			internal AuxiliaryNotifierAdapter(RemoteObservable enclosingInstance, RemoteObservable.IRemoteAuxiliaryNotifier auxiliaryNotifier)
			{
				InitBlock(enclosingInstance);
				this.auxiliaryNotifier = auxiliaryNotifier;
			}
			public RemoteObservable Enclosing_Instance
			{
				get
				{
					return enclosingInstance;
				}
				
			}
			private readonly RemoteObservable.IRemoteAuxiliaryNotifier auxiliaryNotifier;
			private RemoteObservable enclosingInstance;
			private void  InitBlock(RemoteObservable enclosingInstance)
			{
				this.enclosingInstance = enclosingInstance;
			}
			
			public virtual bool notify(IExtendedObserver observer, ExtendedObservable observable, object argument)
			{
				RemoteObservable.ObserverAdapter wrappedObserver = (RemoteObservable.ObserverAdapter) observer;
				return auxiliaryNotifier.notify(wrappedObserver.observer, Enclosing_Instance, argument);
			}
		}
		
		private class ObservableAdapter:ExtendedObservable
		{
			public RemoteObservable Enclosing_Instance
			{
				get
				{
					return enclosingInstance;
				}
				
			}
			private RemoteObservable enclosingInstance;
			
			internal ObservableAdapter(RemoteObservable enclosingInstance, ThreadPool threadPool, int extensions, RemoteObservable.AuxiliaryNotifierAdapter auxiliaryNotifierAdapter):base(threadPool, extensions, auxiliaryNotifierAdapter)
			{
				InitBlock(enclosingInstance);
			}
			
			internal ObservableAdapter(RemoteObservable enclosingInstance, ThreadPool threadPool):base(threadPool)
			{
				InitBlock(enclosingInstance);
			}
			
			internal ObservableAdapter(RemoteObservable enclosingInstance, int extensions):base(extensions)
			{
				InitBlock(enclosingInstance);
			}
			
			internal ObservableAdapter(RemoteObservable enclosingInstance):base()
			{
				InitBlock(enclosingInstance);
			}
			
			private void  InitBlock(RemoteObservable enclosingInstance)
			{
				this.enclosingInstance = enclosingInstance;
			}
			
			public override void clearChanged()
			{
				base.clearChanged();
			}
			
			/// <summary>
			/// Wraps the observer in a new adapter, which matches the registered one through
			/// ObserverAdapter equality.
			/// </summary>
			public virtual void  resumeObserver(IRemoteObserver observer)
			{
				base.resumeObserver(new RemoteObservable.ObserverAdapter(enclosingInstance, observer));
			}
			
			public override void setChanged()
			{
				base.setChanged();
			}
			
			public virtual void  suspendObserver(IRemoteObserver observer)
			{
				base.suspendObserver(new RemoteObservable.ObserverAdapter(enclosingInstance, observer));
			}
			
			/// <summary>
			/// If Orb.Singleton is null, neither the registration nor the enclosing hook runs.
			/// </summary>
			protected internal override void  onOneObserver()
			{
				Orb orb = Orb.Singleton;
				if (orb != null)
				{
					orb.registerObservable(Enclosing_Instance);
					Enclosing_Instance.onOneObserver();
				}
			}
			
			/// <summary>
			/// Mirrors onOneObserver: it unregisters first and then calls the enclosing hook, and
			/// skips both when no Orb singleton exists.
			/// </summary>
			protected internal override void  onZeroObservers()
			{
				Orb orb = Orb.Singleton;
				if (orb != null)
				{
					orb.unregisterObservable(Enclosing_Instance);
					Enclosing_Instance.onZeroObservers();
				}
			}
		}
		
		/// <summary>
		/// Bridges one IRemoteObserver into ExtendedObservable; Target exposes the wrapped observer
		/// through IBridge.
		/// </summary>
		private class ObserverAdapter:IExtendedObserver, IBridge
		{
			virtual public object Target
			{
				get
				{
					return observer;
				}
				
			}
			internal readonly IRemoteObserver observer;
			private RemoteObservable enclosingInstance;
			
			public virtual void  debugDump(System.String prefix)
			{
				if (prefix == null)
					prefix = "";
				System.Console.Out.WriteLine(prefix + ApplicationContext.getShortClassNameAndHash(this) + " ... observer = " + ApplicationContext.getShortClassNameAndHash((System.Object) observer));
			}
			
			virtual public System.String Name
			{
				get
				{
					return "RemoteObserverAdapter";
				}
				
			}
			public RemoteObservable Enclosing_Instance
			{
				get
				{
					return enclosingInstance;
				}
				
			}
			
			internal ObserverAdapter(RemoteObservable enclosingInstance, IRemoteObserver observer):base()
			{
				InitBlock(enclosingInstance);
				this.observer = observer;
			}
			
			private void  InitBlock(RemoteObservable enclosingInstance)
			{
				this.enclosingInstance = enclosingInstance;
			}
			
			/// <summary>
			/// Passes the enclosing RemoteObservable rather than the ExtendedObservable argument,
			/// so observers see the object they subscribed to.
			/// </summary>
			public virtual void  update(ExtendedObservable observable, System.Object argument)
			{
				observer.update(Enclosing_Instance, argument);
			}
			
			/// <summary>
			/// Always accepts; any filtering comes from the predicates given to notifyObservers.
			/// </summary>
			public virtual bool wantUpdate(ExtendedObservable observable, System.Object argument)
			{
				return true;
			}
			/// <summary>
			/// Equality and hashing follow the wrapped observer, so two adapters around the same
			/// observer are interchangeable. The argument is cast without a check, so it must be an
			/// ObserverAdapter.
			/// </summary>
			public  override bool Equals(System.Object that)
			{
				return ((RemoteObservable.ObserverAdapter) that).observer.Equals(observer);
			}
			public  override int GetHashCode()
			{
				return observer.GetHashCode();
			}
		}
		/// <summary>
		/// Remote callback that AuxiliaryNotifierAdapter consults with the unwrapped observer, this
		/// observable and the notification argument.
		/// </summary>
		public interface IRemoteAuxiliaryNotifier:IRemote
		{
			bool notify(IRemoteObserver observer, IRemoteObservable observable, System.Object argument);
		}
	}
}
