/*
 * Lets threads wait until another thread signals, using a counter guarded by the instance's
 * monitor as an event marker. signalEvent bumps the counter and wakes all waiters, and
 * waitForEvent blocks until the counter differs from a given marker.
 */
using System;

namespace com.renvonix.utils
{
	public class EventNotifier
	{
		private readonly bool isInterruptable;
		virtual public int EventMarker
		{
			get
			{
				lock (this)
				{
					return counter;
				}
			}
			
		}
		
		private int counter;
		
		public EventNotifier(bool isInterruptable)
		{
			this.isInterruptable = isInterruptable;
		}
		
		public EventNotifier() : this(false)
		{
		}
		
		public virtual void  signalEvent()
		{
			lock (this)
			{
				// Wraps from Int32.MaxValue to 0, so the counter is never negative and -1 can mean
				// timeout or interruption.
				if (counter++ == System.Int32.MaxValue)
				{
					counter = 0;
				}
				System.Threading.Monitor.PulseAll(this);
			}
		}
		
		public virtual int waitForEvent()
		{
			lock (this)
			{
				return waitForEvent(counter);
			}
		}
		
		public virtual int waitForEvent(int marker)
		{
			lock (this)
			{
				while (counter == marker)
				{
					try
					{
						System.Threading.Monitor.Wait(this);
					}
					catch (System.Threading.ThreadInterruptedException)
					{
						if (isInterruptable)
						{
							return - 1;
						}
					}
					catch (System.Exception)
					{
					}
				}
				return counter;
			}
		}
		
		public virtual int waitForEvent(long timeout)
		{
			lock (this)
			{
				return waitForEvent(counter, timeout);
			}
		}
		
		public virtual int waitForEvent(int marker, long timeout)
		{
			lock (this)
			{
				while (counter == marker)
				{
					try
					{
						// Waits at most once, so the result is -1 if no signal changed the counter
						// within the timeout.
						System.Threading.Monitor.Wait(this, System.TimeSpan.FromMilliseconds(timeout));
						break;
					}
					catch (System.Threading.ThreadInterruptedException)
					{
						if (isInterruptable)
						{
							return - 1;
						}
					}
					catch (System.Exception)
					{
					}
				}
				return (counter == marker)? - 1:counter;
			}
		}
	}
}
