/*
 * Traces nested method calls per OS thread and turns them into a periodic text profile and an
 * optional serialized snapshot. Callers wrap a traced method with push, which puts a frame on the
 * current thread's stack and returns a context object, and pop, which must get that same object
 * back. Popping folds the frame's self time and total time into per-method totals. Nothing is
 * recorded until start subscribes the tracer to the application's Clock15, whose ticks drive
 * update: re-reading the trace level from the registry, appending a report to a daily log and
 * writing snapshots, as the level bits allow. push, pop, update and selfDestruct serialize on a
 * lock on typeof(Tracer), which guards the shared maps.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using com.renvonix.utils.windows;
using Microsoft.Win32;
using com.objectspace.jgl;
using com.objectspace.jgl.algorithms;

namespace com.renvonix.utils
{
	/// <summary>
	/// One instance exists at a time, created lazily by Singleton and dropped by selfDestruct; a
	/// later access builds a fresh, unstarted tracer.
	/// </summary>
	public sealed class Tracer : IAutoSingleton, IExtendedObserver
	{
		/// <summary>
		/// Bit flags OR-ed into the trace level, e.g. 3 enables both the file report and snapshots.
		/// push and pop ignore the level and record whenever the tracer is started.
		/// </summary>
		public const int TRACE_DISABLED    = 0;
		public const int TRACE_FILE        = 1;
		public const int TRACE_SNAPSHOT    = 2;
		public const int TRACE_THREAD_NAME = 4;

		const  string VALUE_TRACE_LEVEL  = "TracerLevel";

		/// <summary>
		/// Intervals are in milliseconds except the minutes value, which both spaces periodic
		/// reports and sets the width of every numeric report column.
		/// </summary>
		const int UPDATE_TRACE_LEVEL_INTERVAL         = 120*1000;   // 2 minutes
		const int PERIODIC_STATUS_INTERVAL_MINUTES    =  10;        // 10 minutes
		const int CONSIDER_THREAD_OLD                 = 60*1000;    // 1 minute

		const string LOG_FILE_PREFIX    = "RenvonixTrace";
		const string LOG_FILE_EXTENSION = ".log";

		/// <summary>
		/// Subtracting this from DateTime.Now.Ticks and dividing by TimeSpan.TicksPerMillisecond
		/// gives the millisecond clock used by every timestamp here; it follows local time because
		/// DateTime.Now does.
		/// </summary>
		const long EPOCH_TICKS = 621355968000000000L;

        private static Tracer singleton;

		private long nextTraceContextID = 0;
		/// <summary>
		/// Maps an OS thread id to the ThreadInfo holding that thread's open frames. An entry is
		/// removed once its stack empties, so only threads inside at least one traced call are
		/// listed.
		/// </summary>
		private Map threadMap           = new HashMap();
		/// <summary>
		/// Cumulative per-method statistics keyed by "TypeName.method", kept for the life of this
		/// instance.
		/// </summary>
		private Map methodMap           = new HashMap();
		/// <summary>
		/// Per-method call counts since the last report; report clears it after writing.
		/// </summary>
		private Map incrementalMap      = new HashMap();
		/// <summary>
		/// Starting at 0 makes the first tick read the registry at once.
		/// </summary>
		private long lastTraceLevelUpdateAt;
		private bool isStarted;
		private int traceLevel;
		/// <summary>
		/// -1 never matches a real minute, so the first qualifying minute always reports.
		/// </summary>
		private int lastPeriodicStatusAtMinutes = -1;

		private Tracer()
		{
            ApplicationContext.Singleton.registerAutoSingleton(this);
		}

		/// <summary>
		/// traceContext must be the very object push returned, because popWorker compares it by
		/// reference, not by value.
		/// </summary>
		public static void pop ( 
			object traceContext 
			)
		{
			lock ( typeof(Tracer) )
			{
				Singleton.popWorker ( traceContext );
			}
		}

		/// <summary>
		/// Returns null if start has not run. caller may be null for static methods; parameters
		/// must be non-null (empty is fine) because reports and snapshots read its Length.
		/// </summary>
		public static object push(
			object caller, 
			string method, 
			object[] parameters
			)
		{
			lock ( typeof(Tracer) )
			{
				return Singleton.pushWorker ( caller, method, parameters );
			}
		}

		/// <summary>
		/// Passing the value setThreadExtra returned cuts the name back to what it was before the
		/// suffix. It does nothing unless TRACE_THREAD_NAME is set, and unlike push and pop it
		/// takes no lock.
		/// </summary>
		public static void removeThreadExtra (
			int baseValue
			)
		{
			Singleton.removeThreadExtraWorker ( baseValue );
		}

		/// <summary>
		/// A base of 0 keeps none of the existing name: "Worker" becomes "/job" and 0 is returned.
		/// </summary>
		public static int setThreadExtra ( 
			String extra 
			)
		{
			return Singleton.setThreadExtraWorker ( 0, extra );
		}

		/// <summary>
		/// E.g. "Worker/old" with baseValue 6 becomes "Worker/job1" and 6 is returned. A name
		/// shorter than baseValue is kept whole, and its length is returned.
		/// </summary>
		public static int setThreadExtra ( 
			int baseValue,
			String extra 
			)
		{
			return Singleton.setThreadExtraWorker ( baseValue, extra );
		}

		/// <summary>
		/// Until this runs, push returns null and pop does nothing.
		/// </summary>
		public static void start()
		{
			Singleton.startWorker();
		}

		/// <summary>
		/// A level set here lasts only until a registry read finds a different integer TracerLevel
		/// value, at most two minutes later.
		/// </summary>
		public static int TraceLevel
		{
			set
			{
				Singleton.TraceLevelWorker = value;
			}
		}

		private static Tracer Singleton 
		{
			get 
			{
				if ( singleton == null )
					singleton = new Tracer();
				return singleton;
			}
		}

		/// <summary>
		/// Groups digits with '.' and, above three digits, adds a unit suffix. It drops the last
		/// three digits for M and the last six for G but keeps all digits for K. For 1234567, count
		/// 7 drops to 4 and groupStart is 1, giving "1.234 M"; 12345 gives "12.345 K". A minus sign
		/// counts as a digit when grouping.
		/// </summary>
		private static string formatNumber( long number )
		{
			string digits = Convert.ToString(number);
			StringBuilder sb = new StringBuilder();
			int count = digits.Length;
			int groupStart = digits.Length % 3;
			string suffix = "";
			if ( count > 9 )
			{
				suffix = " G";
				count -= 6;
			}
			else if ( count > 6 )
			{
				suffix = " M";
				count -= 3;
			}
			else if ( count > 3 )
			{
				suffix = " K";
			}
			char separator = '.';
			for ( int i=0; i<count; i++ )
			{
				if ( i % 3 == groupStart  &&  i != 0)
					sb.Append ( separator );
				sb.Append ( digits[i] );
			}
			sb.Append(suffix);
			return sb.ToString();
		}

		/// <summary>
		/// Left-aligns str in a field of size characters, padding with trailing spaces and cutting
		/// longer strings down to size.
		/// </summary>
		private static string padLeft( string str, int size )
		{
			int length = str.Length;
			if ( length > size )
				return str.Substring( 0, size );
			StringBuilder sb = new StringBuilder(str);
			for ( int i=length; i<size; i++ )
				sb.Append(' ');
			return sb.ToString();
		}

		/// <summary>
		/// Right-aligns str with leading spaces; it never truncates, so a value wider than size
		/// pushes later columns right.
		/// </summary>
		private static string padRight( string str, int size )
		{
			int length = str.Length;
			StringBuilder sb = new StringBuilder();
			for ( int i=length; i<size; i++ )
				sb.Append(' ');
			sb.Append(str);
			return sb.ToString();
		}

		/// <summary>
		/// The next Singleton access builds a new tracer that records nothing until start runs
		/// again.
		/// </summary>
		public void selfDestruct()
		{
			lock (typeof(Tracer))
			{
				ApplicationContext.Singleton.Clock15.deleteObserver ( this );
				singleton = null;
			}
		}

		/// <summary>
		/// Runs on each Clock15 notification, holding the class lock so the maps cannot change
		/// while they are reported or snapshotted.
		/// </summary>
		public void update ( 
			ExtendedObservable observable, 
			object argument
			)
		{
			lock ( typeof(Tracer) )
			{
				DateTime now     = DateTime.Now;
				long currentTime = ( now.Ticks - EPOCH_TICKS ) / TimeSpan.TicksPerMillisecond;

				// The level read here applies to the rest of this same tick.
				if ( currentTime - lastTraceLevelUpdateAt > UPDATE_TRACE_LEVEL_INTERVAL )
				{
					updateTraceLevel();
					lastTraceLevelUpdateAt = currentTime;
				}
				
				if ( (traceLevel & TRACE_FILE) != 0 )
				{
					DateTime d = DateTime.Now;
					int minute = d.Minute;
					// A periodic report is due in minutes divisible by 10, once per such minute
					// even if several ticks land in it. The first tick at 14:20 reports and
					// records 20, later 14:20 ticks skip, and 14:30 reports again.
					bool isPeriodicUpdateDue = 
						minute % PERIODIC_STATUS_INTERVAL_MINUTES == 0 &&
						minute != lastPeriodicStatusAtMinutes;

					// A ThreadInfo is created at its thread's first open frame, so an aged thread
					// has stayed inside traced calls for over a minute. Such a thread produces a
					// warning report on every tick while it lasts.
					bool hasThreadAged = false;
					IEnumerator e = threadMap.elements();
					while ( e.MoveNext() )
					{
						ThreadInfo threadInfo = (ThreadInfo) e.Current;
						if ( currentTime - threadInfo.createdAt > CONSIDER_THREAD_OLD )
						{
							hasThreadAged = true;
							break;
						}
					}

					if ( isPeriodicUpdateDue || hasThreadAged )
					{
						report ( hasThreadAged );
						// When both are due, one report with the warning header serves for both
						// and still counts as this minute's periodic report.
						if ( isPeriodicUpdateDue )
							lastPeriodicStatusAtMinutes = minute;
					}
				}

				// A snapshot is written on every tick while this bit is set.
				if ( (traceLevel & TRACE_SNAPSHOT) != 0 )
				{
					snapshot();
				}
			}
		}

		/// <summary>
		/// Accepts every notification, leaving update to decide per tick what to do.
		/// </summary>
		public bool wantUpdate( ExtendedObservable observable, object argument )
		{
			return true;
		}

		/// <summary>
		/// Returns the counter after incrementing it, so the first context is 1; after
		/// Int64.MaxValue has been returned, the next call returns 0. Each result is a freshly
		/// boxed object, which is what pop matches on.
		/// </summary>
		private object newTraceContext()
		{
			long current = nextTraceContextID++;
			if ( current == Int64.MaxValue )
				nextTraceContextID = 0;
			return nextTraceContextID;
		}

		private void popWorker(
			object traceContext 
			)
		{
			// Ignored before start, matching the null context push returns then.
			if ( !isStarted )
				return;

			int threadID = (int) Kernel32.GetCurrentThreadId();
			ThreadInfo threadInfo = (ThreadInfo) threadMap.get(threadID);
			// No record means no open push on this thread, or the record was dropped after a
			// mismatch; the call is noted on the console and ignored.
			if ( threadInfo == null )
			{
				Console.WriteLine ( "Tracer.popWorker: trace integrity error (1)" );
				return;
			}
			// The frame is popped and its timings logged before the context is checked, so a
			// mismatched pop still counts as a completed call.
			FrameInfo frameInfo = threadInfo.popFrame();
			// Any other object, even one holding the same number, is a mismatch. The whole thread
			// record is then dropped, and later pops on this thread print error (1) until a push
			// recreates it.
			if ( traceContext != frameInfo.traceContext )
			{
				Console.WriteLine ( "Tracer.popWorker: trace integrity error (2)" );
				threadMap.remove(threadID);
				return;
			}
			// Removing emptied records keeps threadMap limited to threads with open frames and
			// restarts the age clock at the next push.
			if ( threadInfo.Empty )
				threadMap.remove(threadID);
		}

		private object pushWorker(
			object caller, 
			string method, 
			object[] parameters 
			)
		{
			if ( !isStarted )
				return null;

			uint tid = Kernel32.GetCurrentThreadId();
			int threadID = (int) tid;
			ThreadInfo threadInfo = (ThreadInfo) threadMap.get(threadID);
			// The first push on a thread creates its record; its createdAt is what update uses to
			// judge the thread's age.
			if ( threadInfo == null )
			{
				threadInfo = new ThreadInfo(threadID);
				threadMap.put(threadID,threadInfo);
			}
			FrameInfo frameInfo = new FrameInfo ( 
				this,
				newTraceContext(), 
				caller,
				method, 
				parameters
				);
			threadInfo.pushFrame(frameInfo);
			return frameInfo.traceContext;
		}

		private void removeThreadExtraWorker (
			int baseValue
			)
		{
			// Thread renaming happens only when TRACE_THREAD_NAME is in the level.
			if ( ( traceLevel & TRACE_THREAD_NAME ) == 0 )
				return;

			try
			{
                global::SupportClass.ThreadClass thread = global::SupportClass.ThreadClass.Current();
				string name = thread.Name;
				// Names already at or under baseValue characters are left as they are; any
				// exception is swallowed.
				if ( name.Length > baseValue )
				{
					name = name.Substring(0,baseValue);
  					thread.Name = name;
				}
			}
			catch ( Exception )
			{
			}
		}
		
		/// <summary>
		/// Appends one report to today's log: a header and the time, each open thread with its
		/// frames, the cumulative method profile sorted by name, then process counters and
		/// per-method call counts since the last report.
		/// </summary>
		private void report( bool isWarning )
		{
			StreamWriter printWriter = null;
			try
			{
				DateTime d = DateTime.Now;
				StringBuilder sb = new StringBuilder();
				sb.Append(ApplicationContext.HomeDirectoryPath);
				sb.Append(Path.DirectorySeparatorChar.ToString());
				sb.Append(LOG_FILE_PREFIX);
				sb.Append(d.ToString("yyyyMMdd"));
				sb.Append(LOG_FILE_EXTENSION);
				// Appends to one file per local calendar day under the home directory, e.g.
				// RenvonixTrace20240101.log style names from the yyyyMMdd format.
				printWriter = new StreamWriter(sb.ToString(),true,Encoding.Default);

				// isWarning selects only the header; the body is the same for both kinds.
				if ( isWarning )
					printWriter.WriteLine("***** Warning ********************************************************************");
				else
					printWriter.WriteLine("***** Periodic Update ************************************************************");
				printWriter.WriteLine(d);
				printWriter.WriteLine();

				printWriter.WriteLine("***** Current Threads *****");
				IEnumerator e = threadMap.elements();
				while (e.MoveNext())
				{
					ThreadInfo info = (ThreadInfo) e.Current;
					info.report(printWriter);
					printWriter.WriteLine();
				}
				printWriter.WriteLine();

				printWriter.WriteLine("***** Method Profile *****");
				MethodInfo.reportHeader(printWriter);
				// Values are copied into an array so they can be sorted by ordinal name.
				com.objectspace.jgl.Array v = new com.objectspace.jgl.Array();
				IEnumerator e2 = methodMap.elements();
				while (e2.MoveNext())
				{
					v.add(e2.Current);
				}
				Sorting.sort(v,new MethodInfoSortPredicate());
				for ( int j=0; j<v.size(); j++)
				{
					MethodInfo info = (MethodInfo) v.at(j);
					info.report(printWriter);
				}
				printWriter.WriteLine();

				printWriter.WriteLine("***** Incremental Profile *****");
				// Counter changes since the previous report come before the per-method counts.
				IncrementalInfo.reportData(printWriter);
				printWriter.WriteLine();
				IncrementalInfo.reportHeader(printWriter);
				com.objectspace.jgl.Array v2 = new com.objectspace.jgl.Array();
				IEnumerator e3 = incrementalMap.elements();
				while (e3.MoveNext())
				{
					v2.add(e3.Current);
				}
				Sorting.sort(v2,new IncrementalInfoSortPredicate());
				for ( int j=0; j<v2.size(); j++)
				{
					IncrementalInfo info = (IncrementalInfo) v2.at(j);
					info.report(printWriter);
				}
				// Clearing here makes each report's incremental counts cover only calls finished
				// since the previous report, whether that one was periodic or a warning.
				incrementalMap.clear();
				printWriter.WriteLine();
			}
			catch ( Exception thrown )
			{
				// Any failure goes to ApplicationContext.report, and the finally block still
				// closes the stream.
				ApplicationContext.report( thrown, false, false );
			}
			finally
			{
				FileHelper.closeStream(printWriter);
			}
		}

		/// <summary>
		/// Returns the length of the name kept before the '/', for the caller to pass to
		/// removeThreadExtra later. When the bit is clear, baseValue comes back unchanged;
		/// exceptions are swallowed.
		/// </summary>
		int setThreadExtraWorker ( 
			int baseValue,
			String extra 
			)
		{
			if ( ( traceLevel & TRACE_THREAD_NAME ) == 0 )
				return baseValue;

			try 
			{
                global::SupportClass.ThreadClass thread = global::SupportClass.ThreadClass.Current();
                string name = thread.Name;
				// Cutting to baseValue first drops any earlier suffix, so a new suffix replaces an
				// old one instead of piling up.
				if ( name.Length > baseValue )
					name = name.Substring(0,baseValue);
				baseValue = name.Length;
				name = name + "/" + extra;
                thread.Name = name;
			}
			catch (Exception)
			{
			}
			return baseValue;
		}
		
		/// <summary>
		/// Gathers pooled thread info, a copy of every method's statistics and every open thread's
		/// frames into one serializable Snapshot and writes it to a fixed file path.
		/// </summary>
		private void snapshot()
		{
			try
			{
				ThreadPool.PooledThreadInfo[] pti = ThreadPool.ActiveThreadInfo;

				IEnumerator e = methodMap.elements();
				// Arrays are sized from the map counts and filled by stepping the enumerator,
				// which relies on the maps not changing meanwhile; update's lock provides that.
				SnapshotMethodInfo[] smi = new SnapshotMethodInfo[methodMap.size()];
				for ( int i=0; i<smi.Length; i++ )
				{
					e.MoveNext();
					MethodInfo methodInfo = (MethodInfo) e.Current;
					smi[i] = methodInfo.Snapshot;
				}

				SnapshotThreadInfo[] sti = new SnapshotThreadInfo[threadMap.size()];
				e = threadMap.elements();
				for ( int i=0; i<sti.Length; i++ )
				{
					e.MoveNext();
					ThreadInfo t = (ThreadInfo) e.Current;
					sti[i] = t.Snapshot;
				}

				Snapshot ss = new Snapshot ( pti, smi, sti );
				FileHelper.writeObjectToFile(ss,"c:\\RenvonixDesignServer.snapshot");
			}
			catch ( Exception e )
			{
				// Errors are reported without stopping the tracer or the rest of the tick.
				ApplicationContext.report ( e, false, false );
			}
		}
		
		private void startWorker()
		{
			// Locks this instance rather than the type, so it does not wait on push, pop or
			// update; the flag makes repeated starts subscribe only once.
			lock(this)
			{
				if (!isStarted)
				{
					ApplicationContext.Singleton.Clock15.addObserver(this);
					isStarted = true;
				}
			}
		}

		/// <summary>
		/// Only an integer value (a registry DWORD) is applied, and a change is announced through
		/// ApplicationContext.advise. Any failure leaves the current level in place.
		/// </summary>
		private void updateTraceLevel()
		{
			try
			{
				ApplicationContext appContext = ApplicationContext.Singleton;
				RegistryKey key = ApplicationContext.getRenvonixRegistryKeyFromLocalMachine(true);
				object value = key.GetValue ( VALUE_TRACE_LEVEL );
				if ( value is int )
				{
					int newTraceLevel = (int) value;
					if ( newTraceLevel != traceLevel )
					{
						traceLevel = newTraceLevel;
						ApplicationContext.advise("Tracer trace level changed to " + traceLevel);
					}
				}
				key.Close();
			}
			catch ( Exception )
			{
			}
		}

		private int TraceLevelWorker
		{
			set
			{
				traceLevel = value;
			}
		}

		/// <summary>
		/// currentTime is taken when the object is built, on the same millisecond clock as the
		/// other timestamps.
		/// </summary>
		[Serializable]
		public class Snapshot
		{
			public readonly long currentTime = ( DateTime.Now.Ticks - EPOCH_TICKS ) / TimeSpan.TicksPerMillisecond;
			public readonly ThreadPool.PooledThreadInfo[] pooledThreads;
			public readonly SnapshotMethodInfo[] methods;
			public readonly SnapshotThreadInfo[] threads;

			public Snapshot ( ThreadPool.PooledThreadInfo[] pooledThreads, SnapshotMethodInfo[] methods, SnapshotThreadInfo[] threads )
			{
				this.pooledThreads = pooledThreads;
				this.methods       = methods;
				this.threads       = threads;
			}
		}

		/// <summary>
		/// Copy of one MethodInfo's counters; all values except callCount are milliseconds.
		/// </summary>
		[Serializable]
		public class SnapshotMethodInfo
		{
			public readonly string name;
			public readonly long callCount;
			public readonly long minMethodTime;
			public readonly long maxMethodTime;
			public readonly long totalMethodTime;
			public readonly long totalMethodPlusDescendantTime;
			public readonly long minMethodPlusDescendantTime;
			public readonly long maxMethodPlusDescendantTime;

			public SnapshotMethodInfo (
				string name,
				long callCount,
				long minMethodTime,
				long maxMethodTime,
				long totalMethodTime,
				long totalMethodPlusDescendantTime,
				long minMethodPlusDescendantTime,
				long maxMethodPlusDescendantTime
				)
			{
				this.name                          = name;
				this.callCount                     = callCount;
				this.minMethodTime                 = minMethodTime;
				this.maxMethodTime                 = maxMethodTime;
				this.totalMethodTime               = totalMethodTime;
				this.totalMethodPlusDescendantTime = totalMethodPlusDescendantTime;
				this.minMethodPlusDescendantTime   = minMethodPlusDescendantTime;
				this.maxMethodPlusDescendantTime   = maxMethodPlusDescendantTime;
			}
		}

		/// <summary>
		/// Copy of one open thread's record, with its frames in the stack's enumeration order.
		/// </summary>
		[Serializable]
		public class SnapshotThreadInfo 
		{
			public readonly long createdAt;
			public readonly int  threadID;
			public readonly SnapshotFrameInfo[] frame;

			public SnapshotThreadInfo ( long createdAt, int threadID, SnapshotFrameInfo[] frame )
			{
				this.createdAt = createdAt;
				this.threadID  = threadID;
				this.frame     = frame;
			}
		}

		/// <summary>
		/// Caller and parameters are already turned into strings, so the snapshot holds no
		/// references to the traced objects.
		/// </summary>
		[Serializable]
		public class SnapshotFrameInfo 
		{
			public readonly long createdAt;
			public readonly string caller;
			public readonly string method;
			public readonly string[] parameters;

			public SnapshotFrameInfo ( long createdAt, String caller, String method, String[] parameters )
			{
				this.createdAt  = createdAt;
				this.caller     = caller;
				this.method     = method;
				this.parameters = parameters;
			}
		}

		/// <summary>
		/// Call stack of one OS thread. createdAt marks the first open frame since the record was
		/// last created.
		/// </summary>
		private class ThreadInfo
		{
			internal readonly long createdAt = 
				( DateTime.Now.Ticks -
				  EPOCH_TICKS ) /
				TimeSpan.TicksPerMillisecond;
			private readonly int threadID;
			private com.objectspace.jgl.Stack stackFrame = new com.objectspace.jgl.Stack();

			internal ThreadInfo( int threadID )
			{
				this.threadID = threadID;
			}

			internal SnapshotThreadInfo Snapshot 
			{
				get
				{
					SnapshotFrameInfo[] sfi = new SnapshotFrameInfo[stackFrame.size()];
					IEnumerator e = stackFrame.elements();
					for ( int i=0; i<sfi.Length; i++ )
					{
						e.MoveNext();
						FrameInfo fi = (FrameInfo) e.Current;
						sfi[i] = fi.Snapshot;
					}
					return new SnapshotThreadInfo(createdAt,threadID,sfi);
				}
			}

			internal bool Empty 
			{
				get
				{
					return stackFrame.isEmpty();
				}
			}

			/// <summary>
			/// Logs the finished frame's timings, then restarts the self-time clock of the frame
			/// now on top. popWorker reaches it only for records in threadMap, which are never
			/// empty.
			/// </summary>
			internal FrameInfo popFrame()
			{
				FrameInfo frameInfo = (FrameInfo) stackFrame.pop();
				frameInfo.onDestruct();
				if (!stackFrame.isEmpty())
					((FrameInfo)stackFrame.top()).onPopDescendant();
				return frameInfo;
			}

			/// <summary>
			/// Charges the current top frame its self time up to now before the new frame is
			/// stacked; e.g. A pushed at 0 and B at 30 gives A 30 ms so far.
			/// </summary>
			internal void pushFrame(FrameInfo frameInfo)
			{
				if (!stackFrame.isEmpty())
					((FrameInfo)stackFrame.top()).onPushDescendant();
				stackFrame.push(frameInfo);
			}

			/// <summary>
			/// Prints the thread id and how many milliseconds ago its record was created, then one
			/// line per frame.
			/// </summary>
			internal void report( StreamWriter printWriter )
			{
				long age = ( DateTime.Now.Ticks - EPOCH_TICKS ) / TimeSpan.TicksPerMillisecond - createdAt;
				printWriter.WriteLine("Thread ID = " + threadID + ", age = " + age );
				IEnumerator e = stackFrame.elements();
				while (e.MoveNext())
				{
					FrameInfo frameInfo = (FrameInfo) e.Current;
					frameInfo.report(printWriter);
				}
			}
		}

		/// <summary>
		/// One traced call. Self time accrues only while it is the top frame; total time runs from
		/// creation to onDestruct. If A opens at 0, B at 30, B closes at 80 and A at 100, B gets 50
		/// self and 50 total, and A gets 30+20=50 self and 100 total.
		/// </summary>
		internal class FrameInfo
		{
			internal readonly object traceContext;
			internal readonly object caller;
			internal readonly string method;
			internal readonly object[] parameters;
			private readonly long createdAt = 
				( DateTime.Now.Ticks - 
				  EPOCH_TICKS ) /
				TimeSpan.TicksPerMillisecond;
			/// <summary>
			/// Start of the current stretch in which this frame is on top.
			/// </summary>
			private long lastActivatedAt;
			private long totalMethodTime;
			/// <summary>
			/// Back reference to the Tracer whose maps onDestruct updates.
			/// </summary>
			private Tracer enclosingInstance;

			internal SnapshotFrameInfo Snapshot
			{
				get
				{
					// Caller becomes the text after the last '.' of its type name, or "<static>"
					// when null.
					String sCaller = null;
					if ( caller == null )
						sCaller = "<static>";
					else
						sCaller = caller.GetType().FullName.Substring(caller.GetType().FullName.LastIndexOf(".")+1);

					// Array arguments are shown by type name rather than contents.
					String[] p = new String[parameters.Length];
					for ( int i=0; i<parameters.Length; i++ )
					{
						if ( parameters[i] == null )
							p[i] = "null";
						else 
						{
							System.Type classObject = parameters[i].GetType();
							p[i] = classObject.IsArray ? classObject.FullName: parameters[i].ToString();
						}
					}
					return new SnapshotFrameInfo ( createdAt, sCaller, method, p );
				}
			}

			public Tracer Enclosing_Instance 
			{
				get
				{
					return enclosingInstance;
				}
			}

			internal FrameInfo(
				Tracer enclosingInstance,
				object traceContext,
				object caller,
				string method,
				object[] parameters
				)
			{
				this.lastActivatedAt = createdAt;
				this.enclosingInstance = enclosingInstance;
				this.traceContext = traceContext;
				this.caller = caller;
				this.method = method;
				this.parameters = parameters;
			}

			/// <summary>
			/// Adds the final self-time stretch, then merges the call into the cumulative totals
			/// and this interval's counts under the key "TypeName.method".
			/// </summary>
			internal void onDestruct()
			{
				long destructAt = 
					( DateTime.Now.Ticks - 
					  EPOCH_TICKS ) /
					TimeSpan.TicksPerMillisecond;

				this.totalMethodTime += destructAt - lastActivatedAt;
				long methodPlusDescendantTime = destructAt - createdAt;
				StringBuilder sb = new StringBuilder();
				// Only the text after the last '.' is kept, so same-named types in different
				// namespaces share one entry.
				if ( caller == null )
					sb.Append("<static>");
				else
					sb.Append(caller.GetType().FullName.Substring(caller.GetType().FullName.LastIndexOf(".")+1));
				sb.Append('.');
				sb.Append(method);
				String methodName = sb.ToString();
				MethodInfo methodInfo = (MethodInfo) Enclosing_Instance.methodMap.get(methodName);
				if ( methodInfo == null )
				{
					methodInfo = new MethodInfo(methodName);
					Enclosing_Instance.methodMap.put(methodName,methodInfo);
				}

				methodInfo.logCall ( totalMethodTime, methodPlusDescendantTime );

				IncrementalInfo incrementalInfo = (IncrementalInfo) Enclosing_Instance.incrementalMap.get(methodName);
				if ( incrementalInfo == null )
				{
					incrementalInfo = new IncrementalInfo(methodName);
					Enclosing_Instance.incrementalMap.put(methodName,incrementalInfo);
				}
				incrementalInfo.incrementCount();
			}

			/// <summary>
			/// Restarts the self-time clock when the child above finishes.
			/// </summary>
			internal void onPopDescendant()
			{
				lastActivatedAt = 
					( DateTime.Now.Ticks - 
					  EPOCH_TICKS ) /
					TimeSpan.TicksPerMillisecond;
			}

			/// <summary>
			/// lastActivatedAt is not reset here; onPopDescendant sets it when the child returns.
			/// </summary>
			internal void onPushDescendant()
			{
				totalMethodTime +=
					( DateTime.Now.Ticks - EPOCH_TICKS ) /
					TimeSpan.TicksPerMillisecond -
				  lastActivatedAt;
			}

			/// <summary>
			/// Writes "TypeName.method (arg, arg)", with null and array arguments rendered as in
			/// Snapshot.
			/// </summary>
			internal void report( StreamWriter printWriter )
			{
				StringBuilder sb = new StringBuilder();
				if ( caller == null )
					sb.Append("<static>");
				else
					sb.Append(caller.GetType().FullName.Substring(caller.GetType().FullName.LastIndexOf(".")+1));
				sb.Append('.');
				sb.Append(method);
				sb.Append(" (");
				for ( int i=0; i<parameters.Length; i++ )
				{
					if ( i > 0 )
						sb.Append(", ");
					string p = null;
					object o = parameters[i];
					if ( o == null )
						p = "null";
					else 
					{
						System.Type classObject = o.GetType();
						p = classObject.IsArray ? classObject.FullName: o.ToString();
					}
					sb.Append(p);
				}
				sb.Append(")");
				printWriter.WriteLine(sb.ToString());
			}
		}

		/// <summary>
		/// Cumulative timings for one method key. The minimum fields start at Int64.MaxValue so the
		/// first logged call sets them.
		/// </summary>
		private class MethodInfo
		{
			internal readonly string name;
			private long callCount;
			private long minMethodTime = Int64.MaxValue;
			private long maxMethodTime;
			private long totalMethodTime;
			private long minMethodPlusDescendantTime = Int64.MaxValue;
			private long maxMethodPlusDescendantTime;
			private long totalMethodPlusDescendantTime;

			/// <summary>
			/// Column titles: a is average, - is minimum and + is maximum, for self time (M) and
			/// for self plus descendants (M+D), in the order report writes them.
			/// </summary>
			internal static void reportHeader( StreamWriter printWriter )
			{
				StringBuilder sb = new StringBuilder();
				sb.Append(padLeft("Method",50));
				sb.Append(padRight("Calls",PERIODIC_STATUS_INTERVAL_MINUTES));
				sb.Append(padRight("M(a)",PERIODIC_STATUS_INTERVAL_MINUTES));
				sb.Append(padRight("M(-)",PERIODIC_STATUS_INTERVAL_MINUTES));
				sb.Append(padRight("M(+)",PERIODIC_STATUS_INTERVAL_MINUTES));
				sb.Append(padRight("M+D(a)",PERIODIC_STATUS_INTERVAL_MINUTES));
				sb.Append(padRight("M+D(-)",PERIODIC_STATUS_INTERVAL_MINUTES));
				sb.Append(padRight("M+D(+)",PERIODIC_STATUS_INTERVAL_MINUTES));
				printWriter.WriteLine(sb.ToString());

				sb = new StringBuilder();
				sb.Append(padLeft("-------------------------------------",50));
				sb.Append(padRight("-----",PERIODIC_STATUS_INTERVAL_MINUTES));
				sb.Append(padRight("----",PERIODIC_STATUS_INTERVAL_MINUTES));
				sb.Append(padRight("----",PERIODIC_STATUS_INTERVAL_MINUTES));
				sb.Append(padRight("----",PERIODIC_STATUS_INTERVAL_MINUTES));
				sb.Append(padRight("------",PERIODIC_STATUS_INTERVAL_MINUTES));
				sb.Append(padRight("------",PERIODIC_STATUS_INTERVAL_MINUTES));
				sb.Append(padRight("------",PERIODIC_STATUS_INTERVAL_MINUTES));
				printWriter.WriteLine(sb.ToString());
			}

			internal SnapshotMethodInfo Snapshot
			{
				get
				{
					return new SnapshotMethodInfo (
						name,
						callCount,
						minMethodTime,
						maxMethodTime, 
						totalMethodTime,
						totalMethodPlusDescendantTime,
						minMethodPlusDescendantTime, 
						maxMethodPlusDescendantTime
						);
				}
			}

			internal MethodInfo( string name )
			{
				this.name = name;
			}

			/// <summary>
			/// Each value updates its own total, minimum and maximum independently.
			/// </summary>
			internal void logCall(
				long methodTime,
				long methodPlusDescendantTime
				)
			{
				callCount++;
				totalMethodTime += methodTime;
				totalMethodPlusDescendantTime += methodPlusDescendantTime;
				if ( methodTime < minMethodTime )
					minMethodTime = methodTime;
				if ( methodTime > maxMethodTime )
					maxMethodTime = methodTime;
				if ( methodPlusDescendantTime < minMethodPlusDescendantTime )
					minMethodPlusDescendantTime = methodPlusDescendantTime;
				if ( methodPlusDescendantTime > maxMethodPlusDescendantTime )
					maxMethodPlusDescendantTime = methodPlusDescendantTime;
			}

			/// <summary>
			/// Averages use integer division; callCount is at least 1 because onDestruct logs a
			/// call on each MethodInfo right after creating it.
			/// </summary>
			internal void report( StreamWriter printWriter )
			{
				long avgMethodTime = totalMethodTime / callCount;
				long avgMethodPlusDescendantTime = totalMethodPlusDescendantTime / callCount;
				StringBuilder sb = new StringBuilder();
				sb.Append(padLeft(name,50));
				sb.Append(padRight(Convert.ToString(callCount),PERIODIC_STATUS_INTERVAL_MINUTES));
				sb.Append(padRight(Convert.ToString(avgMethodTime),PERIODIC_STATUS_INTERVAL_MINUTES));
				sb.Append(padRight(Convert.ToString(minMethodTime),PERIODIC_STATUS_INTERVAL_MINUTES));
				sb.Append(padRight(Convert.ToString(maxMethodTime),PERIODIC_STATUS_INTERVAL_MINUTES));
				sb.Append(padRight(Convert.ToString(avgMethodPlusDescendantTime),PERIODIC_STATUS_INTERVAL_MINUTES));
				sb.Append(padRight(Convert.ToString(minMethodPlusDescendantTime),PERIODIC_STATUS_INTERVAL_MINUTES));
				sb.Append(padRight(Convert.ToString(maxMethodPlusDescendantTime),PERIODIC_STATUS_INTERVAL_MINUTES));
				printWriter.WriteLine(sb.ToString());
			}
		}

		/// <summary>
		/// Per-interval call count for one method. The static fields hold the counter values from
		/// the previous report and are shared by all instances.
		/// </summary>
		private class IncrementalInfo
		{
			internal readonly string name;
			private long callCount;
			private static int lastNotedHandleCount;
			private static int lastNotedWorkingSet;
			private static int sequence;

			internal IncrementalInfo( string name )
			{
				this.name = name;
			}

			internal static void reportHeader( StreamWriter printWriter )
			{
				StringBuilder sb = new StringBuilder();
				sb.Append(padLeft("Method",50));
				sb.Append(padRight("Calls",PERIODIC_STATUS_INTERVAL_MINUTES));
				printWriter.WriteLine(sb.ToString());

				sb = new StringBuilder();
				sb.Append(padLeft("-------------------------------------",50));
				sb.Append(padRight("-----",PERIODIC_STATUS_INTERVAL_MINUTES));
				printWriter.WriteLine(sb.ToString());
			}

			/// <summary>
			/// Prints the change in handle count and working set since the previous report; the
			/// first report compares against 0. Only the header is written when no performance
			/// event exists yet.
			/// </summary>
			internal static void reportData( StreamWriter printWriter )
			{
				StringBuilder sb = new StringBuilder();
				sb.Append(padLeft("Performance Counter",50));
				sb.Append(padRight("Change",PERIODIC_STATUS_INTERVAL_MINUTES));
				sb.Append(padRight("Previous",12));
				sb.Append(padRight("Current",12));
				printWriter.WriteLine(sb.ToString());

				sb = new StringBuilder();
				sb.Append(padLeft("-------------------------------------",50));
				sb.Append(padRight("------",PERIODIC_STATUS_INTERVAL_MINUTES));
				sb.Append(padRight("--------",12));
				sb.Append(padRight("-------",12));
				printWriter.WriteLine(sb.ToString());

				try
				{
					PerformanceEvent currentEvent = ApplicationContext.Singleton.PerformanceMonitor.LastPerformanceEvent;
					if ( currentEvent != null )
					{
						sb = new StringBuilder();
						sb.Append(padLeft("Handle Count",50));
						sb.Append(padRight(Convert.ToString(currentEvent.processHandleCount - lastNotedHandleCount),PERIODIC_STATUS_INTERVAL_MINUTES));
						sb.Append(padRight(Convert.ToString(lastNotedHandleCount),12));
						sb.Append(padRight(Convert.ToString(currentEvent.processHandleCount),12));
						printWriter.WriteLine(sb.ToString());

						sb = new StringBuilder();
						sb.Append(padLeft("Working Set",50));
						sb.Append(padRight(formatNumber(currentEvent.processWorkingSet - lastNotedWorkingSet),PERIODIC_STATUS_INTERVAL_MINUTES));
						sb.Append(padRight(formatNumber(lastNotedWorkingSet),12));
						sb.Append(padRight(formatNumber(currentEvent.processWorkingSet),12));
						printWriter.WriteLine(sb.ToString());

						// Stored only after both lines are written, so a failure midway keeps the
						// previous values for the next report.
						lastNotedHandleCount = currentEvent.processHandleCount;
						lastNotedWorkingSet  = currentEvent.processWorkingSet;
					}
				}
				catch ( Exception e )
				{
					ApplicationContext.report ( e, false, false );
				}
			}

			internal void incrementCount()
			{
				callCount++;
			}

			internal void report( StreamWriter printWriter )
			{
				StringBuilder sb = new StringBuilder();
				sb.Append(padLeft(name,50));
				sb.Append(padRight(Convert.ToString(callCount),PERIODIC_STATUS_INTERVAL_MINUTES));
				printWriter.WriteLine(sb.ToString());
			}
		}

		/// <summary>
		/// Strict less-than on ordinal name; names are unique map keys, so no two entries tie.
		/// </summary>
		private class MethodInfoSortPredicate : BinaryPredicate
		{
			public bool execute ( object left, object right )
			{
				MethodInfo mi1 = (MethodInfo) left;
				MethodInfo mi2 = (MethodInfo) right;
				return String.CompareOrdinal(mi1.name,mi2.name) < 0;
			}
		}

		private class IncrementalInfoSortPredicate : BinaryPredicate
		{
			public bool execute ( object left, object right )
			{
				IncrementalInfo mi1 = (IncrementalInfo) left;
				IncrementalInfo mi2 = (IncrementalInfo) right;
				return String.CompareOrdinal(mi1.name,mi2.name) < 0;
			}
		}
	}
}
