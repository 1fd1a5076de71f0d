using System;
using System.Threading;
using com.objectspace.jgl;
using com.renvonix.executive.locale;

namespace com.renvonix.utils
{
	/// <summary>
	/// Reentrant reader/writer lock keyed by thread. It allows many readers or one writer, and a
	/// thread that holds the lock can pass it to another thread through a handoff ID. All state is
	/// guarded by the monitor on this instance.
	/// </summary>
	public class Synchronizer
	{
		private readonly HashMap lockedThreads = new HashMap();
		private volatile int lockHandoffID;

		public class TimeoutRuntimeException : LRuntimeException
		{
			internal TimeoutRuntimeException() : base("Timeout occurred", false) {}
		}

		private class ThreadInfo
		{
			internal readonly bool isWriteLocking;
			/// <summary>
			/// A ThreadInfo is created by the first acquisition, so the count starts at 1.
			/// </summary>
			private int lockCount = 1;

			internal ThreadInfo(bool isWriteLocking)
			{
				this.isWriteLocking = isWriteLocking;
			}

			/// <summary>
			/// returns true if we reach zero
			/// </summary>
			internal virtual bool decrementLockCount()
			{
				return --lockCount == 0;
			}
			internal virtual void incrementLockCount()
			{
				lockCount++;
			}
		}

		/// <summary>
		/// True only when exactly one thread holds the lock and that thread holds it for write.
		/// </summary>
		private bool WriteLocked
		{
			get
			{
				if (lockedThreads.size() != 1)
					return false;
				return ((ThreadInfo)lockedThreads.begin().value()).isWriteLocking;
			}
		}

		/// <summary>
		/// Notifies other threads that a change in some condition has occurred.
		/// </summary>
		public virtual void checkConditions()
		{
			lock (this)
			{
				Monitor.PulseAll(this);
			}
		}

		#region lockRead
		/// <summary>
		/// Locks the synchronizer so that the current thread is the only reader.  Blocks until
		/// no writers.
		/// </summary>
		public virtual void lockRead()
		{
			lockRead(0, null, 0);
		}

		/// <summary>
		/// Locks the synchronizer so that the current thread is the only reader.  Blocks until
		/// no writers.
		/// </summary>
		public virtual void lockRead(long timeout)
		{
			lockRead(timeout, null, 0);
		}

		public virtual bool lockRead(UnaryPredicate cancelIf)
		{
			return lockRead(0, cancelIf, 0);
		}

		public virtual void lockReadAcceptHandoff(int handoffID)
		{
			lockRead(0, null, handoffID);
		}

		public virtual bool lockRead(long timeout, UnaryPredicate cancelIf, int handoffID)
		{
			lock (this)
			{
				try
				{
					Thread t = Thread.CurrentThread;
					// A thread that already holds the lock, for read or write, just bumps its
					// count. Reentry never blocks and never waits for the handoff.
					ThreadInfo ti = (ThreadInfo)lockedThreads.get(t);
					if (ti == null)
						ti = new ThreadInfo(false);
					else
					{
						ti.incrementLockCount();
						return true;
					}
					// Both values are milliseconds since 1970-01-01: 621355968000000000 ticks is
					// that epoch, and 10000 ticks make 1 ms. A timeout of 0 means wait
					// indefinitely.
					long intendedWaitTime = (DateTime.Now.Ticks - 621355968000000000L) / 10000L + timeout;
					// Readers wait while a writer holds the lock or while a handoff is pending
					// that does not carry this caller's ID. A handoffID of 0 proceeds only when no
					// handoff is pending.
					while (WriteLocked || (lockHandoffID != handoffID))
					{
						try
						{
							// The cancel predicate is checked only on entry and after each wakeup,
							// so the condition it watches needs a checkConditions call to be
							// noticed.
							if ((cancelIf != null) && cancelIf.execute(null))
								return false;

							if (timeout == 0)
								Monitor.Wait(this);
							else
							{
								// The remaining time is recomputed after each wakeup, so spurious
								// or unrelated pulses do not extend the total wait.
								long waitTime = intendedWaitTime - (DateTime.Now.Ticks - 621355968000000000L) / 10000L;
								if (waitTime <= 0)
									throw new TimeoutRuntimeException();

								Monitor.Wait(this, TimeSpan.FromMilliseconds(waitTime));
							}
						}
						catch (ThreadInterruptedException) {}
					}
					lockedThreads.put(t, ti);
					return true;
				}
				finally
				{
					// Runs on every exit, including a timeout or cancel. The pending handoff is
					// cleared only when this caller carried its ID, or when none was pending.
					if (lockHandoffID == handoffID)
						lockHandoffID = 0;
				}
			}
		}
		#endregion lockRead

		#region lockWrite
		/// <summary>
		/// Locks the synchronizer so that the current thread is the only *thing* accessing
		/// it.  Blocks until no *one* else will be able to read or write once the lock is
		/// established.
		/// </summary>
		public virtual void lockWrite()
		{
			lockWrite(0, null, 0);
		}

		/// <summary>
		/// Locks the synchronizer so that the current thread is the only *thing* accessing
		/// it.  Blocks until no *one* else will be able to read or write once the lock is
		/// established.
		/// </summary>
		public virtual void lockWrite(long timeout)
		{
			lockWrite(timeout, null, 0);
		}

		public virtual bool lockWrite(UnaryPredicate cancelIf)
		{
			return lockWrite(0, cancelIf, 0);
		}

		public virtual void lockWriteAcceptHandoff(int handoffID)
		{
			lockWrite(0, null, handoffID);
		}

		/// <summary>
		/// A thread that already holds a read lock cannot upgrade to write; the assert rejects that
		/// case.
		/// </summary>
		public virtual bool lockWrite(long timeout, UnaryPredicate cancelIf, int handoffID)
		{
			lock (this)
			{
				try
				{
					Thread t = Thread.CurrentThread;
					ThreadInfo ti = (ThreadInfo)lockedThreads.get(t);
					if (ti == null)
						ti = new ThreadInfo(true);
					else
					{
						ErrorHandling.assert(ti.isWriteLocking,
							                 "Synchronizer.lockWrite: Cannot lock for write when already locked for read");
						ti.incrementLockCount();
						return true;
					}
					long intendedWaitTime = (DateTime.Now.Ticks - 621355968000000000L) / 10000L + timeout;
					// Writers wait until no thread at all holds the lock. This includes the
					// handing-off thread, which must unlock before the receiver can take over.
					while ((lockedThreads.size() > 0) || (lockHandoffID != handoffID))
					{
						try
						{
							if ((cancelIf != null) && cancelIf.execute(null))
								return false;

							if (timeout == 0)
								Monitor.Wait(this);
							else
							{
								long waitTime = intendedWaitTime - (DateTime.Now.Ticks - 621355968000000000L) / 10000L;
								if (waitTime <= 0)
									throw new TimeoutRuntimeException();
								Monitor.Wait(this, TimeSpan.FromMilliseconds(waitTime));
							}
						}
						catch (ThreadInterruptedException) {}
					}
					lockedThreads.put(t, ti);
					return true;
				}
				finally
				{
					if (lockHandoffID == handoffID)
						lockHandoffID = 0;
				}
			}
		}
		#endregion lockWrite

		#region lockHandoff
		public virtual int setupHandoff()
		{
			lock (this)
			{
				Thread t = Thread.CurrentThread;
				ErrorHandling.assert(lockedThreads.get(t) != null,
					                 "Synchronizer.setupHandoff: Synchronizer is not locked");
				ErrorHandling.assert(lockHandoffID == 0,
					                 "Synchronizer.setupHandoff: Handoff already initiated");

				// guarantee that lockHandoffID is nonzero here
				return lockHandoffID = (int)((DateTime.Now.Ticks - 621355968000000000L) / 10000L) | 1;
			}
		}
		#endregion lockHandoff

		/// <summary>
		/// Unlocks the synchronizer and notifies all waiting threads to attempt to reaquire
		/// the lock.
		/// </summary>
		public virtual void unlock()
		{
			lock (this)
			{
				Thread t = Thread.CurrentThread;
				ThreadInfo ti = (ThreadInfo)lockedThreads.get(t);

				ErrorHandling.assert(ti != null,
					                 "Synchronizer.unlock: Synchronizer is not locked");

				// Waiters are woken only when the outermost unlock releases the thread's last
				// hold.
				if (ti != null && ti.decrementLockCount())
				{
					lockedThreads.remove(t);
					Monitor.PulseAll(this);
				}
			}
		}
	}

	/// <summary>
	/// Hands out one Synchronizer per key while that Synchronizer is still referenced anywhere. The
	/// map holds only weak references, so unused synchronizers can be collected.
	/// </summary>
	public sealed class SynchronizerFactory
	{
		private const int CLEANUP_AT = 50;
		private readonly HashMap synchronizerMap = new HashMap();

		public Synchronizer getSynchronizer(Object key)
		{
			lock (this)
			{
				System.WeakReference wr = (WeakReference)synchronizerMap.get(key);
				WeakSynchronizer result = (wr == null || !wr.IsAlive) ? null : (WeakSynchronizer)wr.Target;
				if (result == null)
				{
					result = new WeakSynchronizer(this);
					synchronizerMap.put(key, new System.WeakReference(result));
				}
				return result;
			}
		}

		internal void onSynchronizerFinalization()
		{
			lock (this)
			{
				com.objectspace.jgl.Array unreferencedItems = new com.objectspace.jgl.Array();
				// Sweeps out dead map entries once every 50 finalizations rather than on each one.
				// Keys are collected first because the map cannot be changed while it is being
				// iterated.
				if (++finalizedCount >= CLEANUP_AT)
				{
					ForwardIterator it = synchronizerMap.begin();
					while (!it.atEnd())
					{
						Pair utemp;
						utemp = (Pair)it.get();
						if (!((WeakReference)utemp.second).IsAlive)
							unreferencedItems.add(utemp.first);
						it.advance();
					}

					finalizedCount = 0;

					for (int i = 0; i < unreferencedItems.size(); i++)
						synchronizerMap.remove(unreferencedItems.at(i));
				}
			}
		}

		private class WeakSynchronizer : Synchronizer
		{
			private readonly SynchronizerFactory factory;
			internal WeakSynchronizer(SynchronizerFactory factory)
			{
				this.factory = factory;
			}

			/// <summary>
			/// Runs on the finalizer thread and takes the factory's lock.
			/// </summary>
			~WeakSynchronizer()
			{
				factory.onSynchronizerFinalization();
			}
		}
		private int finalizedCount;
	}
}
