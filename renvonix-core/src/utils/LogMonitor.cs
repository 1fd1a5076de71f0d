/*
 * Keeps a bounded queue of log events, each stamped with the current sequence number, and hands
 * the events newer than a caller's sequence to a MonitorUpdate. initialize, update and query set
 * the sequence that addEvent stamps on new events, all under the queue's lock. query collects
 * every queued event whose sequence is above lastSequence and stores the list in the update under
 * IDENTIFIER.
 */
using System;

namespace com.renvonix.utils
{
	public sealed class LogMonitor : IMonitorable
	{
		public const string IDENTIFIER = "LogMonitor";

		private const int MIN_QUEUED_LOG_EVENTS = 100;
		private const int MAX_QUEUED_LOG_EVENTS = 1000;
		/// <summary>
		/// Compared against differences of DateTime.Now.Ticks in addEvent, so this age is in the
		/// same tick units.
		/// </summary>
		private const long MAX_LOG_EVENT_AGE = 30000;

		private readonly com.objectspace.jgl.Queue eventQueue = new com.objectspace.jgl.Queue();

		private long sequence;

		public string Identifier
		{
			get
			{
				return IDENTIFIER;
			}
		}

		public void initialize(long sequence)
		{
			lock (eventQueue)
			{
				this.sequence = sequence;
			}
		}

		public void query(MonitorUpdate update, long lastSequence, long newSequence, MonitorExtendedQueryInfo extended)
		{
			com.objectspace.jgl.Array events = new com.objectspace.jgl.Array();
			lock (eventQueue)
			{
				System.Collections.IEnumerator iterator = eventQueue.elements();
				while (iterator.MoveNext())
				{
					LogEvent logEvent = (LogEvent)iterator.Current;
					if (logEvent.sequence > lastSequence)
					{
						events.add(logEvent);
					}
				}
				// Events added after this query are stamped with newSequence.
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

		public void addEvent(int type, string message)
		{
			long now = System.DateTime.Now.Ticks;
			lock (eventQueue)
			{
				eventQueue.push(new LogEvent(sequence, type, message));
				// The hard cap is applied first: with 1000 events queued, pushing a 1001st drops
				// one event from the front.
				while (eventQueue.size() > MAX_QUEUED_LOG_EVENTS)
				{
					eventQueue.pop();
				}
				// Then events are dropped from the front while they are at least MAX_LOG_EVENT_AGE
				// old. The loop stops at the first younger event and never trims below
				// MIN_QUEUED_LOG_EVENTS.
				while (eventQueue.size() > MIN_QUEUED_LOG_EVENTS)
				{
					LogEvent le = (LogEvent)eventQueue.front();
					if (now - le.timestamp.Ticks < MAX_LOG_EVENT_AGE)
					{
						break;
					}
					eventQueue.pop();
				}
			}
		}
	}
}
