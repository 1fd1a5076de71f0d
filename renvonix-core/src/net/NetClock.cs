using System;

using com.renvonix.utils;
using com.objectspace.jgl;

namespace com.renvonix.net {
	/// <summary>
	/// A shrink-wrapped Clock object that Net and its services may quickly
	/// access to indicate that a particular amount of time has occurred.
	/// </summary>
	public sealed class NetClock:ExtendedObservable, IExtendedObserver {
		public class ClockEvent:NetEvent {
			/// <summary>
			/// Milliseconds since 1970-01-01, taken from local time. 621355968000000000 is the tick
			/// count at 1970-01-01, and there are 10000 ticks per millisecond. Example:
			/// 621355968000010000 ticks gives 1.
			/// </summary>
			public long eventTime = (System.DateTime.Now.Ticks - 621355968000000000) / 10000;
			
			/// <summary>
			/// This is the public toString() for this object; NetEvent.toString() is final, preventing subclasses from overriding it.
			/// </summary>
			public override string ToString() {
				// Retired: always throws.
				throw new ObsoleteException();
			}
		}
		
		/// <summary>
		/// The NetClock's ThreadPool Dispatcher
		/// </summary>
		private ThreadPool threadPool;
		
		/// <summary>
		/// Maps each observer to its per-interval wrapper, so deleteObserver can find the wrapper
		/// to remove.
		/// </summary>
		private HashMap observerToClockObserverMap = new HashMap();

		/// <summary>
		/// Passes 2 to ExtendedObservable, then always throws.
		/// </summary>
		public NetClock(ThreadPool threadPool):base(threadPool, 2) {
			throw new ObsoleteException();
		}

		public void update(ExtendedObservable observable, System.Object argument) {
			throw new ObsoleteException();
		}

		public bool wantUpdate(ExtendedObservable observable, System.Object argument) {
			throw new ObsoleteException();
		}

		/// <summary>
		/// interval sets how often this observer is notified. Retired: always throws.
		/// </summary>
		public void addObserver(IExtendedObserver observer, long interval) {
			throw new ObsoleteException();
		}

		public override void  deleteObserver(IExtendedObserver observer) {
			throw new ObsoleteException();
		}

		public void terminate() {
			throw new ObsoleteException();
		}
	}
}
