namespace com.renvonix.utils
{
	
	
	using NetException				= com.renvonix.net.NetException;
	using UnaryPredicate			= com.objectspace.jgl.UnaryPredicate;
	using BinaryPredicate			= com.objectspace.jgl.BinaryPredicate;
	using BinaryFunction			= com.objectspace.jgl.BinaryFunction;
	using SList						= com.objectspace.jgl.SList;
	using HashSet					= com.objectspace.jgl.HashSet;
	using System;
	using System.Collections;
	
	//------------------------------------------------------------------------------
	/// <summary> An ExtendedObservable extends Observable to optionally support threaded 
	/// update notifications.  Updated observers can choose to be notified using 
	/// the more efficient "wantUpdate" method.  Extended observers can be observables
	/// that have "extensions". 
	/// Observable This class represents an observable object, or "data" 
	/// in the model-view paradigm.  It can be subclassed to represent an 
	/// object that the application wants to have observed.  
	/// An observable object can have one or more observers.  An observer 
	/// may be any object that implements interface <tt>IExtendedObserver</tt>.  
	/// After an observable instance changes, an application calling the 
	/// <code>notifyObservers</code> method causes all of its observers to be notified 
	/// of the change by a call to their <code>wantUpdate</code> method.   If that 
	/// method returns true their <code>update</code> method will then be called.
	/// <p>
	/// The notification process is not complete until all observers have 
	/// returned from the <code>update</code> method nor does the notification 
	/// process guarantee any return order on the observers.  Threaded notifications
	/// can be used to improve response time but the observers must be thread-safe.
	/// <p>
	/// Thread-safe: Yes.  There is one case of note, a Synchronizer is used
	/// internally, so before an update the lockRead method is called.  If an
	/// observer call a write operation on the observable (which is accepted and
	/// fine) it must issue a call to unlock() before it performs a possibly blocking
	/// operation.  Otherwise the observable could be deadlock when calling other
	/// observers.
	/// 
	/// </summary>
	/// <seealso cref="IExtendedObserver">
	/// </seealso>
	/// <seealso cref="ExtendedObservable.notifyObservers()">
	/// </seealso>
	[Serializable]
	public class ExtendedObservable
	{
		/// <summary>Serial extensions mask </summary>
		public const int EX_UPDATES_THREADED_SERIAL = 1;
		
		/// <summary>Free threaded extensions mask </summary>
		public const int EX_UPDATES_THREADED_FREE	= 2;
		
		/// <summary>Auxiliary notifier extensions mask </summary>
		public const int EX_UPDATES_THREADED_AUX	= 4;
		
		/// <summary>Mask of the threaded extensions</summary>
		public static readonly int EX_UPDATES_THREADED_MASK = EX_UPDATES_THREADED_SERIAL | EX_UPDATES_THREADED_FREE | EX_UPDATES_THREADED_AUX;
		
		/// <summary>Only update highest intereset observer, forceUpdates are ignored</summary>
		public const int EX_UPDATE_ONE_ONLY	= 16;
		
		/// <summary>All updates will be non-blocking</summary>
		public const int EX_WEAK_OBSERVERS = 32;
		
		private const string THREADED_FREE_ARGUMENT = "ThreadedFreeArgument";
		
		/// <summary>
		/// Marker for a null argument, since a null thread property means no free-threaded
		/// argument.
		/// </summary>
		private static readonly object NULL_ARGUMENT = new object();
		
		private int extensions;
		
		[NonSerialized()]
		private IAuxiliaryNotifier auxiliaryNotifier;
		
		[NonSerialized()]
		private bool hasChanged_Renamed_Field;
		
		[NonSerialized()]
		private ThreadPool threadPool;
		
		[NonSerialized()]
		private Synchronizer synchronizer = new Synchronizer();
		
		// guarded-by synchronizer
		[NonSerialized()]
		private HashSet observerList = new HashSet();
		
		// guarded-by synchronizer
		[NonSerialized()]
		private HashSet weaklingList = new HashSet();
		
		public virtual void  debugDump(System.String prefix)
		{
			synchronizer.lockWrite();
			try
			{
				if (prefix == null)
				{
					// A null prefix is treated as no prefix.
					prefix = "";
				}
				System.Console.WriteLine(prefix + ApplicationContext.getShortClassNameAndHash(this));
				prefix += "   ";
				System.Console.WriteLine(prefix + "observerList.size() = " + observerList.size());
				int i = 0;
				var enu = observerList.elements();
				while (enu.MoveNext())
				{
					var o = (ObserverEntry) enu.Current;
					IExtendedObserver observer = o.observer;
					// Observers that have their own debugDump get the indented prefix and print
					// themselves; others are printed by class name and hash.
					var m = observer.GetType().GetMethod("debugDump");
					if (m != null)
					{
						System.String op = prefix + "[" + i + "] ";
						observer.GetType().InvokeMember("debugDump", System.Reflection.BindingFlags.InvokeMethod, null, observer, new System.Object[]{op});
					}
					else
					{
						System.Console.WriteLine(prefix + "[" + i + "] " + ApplicationContext.getShortClassNameAndHash(o.observer));
					}
					i++;
				}
			}
			finally
			{
				synchronizer.unlock();
			}
		}
		
		/// <summary>Constructs an ExtendedObservable with no observers, the specified
		/// threadPool, extensions and a peer auxiliary notifier for the notifier thread creation
		/// </summary>
		public ExtendedObservable(ThreadPool threadPool, int extensions, IAuxiliaryNotifier auxiliaryNotifier)
		{
			this.threadPool = threadPool;
			this.extensions = extensions;
			this.auxiliaryNotifier = auxiliaryNotifier;
		}
		
		/// <summary>Constructs an ExtendedObservable with no observers, the specified
		/// threadPool and extensions
		/// </summary>
		public ExtendedObservable(ThreadPool threadPool, int extensions):this(threadPool, extensions, null)
		{
		}
		
		/// <summary>Constructs an ExtendedObservable with no observers, the specified
		/// threadPool for extensions
		/// </summary>
		public ExtendedObservable(ThreadPool threadPool):this(threadPool, 0, null)
		{
		}
		
		/// <summary>Constructs an ExtendedObservable with no observers using the default
		/// threadPool </summary>
		public ExtendedObservable(int extensions):this(ApplicationContext.Singleton.ThreadPool, extensions, null)
		{
		}
		
		/// <summary>Constructs an ExtendedObservable with no observers, difault extensions. </summary>
		public ExtendedObservable():this(ApplicationContext.Singleton.ThreadPool, 0, null)
		{
		}
		
		/// <summary>Adds an observer to the set of observers for this object. </summary>
		public virtual bool addObserver(IExtendedObserver observer)
		{
			return addObserver(observer, false, null, false);
		}
		
		/// <summary>Adds an observer to the set of observers for this object. </summary>
		public virtual bool addObserver(IExtendedObserver observer, IThreadBroker threadBroker, bool asyncUpdates)
		{
			return addObserver(observer, false, threadBroker, asyncUpdates);
		}
		
		/// <summary>Adds a weakly held observer to the set of observers for this object. </summary>
		/// <returns> true if they were added, false if they already exists.
		/// </returns>
		public virtual bool addWeakObserver(IExtendedObserver observer)
		{
			return addObserver(observer, true, null, false);
		}
		
		/// <summary>Adds an observer to the set of observers for this object, provided 
		/// it is not the same as some observer already in the set.
		/// The order in which notifications will be delivered to multiple 
		/// observers is not specified. See the class comment.
		/// </summary>
		/// <param name="observer">an observer to be added.
		/// </param>
		/// <returns> true if they were added, false if they already exists.
		/// </returns>
		public virtual bool addObserver(IExtendedObserver observer, bool holdWeakly, IThreadBroker threadBroker, bool asyncUpdates)
		{
			// Check for already present observers.
			var e = new ObserverEntry(observer, null);
			
			bool firstObserver = false;
			synchronizer.lockWrite();
			try
			{
				if (observerList.get(e) != null)
				{
					return false;
				}
				// The Notifier is created here, so its weak or strong hold follows the extensions
				// of this observable at this moment.
				observerList.add(new ObserverEntry(observer, new Notifier(this, this, observer, threadBroker, asyncUpdates)));
				// Only the move from zero to one observer triggers onOneObserver, and it is called
				// after unlock so the override may call back into this object.
				firstObserver = observerList.size() == 1;
				if (holdWeakly)
				{
					// The weak list only counts observers for the cleanup rule in removeObserver;
					// the reference held by the notifier follows EX_WEAK_OBSERVERS instead.
					weaklingList.add(observer);
				}
			}
			finally
			{
				synchronizer.unlock();
			}
			
			// Note: outside of the lock to give callbacks a chance to do new operations
			// without deadlocking.
			if (firstObserver)
			{
				onOneObserver();
			}
			return true;
		}
		
		
		/// <summary>Returns the number of observers of this <tt>Observable</tt> object.
		/// </summary>
		/// <returns> the number of observers of this object.
		/// 
		/// </returns>
		public virtual int countObservers()
		{
			synchronizer.lockRead();
			try
			{
				return observerList.size();
			}
			finally
			{
				synchronizer.unlock();
			}
		}
		
		/// <summary>Deletes an observer from the set of observers of this object.
		/// </summary>
		public virtual void  deleteObserver(IExtendedObserver observer)
		{
			bool lastObserverRemoved = false;
			
			synchronizer.lockWrite();
			try
			{
				lastObserverRemoved = removeObserver(observer);
			}
			finally
			{
				synchronizer.unlock();
			}
			
			// Note: outside of the lock to give callbacks a chance to do new operations
			// without deadlocking.
			if (lastObserverRemoved)
			{
				onZeroObservers();
			}
		}
		
		
		/// <summary>Clears the observer list so that this object no longer has any 
		/// observers.
		/// </summary>
		public virtual void  deleteObservers()
		{
			bool observerRemoved = false;
			
			synchronizer.lockWrite();
			try
			{
				// A clone is walked because removeObserver changes the set; removing from the set
				// being walked would break the enumeration.
				IEnumerator enu = ((HashSet) (observerList.Clone())).elements();
				while (enu.MoveNext())
				{
					var e = (ObserverEntry) enu.Current;
					removeObserver(e.observer);
					observerRemoved = true;
				}
			}
			finally
			{
				synchronizer.unlock();
			}
			
			// Note: outside of the lock to give callbacks a chance to do new operations
			// without deadlocking.
			if (observerRemoved)
			{
				// onZeroObservers is called once, after unlock, when any observer was removed, and
				// not when the set was already empty.
				onZeroObservers();
			}
		}

		/// <summary>Removes the observers for which the predicate returns true.
		/// </summary>
		public virtual void  deleteObservers(UnaryPredicate where)
		{
			bool lastRemove = false;
			
			synchronizer.lockWrite();
			try
			{
				// A clone is walked for the same reason as in deleteObservers().
				var enu = ((HashSet)(observerList.Clone())).elements();
				while (enu.MoveNext())
				{
					var e = (ObserverEntry) enu.Current;
					if (where.execute(e.observer))
					{
						// The flag is set once any removal reports that the set ended up empty.
						if (removeObserver(e.observer))
						{
							lastRemove = true;
						}
					}
				}
			}
			finally
			{
				synchronizer.unlock();
			}
			
			// Note: outside of the lock to give callbacks a chance to do new operations
			// without deadlocking.
			if (lastRemove)
			{
				onZeroObservers();
			}
		}
		
		/// <summary>Tests if this object has changed.
		/// </summary>
		/// <returns>  true if and only if the <code>setChanged</code> 
		/// method has been called more recently than the 
		/// <code>clearChanged</code> method on this object; false otherwise.
		/// </returns>
		/// <seealso cref="ExtendedObservable.noteChanges()">
		/// </seealso>
		/// <seealso cref="ExtendedObservable.clearChanged()">
		/// </seealso>
		/// <seealso cref="ExtendedObservable.setChanged()">
		/// </seealso>
		public virtual bool hasChanged()
		{
			synchronizer.lockRead();
			try
			{
				return hasChanged_Renamed_Field;
			}
			finally
			{
				synchronizer.unlock();
			}
		}
		
		/// <summary>Sets the changed flag and notify all of the observers
		/// and then clears the changed flag.
		/// <p>
		/// Each observer has its <code>update</code> method called with the given argument.
		/// If its <code>wantUpdate</code> method returns false
		/// it does not get called.
		/// If one of the threaded extensions is defined, they will get called 
		/// from different threads managed through the ThreadPool. 
		/// <p>
		/// The notification process may not be complete until all observers have 
		/// returned from the <code>update</code> method nor any return order on the observers. 
		/// There is no guaranteed order, even in a single-threaded environment.
		/// </summary>
		/// <returns> true if at least one observer accepted the update
		/// </returns>
		/// <seealso cref="ExtendedObservable.hasChanged()">
		/// </seealso>
		/// <seealso cref="ExtendedObservable.clearChanged()">
		/// </seealso>
		public virtual bool noteChanges()
		{
			return noteChanges(null);
		}
		
		/// <summary>Sets the changed flag, notifies all of the observers
		/// and then clears the changed flag.
		/// </summary>
		/// <param name="argument">to be passed to <code>update</code> method.
		/// </param>
		/// <returns> true if at least one observer accepted the update
		/// </returns>
		/// <seealso cref="ExtendedObservable.hasChanged()">
		/// </seealso>
		/// <seealso cref="ExtendedObservable.clearChanged()">
		/// </seealso>
		public virtual bool noteChanges(System.Object argument)
		{
			setChanged();
			// Forced update: observers are told even if the changed flag was cleared by another
			// thread in between.
			return notifyObservers(argument, false, 0, null, true);
		}
		
		/// <summary>Same as noteChanges but with overriding extensions. 
		/// </summary>
		/// <param name="argument">an argument to be passed to <code>update</code> method.
		/// </param>
		/// <param name="overrideExtensions">to be use instead of the samee in the observable.
		/// </param>
		/// <returns> true if at least one observer accepted the update
		/// </returns>
		/// <seealso cref="ExtendedObservable.hasChanged()">
		/// </seealso>
		/// <seealso cref="ExtendedObservable.clearChanged()">
		/// </seealso>
		public virtual bool noteChanges(System.Object argument, int overrideExtensions)
		{
			setChanged();
			return notifyObservers(argument, true, overrideExtensions, null, true);
		}
		
		/// <summary>Same as noteChanges but with optional overriding extensions and a filter. 
		/// </summary>
		/// <param name="argument">an argument to be passed to <code>update</code> method.
		/// </param>
		/// <param name="overrideExtensions">to be use instead of the samee in the observable.
		/// </param>
		/// <returns> true if at least one observer accepted the update
		/// </returns>
		/// <seealso cref="ExtendedObservable.hasChanged()">
		/// </seealso>
		/// <seealso cref="ExtendedObservable.clearChanged()">
		/// </seealso>
		public virtual bool noteChanges(System.Object argument, bool useOverride, int overrideExtensions, BinaryPredicate where)
		{
			setChanged();
			// Not forced: if another thread has already cleared the changed flag, nothing is sent
			// and false is returned.
			return notifyObservers(argument, useOverride, overrideExtensions, where, false);
		}
		
		/// <summary>If this object has changed, notifies its observers
		/// and clears the changed state.
		/// </summary>
		/// <seealso cref="ExtendedObservable.setChanged()">
		/// </seealso>
		public virtual void notifyObservers()
		{
			notifyObservers(null);
		}
		
		/// <summary>If this object has changed, notifies all of its observers,
		/// and then clears the changed state.
		/// </summary>
		/// <param name="argument">to be passed to <code>update</code> method.
		/// </param>
		/// <returns> true if at least one observer accepted the update
		/// </returns>
		/// <seealso cref="ExtendedObservable.notifyObservers()">
		/// </seealso>
		/// <seealso cref="ExtendedObservable.setChanged()">
		/// </seealso>
		public virtual bool notifyObservers(System.Object argument)
		{
			return notifyObservers(argument, false, 0, null);
		}
		
		/// <summary>Same as notifyObservers but with overriding extensions. 
		/// </summary>
		/// <param name="argument">an argument to be passed to <code>update</code> method.
		/// </param>
		/// <param name="overrideExtensions">to be use instead of the samee in the observable.
		/// </param>
		/// <returns> true if at least one observer accepted the update
		/// </returns>
		/// <seealso cref="ExtendedObservable.hasChanged()">
		/// </seealso>
		/// <seealso cref="ExtendedObservable.clearChanged()">
		/// </seealso>
		public virtual bool notifyObservers(System.Object argument, int overrideExtensions)
		{
			return notifyObservers(argument, true, overrideExtensions, null);
		}
		
		/// <summary>Same as notifyObservers but with optional overriding extensions and a filter. 
		/// </summary>
		/// <param name="argument">an argument to be passed to <code>update</code> method.
		/// </param>
		/// <param name="overrideExtensions">to be use instead of the samee in the observable.
		/// </param>
		/// <returns> true if at least one observer accepted the update
		/// </returns>
		/// <seealso cref="ExtendedObservable.hasChanged()">
		/// </seealso>
		/// <seealso cref="ExtendedObservable.clearChanged()">
		/// </seealso>
		public virtual bool notifyObservers(System.Object argument, bool useOverride, int overrideExtensions, BinaryPredicate where)
		{
			return notifyObservers(argument, useOverride, overrideExtensions, where, false);
		}
		
		/// <summary>Clears the changed flag for this object.  If and only if 
		/// <code>hasChanged()</code> would return <code>true</code>, 
		/// returns <code>false</code> thereafter. </summary>
		public virtual void  clearChanged()
		{
			synchronizer.lockWrite();
			try
			{
				hasChanged_Renamed_Field = false;
			}
			finally
			{
				synchronizer.unlock();
			}
		}

		/// <summary>Will be invoked when the number of observers goes up from zero to one.  This method
		/// will be invoked outside of any observer notification, so changes made to other observables 
		/// won't lead to deadlocks. 
		/// 
		/// Clients are responsible for synchronizing access to the overriden method. 
		/// The default implementation does nothing. 
		/// </summary>
		protected internal virtual void  onOneObserver()
		{
		}
		
		/// <summary>Will be invoked after the number of observers drops to zero. 
		/// This method will be invoked outside of any observer
		/// notification, so changes made to other observables won't lead to deadlocks. 
		/// 
		/// Clients are responsible for synchronizing access to the overriden method. 
		/// The default implementation does nothing. 
		/// </summary>
		protected internal virtual void  onZeroObservers()
		{
		}
		
		/// <summary>Resumes a notifier that has been suspended </summary>
		protected internal virtual void  resumeObserver(IExtendedObserver observer)
		{
			UnaryPredicate notEmptyUnless = new RemoveObserverPredicate(observer, this);
			// The lock is taken only if lockRead with the predicate returns true. The predicate
			// returns true once the observer is no longer in the set, so it may end the wait for a
			// removed observer; when lockRead returns false no unlock is owed.
			if (synchronizer.lockRead(notEmptyUnless))
			{
				try
				{
					var o = observerList.get(new ObserverEntry(observer, null));
					if (o != null)
					{
						ObserverEntry e = (ObserverEntry) o;
						if (e.notifier != null)
						{
							e.notifier.enable(true);
						}
					}
				}
				finally
				{
					synchronizer.unlock();
				}
			}
		}
		
		public virtual void  setChanged()
		{
			synchronizer.lockWrite();
			try
			{
				hasChanged_Renamed_Field = true;
			}
			finally
			{
				synchronizer.unlock();
			}
		}
		
		/// <summary>Suspends a notifier until resume is called </summary>
		protected internal virtual void  suspendObserver(IExtendedObserver observer)
		{
			UnaryPredicate notEmptyUnless = new SuspendObserverPredicate(observer, this);
			// Same pattern as resumeObserver: the predicate watches for the observer leaving the
			// set, and unlock is called only when lockRead returned true.
			if (synchronizer.lockRead(notEmptyUnless))
			{
				try
				{
					var o = observerList.get(new ObserverEntry(observer, null));
					if (o != null)
					{
						ObserverEntry e = (ObserverEntry) o;
						if (e.notifier != null)
						{
							e.notifier.enable(false);
						}
					}
				}
				finally
				{
					synchronizer.unlock();
				}
			}
		}

		/// <summary>Hands the update to the notifier of each observer.
		/// If forceUpdate is true the observers are notified even when nothing changed.
		/// If where is non-null then updates are performed for those that return true. 
		/// </summary>
		private bool notifyObservers(System.Object argument, bool useOverride, int overrideExtensions, BinaryPredicate where, bool forceUpdate)
		{
			// An override replaces all extension bits for this call, including EX_UPDATE_ONE_ONLY.
			int extensions = useOverride? overrideExtensions: this.extensions;
			Notifier[] notifiers = null;
			bool someSent = false;
			synchronizer.lockRead();
			try
			{
				if (hasChanged_Renamed_Field || forceUpdate)
				{
					// only unchanging thread/readOnly data can be safely accessed outside of lock
					notifiers = new Notifier[observerList.size()];
					var enumerator = observerList.elements();
					for (int i = 0; enumerator.MoveNext();)
					{
						var observerPair = (ObserverEntry) enumerator.Current;
						notifiers[i++] = observerPair.notifier;
					}
				}
			}
			finally
			{
				// The changed flag is cleared whether or not anything was collected, so a call
				// made while nothing had changed and no force was asked for still leaves the flag
				// false.
				hasChanged_Renamed_Field = false;
				synchronizer.unlock();
			}
			
			// Note: outside of the lock to give callbacks a chance to do new operations
			// without deadlocking.
			if (notifiers != null)
			{
				// With EX_UPDATE_ONE_ONLY the loop stops at the first notifier that accepts. The
				// order comes from the hash set, so which observer that is depends on the set's
				// iteration order.
				for (int ordinal = 0; ordinal < notifiers.Length; ordinal++)
				{
					if (notifiers[ordinal].update(argument, extensions, where))
					{
						someSent = true;
						if ((extensions & EX_UPDATE_ONE_ONLY) == EX_UPDATE_ONE_ONLY)
						{
							break;
						}
					}
				}
			}
			return someSent;
		}
		
		/// <summary>Removes an observer and disables its notifier.
		/// 
		/// Clients are responsible for synchronizing access to fields. 
		/// </summary>
		/// <param name="observer">an observer to be removed.  This value must be non-null.
		/// </param>
		/// <returns> true if no observers are left after the removal, false otherwise.
		/// </returns>
		private bool removeObserver(IExtendedObserver observer)
		{
			bool lastRemove = false;
			weaklingList.remove(observer);
			
			var e = new ObserverEntry(observer, null);
			var o = observerList.get(e);
			ObserverEntry entry = null;
			if (o != null)
			{
				entry = (ObserverEntry) o;
				observerList.remove(e);
			}
			// Conditions are rechecked after the set shrinks, so a thread waiting in lockRead with
			// a RemoveObserverPredicate or SuspendObserverPredicate can see that its observer has
			// gone.
			synchronizer.checkConditions();
			
			if (entry != null)
			{
				// The notifier is disabled so any copy of it already taken by notifyObservers
				// refuses further updates.
				entry.notifier.enable(false);
				
				// limit the cost of weak assummptions when there are equal strong and weak observers or no strong observers
				if (!weaklingList.isEmpty() && (weaklingList.size() >= observerList.size()))
				{
					observerList.clear();
					weaklingList.clear();
				}
				// Only an actual removal can report an empty set; removing an absent observer
				// returns false.
				lastRemove = observerList.size() == 0;
			}
			return lastRemove;
		}
		
		/// <summary>RemoveObserverPredicate sees if observer is still within the observerList. </summary>
		private class RemoveObserverPredicate:UnaryPredicate
		{
			private IExtendedObserver observer;
			private ExtendedObservable enclosingInstance;

			public RemoveObserverPredicate(IExtendedObserver observer, ExtendedObservable enclosingInstance)
			{
				this.observer = observer;
				this.enclosingInstance = enclosingInstance;
			}

			public virtual bool execute(System.Object obj)
			{
				return Enclosing_Instance.observerList.get(new ObserverEntry(observer, null)) == null;
			}

			public ExtendedObservable Enclosing_Instance => enclosingInstance;
		}
		
		private class SuspendObserverPredicate:UnaryPredicate
		{
			private IExtendedObserver observer;
			private ExtendedObservable enclosingInstance;

			public SuspendObserverPredicate(IExtendedObserver observer, ExtendedObservable enclosingInstance)
			{
				this.observer = observer;
				this.enclosingInstance = enclosingInstance;
			}

			public virtual bool execute(System.Object obj)
			{
				return Enclosing_Instance.observerList.get(new ObserverEntry(observer, null)) == null;
			}

			public ExtendedObservable Enclosing_Instance => enclosingInstance;
		}

		/// <remarks> Tuple entry for the Set that contains an observer/Notifier pair</remarks>
		private class ObserverEntry
		{
			internal readonly IExtendedObserver observer;
			internal readonly Notifier notifier;
			
			internal ObserverEntry(IExtendedObserver observer, Notifier notifier)
			{
				this.observer = observer;
				this.notifier = notifier;
			}
			
			/// <summary>two entries are equal iff their observers are equal. 
			/// </summary>
			/// <param name="that">must be a ObserverEntry
			/// </param>
			/// <returns>  true if and only if the two objects refer to the
			/// same object; false otherwise
			/// 
			/// </returns>
			public override bool Equals(System.Object that)
			{
				// Equality and hash come only from the observer, so an entry built with a null
				// notifier works as a lookup key for the real entry.
				if (!(that is ObserverEntry))
					return false;
				return ((ObserverEntry)that).observer.Equals(observer);
			}
			
			/// <summary>Just the observers hash code. </summary>
			public override int GetHashCode()
			{
				return observer.GetHashCode();
			}
		}
			
		/// <summary>A notifer is paired with each observer for... </summary>
		internal class Notifier : IThreadRunnable
		{
			internal virtual IExtendedObserver Observer => observerReference is System.WeakReference wr
				? (IExtendedObserver) wr.Target
				: (IExtendedObserver) observerReference;

			private ExtendedObservable enclosingInstance;
			private readonly SList notificationQueue = new SList();
			private readonly ExtendedObservable observable;
			private readonly Object observerReference;
			private readonly IThreadBroker threadBroker;
			private readonly bool asyncUpdates;
			private volatile bool enabled = true;
			private volatile bool isAlive;
			
			public ExtendedObservable Enclosing_Instance => enclosingInstance;

			internal Notifier(ExtendedObservable enclosingInstance, ExtendedObservable observable, IExtendedObserver observer, IThreadBroker threadBroker, bool asyncUpdates)
			{
				this.enclosingInstance = enclosingInstance;
				this.observable = observable;
				// The choice between weak and strong reference is made from the observable's
				// extensions at construction, so changing the extensions later does not affect
				// existing notifiers. This is separate from the holdWeakly list.
				observerReference = (Enclosing_Instance.extensions & EX_WEAK_OBSERVERS) != 0 ? 
                    new System.WeakReference(observer) : (object) observer;
				this.threadBroker = threadBroker;
				this.asyncUpdates = asyncUpdates;
			}
			
			/// <summary>Satisfies IRunnable </summary>
			public virtual void  Run()
			{
				// A free-threaded run finds its argument in a thread property set by update; when
				// no property is present the run drains the serial queue instead.
				var threadFreeArgument = ThreadPool.removeThreadProperty(THREADED_FREE_ARGUMENT);
				if (threadFreeArgument != null)
				{
					// this is an inefficient call we have little choice
					// since the notifiers share the same thread across observables
					var argument = threadFreeArgument.Equals(NULL_ARGUMENT)? null: threadFreeArgument;
					updateObserver(argument);
				}
				else
				{
					while (true)
					{
						object argument;
						
						// Check for data in the queue.
						lock (notificationQueue) {
						    // isAlive is cleared under the same lock that update uses to push, so
						    // an argument pushed after this check starts a new thread rather than
						    // being left in the queue.
						    if (notificationQueue.isEmpty())
						    {
						        isAlive = false;
						        break;
						    }
						    argument = notificationQueue.popFront();
						}

						// Note: outside of the lock to give callbacks a chance to do new operations (such as add/remove)
						// without deadlocking.
						try
						{
							updateObserver(argument);
						}
						catch
						{
							lock (notificationQueue) {
								isAlive = false;
							}
							throw;
						}
					}
				}
			}
			
			/// <summary>Sets a flag to enable or disable notifications to observer
			/// </summary>
			internal virtual void  enable(bool enabled)
			{
				this.enabled = enabled;
			}
			
			/// <summary>Sets a value in the notifier so on a Run it can update the observer </summary>
			internal virtual bool update(System.Object argument, int extensions, BinaryPredicate @where)
			{
				IExtendedObserver obj = Observer;
				
				// enalbed prevents updates to removed observers
				// obj != null also causes when observers are allowed to be garbage collected allows
				// a thread to end prematurely but allows garbage collection to occur
				if (obj != null && enabled)
				{
					// The filter is tested before wantUpdate, so wantUpdate is never called for
					// observers the filter rejects.
					if ((where == null || where.execute(obj, argument)) && obj.wantUpdate(observable, argument))
					{
						// The thread name is the short class name, prefixed by the bridge name
						// when the observer is a bridge, so threads can be told apart.
						String name = "";
						object target = obj;
						if (target is IBridge bridge)
						{
							target = bridge.Target;
							name += bridge.Name + " - ";
						}
						name += target.GetType().FullName.Substring(target.GetType().FullName.LastIndexOf(".") + 1);
						// Only the threading bits choose the path; EX_UPDATE_ONE_ONLY and
						// EX_WEAK_OBSERVERS are ignored here. More than one threading bit set
						// falls into the default case and nothing is delivered, yet true is still
						// returned.
						int basicExt = extensions & EX_UPDATES_THREADED_MASK;
						switch (basicExt)
						{
							case 0: 
								
								// case 0 - no Threading Options, tell the observer inline
								updateObserver(argument);
								break;
							
							case EX_UPDATES_THREADED_SERIAL: 
								lock (notificationQueue) {
								    notificationQueue.pushBack(argument);
								    // If a thread is already draining this queue, the new argument
								    // is left for it and no second thread is started. This keeps
								    // serial updates to one observer in push order.
								    if (isAlive)
								    	return true;
								    // isAlive is set before the thread is assigned, outside the
								    // lock, so a concurrent update that sees it true will only
								    // enqueue.
								    isAlive = true;
								}
								Enclosing_Instance.threadPool.assignThreadTo(this, "Notifier (1) - " + name);
								break;
							
							case EX_UPDATES_THREADED_FREE: 
								// case 2: - Thread Collapse Suppressed, assume the cost of creating the thread don't 
								// make other observers which haven't updated wait for the thread
								Enclosing_Instance.threadPool.assignThreadTo(this, "Notifier (2) - " + name, 
								new ThreadPool.ThreadProperty[] {new ThreadPool.ThreadProperty(THREADED_FREE_ARGUMENT, argument == null?NULL_ARGUMENT:argument, false)});
								break;
							
							case EX_UPDATES_THREADED_AUX: 
								
								// case 4:- Use an auxiliary notifier, ie a peer UseThread to our internal UseThraed.
								if (!Enclosing_Instance.auxiliaryNotifier.notify(obj, observable, argument))
								{
									// if the auxiliary notifier doesn't want it use EX_UPDATES_THREADED_SERIAL
									lock (notificationQueue) {
										notificationQueue.pushBack(argument);
										if (isAlive) 
											return true;
										isAlive = true;
									}
									Enclosing_Instance.threadPool.assignThreadTo(this, "Notifier (3) - " + name);
								}
								break;
							
							default: 
								System.Console.WriteLine("ExtendedObservable.Notifier.run: invalid case");
								break;
						}
						return true;
					}
				}
				return false;
			}
			
			/// <summary>Handles an update when the Notifer manages a thread. </summary>
			private void  updateObserver(System.Object argument)
			{
				try
				{
					IExtendedObserver obj = Observer;
					if (obj != null)
					{
						if (threadBroker != null)
						{
							// With a thread broker, the update runs through it, either
							// asynchronously or blocking; without one the observer is called
							// directly on the current thread.
							if (asyncUpdates)
								threadBroker.executeAsync(obj, new UpdateAsynchBinaryFunction(obj, argument, this), null, null);
							else
								threadBroker.execute(obj, new UpdateBinaryFunction(obj, argument, this), null, null);
						}
						else
						{
							obj.update(observable, argument);
						}
					}
				}
				catch (ApplicationException e)
				{
					// ApplicationException is rethrown to the caller; NetException and all other
					// exceptions are only written to the console so one failing observer does not
					// stop the others.
					throw e;
				}
				catch (NetException e)
				{
					System.Console.WriteLine("ExtendedObservable.Notifier.update: " + e.Message);
				}
				catch (System.Exception e)
				{
					System.Console.WriteLine("ExtendedObservable.Notifier.update: " + e);
					SupportClass.WriteStackTrace(e, Console.Error);
				}
			}

			private class UpdateAsynchBinaryFunction : BinaryFunction
			{
				private readonly IExtendedObserver observer;
				private readonly object argument;
				private Notifier enclosingInstance;
				
				public UpdateAsynchBinaryFunction(IExtendedObserver observer, object argument, Notifier enclosingInstance)
				{
					this.observer = observer;
					this.argument = argument;
					this.enclosingInstance = enclosingInstance;
				}

				public virtual object execute(System.Object dummy1, System.Object dummy2)
				{
					try
					{
						observer.update(Enclosing_Instance.observable, argument);
					}
					catch (NetException e)
					{
						System.Console.WriteLine("ExtendedObservable.Notifier.update: " + e.Message);
					}
					catch (System.Exception e)
					{
						System.Console.WriteLine("ExtendedObservable.Notifier.update: " + e);
						SupportClass.WriteStackTrace(e, Console.Error);
					}
					return null;
				}

				public Notifier Enclosing_Instance => enclosingInstance;
			}
			
			private class UpdateBinaryFunction : BinaryFunction
			{
				private readonly IExtendedObserver observer;
				private readonly object argument;
				private Notifier enclosingInstance;
				
				public UpdateBinaryFunction(IExtendedObserver observer, object argument, Notifier enclosingInstance)
				{
					this.observer = observer;
					this.argument = argument;
					this.enclosingInstance = enclosingInstance;
				}

				public virtual object execute(System.Object dummy1, System.Object dummy2)
				{
					try
					{
						observer.update(Enclosing_Instance.observable, argument);
					}
					catch (NetException e)
					{
						System.Console.WriteLine("ExtendedObservable.Notifier.update: " + e.Message);
					}
					catch (System.Exception e)
					{
						System.Console.WriteLine("ExtendedObservable.Notifier.update: " + e);
						SupportClass.WriteStackTrace(e, Console.Error);
					}
					return null;
				}

				public Notifier Enclosing_Instance => enclosingInstance;
			}
		}

		/// <summary>A peer notifier that may take over threaded updates. </summary>
		public interface IAuxiliaryNotifier
		{
			bool notify(IExtendedObserver observer, ExtendedObservable observable, object argument);
		}
	}
}
