/*
 * Runs IThreadRunnable jobs on reusable worker threads. createThread takes an idle PooledThread
 * from availableThreads or starts a new one, records it as active in this pool and in a
 * process-wide set, and hands it the job. When the job ends, the worker clears its state and asks
 * makeThreadAvailable whether to queue itself for reuse or exit. A static map keyed by thread
 * holds named properties that a job can read while it runs. terminate stops new work, signals the
 * active workers and starts a helper thread that waits for them and then aborts whatever remains.
 */
using System;
using System.Threading;
using com.renvonix.utils.windows;
using com.objectspace.jgl;

namespace com.renvonix.utils
{
	public sealed class ThreadPool:IThreadRunnable
    {
        /// <summary>
        /// A named value attached to a thread; it is stored in that thread's map under its name, so
        /// a later property with the same name replaces it.
        /// </summary>
        public class ThreadProperty {
            public readonly string name;
            public readonly object value_Renamed;
            public readonly bool inheritable;
            public ThreadProperty(string name, object value_Renamed, bool inheritable)
            {
                this.name = name;
                this.value_Renamed = value_Renamed;
                this.inheritable = inheritable;
            }
        }

        /// <summary>
        /// Creates the two shared static collections before any static member touches them.
        /// </summary>
        static ThreadPool()
        {
            threadPropertyMap = new HashMap();
            allActiveThreadSet = new HashSet();
        }

        private const int DEFAULT_MAX_IDLE_THREADS = 20;
        /// <summary>
        /// The number of jobs a worker may run before UsedUp retires it instead of returning it to
        /// the idle list.
        /// </summary>
        private const int DEFAULT_MAX_THREAD_USAGE = 10;

        /// <summary>
        /// Maps each thread to its own HashMap of ThreadProperty entries keyed by name; every
        /// access locks this map.
        /// </summary>
        private static readonly HashMap threadPropertyMap;

        /// <summary>
        /// Workers that are running a job, across all pools; guarded by locking the set itself.
        /// </summary>
        private static readonly HashSet allActiveThreadSet;

        /// <summary>
        /// Step, in milliseconds, of the termination wait in Run.
        /// </summary>
        private const int NAP_TIME = 200;
        // the polling interval while waiting for all active thread to complete
        private const int MIN_GC_INTERVAL = 10000;
        private const int RECOVERY_INTERVAL = 200;

        public class PooledThreadInfo {
            public readonly int threadID;
            public readonly String name;
            public readonly long createdAt;
            public readonly long ranAt;
            public readonly int useCount;
            public readonly int time;

            public PooledThreadInfo(int threadID, String name, long createdAt, long ranAt, int useCount, int time) {
                this.threadID = threadID;
                this.name = name;
                this.createdAt = createdAt;
                this.ranAt = ranAt;
                this.useCount = useCount;
                this.time = time;
            }
        }

        /// <summary>
        /// A snapshot of every busy worker in all pools, built under the set's lock so the array
        /// size and its contents agree; each entry queries the OS for CPU time.
        /// </summary>
        public static PooledThreadInfo[] ActiveThreadInfo
        {
            get
            {
                lock(allActiveThreadSet)
                {
                    PooledThreadInfo[] infoArray = new PooledThreadInfo[allActiveThreadSet.size()];
                    System.Collections.IEnumerator enumeration = allActiveThreadSet.elements();
                    for (int i = 0; i < infoArray.Length; i++) {
                        enumeration.MoveNext();
                        PooledThread pooledThread = (PooledThread) enumeration.Current;
                        infoArray[i] = pooledThread.Info;
                    }
                    return infoArray;
                }
            }
        }

        /// <summary>
        /// Workers of this pool that hold a job or are about to receive one; guarded by lock(this).
        /// </summary>
        private readonly HashSet activeThreads = new HashSet();

        /// <summary>
        /// Idle workers ready for reuse; createThread takes from the front and makeThreadAvailable
        /// adds at the back.
        /// </summary>
        private readonly DList availableThreads = new DList();

        private String threadGroupName;

        private int maxIdleThreads;

        /// <summary>
        /// Once set, createThread ignores further requests.
        /// </summary>
        private bool isTerminated;

        /// <summary>
        /// Milliseconds that Run may wait for active workers before aborting them; set by
        /// terminate.
        /// </summary>
        private long terminateWait;

        /// <summary>
        /// A counter that gives each newly created worker a distinct number in its name.
        /// </summary>
        private long threadNameIndex;

        public static int TotalActiveThreadCount
        {
            get
            {
                return allActiveThreadSet.size();
            }
        }

        /// <summary>
        /// Write-only: merges the given properties into the calling thread's map, creating the map
        /// on first use, rather than replacing the whole set.
        /// </summary>
        public static ThreadProperty[] ThreadProperties
        {
            set {
                lock(threadPropertyMap) {
                    HashMap newMap = (HashMap) threadPropertyMap.get(SupportClass.ThreadClass.Current());
                    if (null == newMap) {
                        newMap = new HashMap();
                        threadPropertyMap.put(SupportClass.ThreadClass.Current(), newMap);
                    }
                    for (int i = 0; i < value.Length; i++) {
                        ThreadProperty threadProperty = value[i];
                        newMap.put(threadProperty.name, threadProperty);
                    }
                }
            }

        }

        public int ActiveThreadCount
        {
            get
            {
                return activeThreads.size();
            }
        }

        public int MaxIdleThreads
        {
            set {
                maxIdleThreads = value;
            }

        }

        public ThreadPool(String threadGroupName, int maxIdleThreads) {
            this.threadGroupName = threadGroupName;
            MaxIdleThreads = 500;
        }

        public ThreadPool(String threadGroupName):this(threadGroupName, DEFAULT_MAX_IDLE_THREADS)
        {
        }

        /// <summary>
        /// Returns null when the calling thread has no map, no entry of that name, or an entry
        /// whose value is null.
        /// </summary>
        public static Object getThreadProperty(String name) {
            lock(threadPropertyMap) {
                HashMap properties = (HashMap) threadPropertyMap.get(SupportClass.ThreadClass.Current());
                ThreadProperty threadProperty = (null == properties) ? null : (ThreadProperty) properties.get(name);
                return (null == threadProperty) ? null : threadProperty.value_Renamed;
            }
        }

        public static void  removeAllThreadProperties() {
            lock(threadPropertyMap) {
                threadPropertyMap.remove(SupportClass.ThreadClass.Current());
            }
        }

        /// <summary>
        /// Drops the calling thread's map once its last property is removed, so threads without
        /// properties leave no entry behind.
        /// </summary>
        public static Object removeThreadProperty(String name) {
            lock(threadPropertyMap) {
                HashMap properties = (HashMap)threadPropertyMap.get(SupportClass.ThreadClass.Current());
                if (null == properties)
                    return null;
                ThreadProperty threadProperty = (ThreadProperty) properties.remove(name);
                if (properties.isEmpty())
                    threadPropertyMap.remove(SupportClass.ThreadClass.Current());
                return (null == threadProperty)?null:threadProperty.value_Renamed;
            }
        }

        /// <summary>
        /// Goes through the ThreadProperties setter, so it adds or replaces one entry without
        /// touching the others.
        /// </summary>
        public static void  setThreadProperty(String name, Object value_Renamed, bool inheritable) {
            ThreadProperties = new ThreadProperty[] {new ThreadProperty(name, value_Renamed, inheritable)};
        }

        public static void  setThreadProperty(ThreadProperty threadProperty) {
            ThreadProperties = new ThreadProperty[] { threadProperty };
        }

        /// <summary>
        /// Body of the terminate helper thread. It polls every NAP_TIME ms while activeThreads is
        /// non-empty and gives up after terminateWait ms. It then aborts every worker still listed
        /// as active or idle. Example: a terminateWait of 1000 allows up to five 200 ms naps.
        /// </summary>
        public  void Run() {
            for (long i = 0; i < terminateWait; i += NAP_TIME)
            {
                lock(this) {
                    if (activeThreads.isEmpty())
                        break;
                    nap();
                }
            }
            lock(this) {
                System.Collections.IEnumerator enumeration = activeThreads.elements();
                while(enumeration.MoveNext()) {
                    PooledThread pooled = (PooledThread) enumeration.Current;
                    pooled.destroy();
                }
                enumeration = availableThreads.elements();
                while(enumeration.MoveNext()) {
                    PooledThread pooled = (PooledThread) enumeration.Current;
                    pooled.destroy();
                }
            }
        }

        /// <summary>
        /// These overloads fill any argument not given with the name Anonymous, normal priority,
        /// not one-shot and no properties.
        /// </summary>
        public void  assignThreadTo(IThreadRunnable runnable) {
            createThread(new ThreadStartInfo(runnable, "Anonymous", (int) ThreadPriority.Normal, false, null));
        }

        public void  assignThreadTo(IThreadRunnable runnable, String name) {
            createThread(new ThreadStartInfo(runnable, name, (int) ThreadPriority.Normal, false, null));
        }

        public void  assignThreadTo(IThreadRunnable runnable, String name, bool isOneShot) {
            createThread(new ThreadStartInfo(runnable, name, (int) ThreadPriority.Normal, isOneShot, null));
        }

        public void  assignThreadTo(IThreadRunnable runnable, String name, int priority) {
            createThread(new ThreadStartInfo(runnable, name, priority, false, null));
        }

        public void  assignThreadTo(IThreadRunnable runnable, String name, ThreadProperty[] properties) {
            createThread(new ThreadStartInfo(runnable, name, (int) ThreadPriority.Normal, false, properties));
        }

        public void  assignThreadTo(IThreadRunnable runnable, String name, int priority, ThreadProperty[] properties) {
            createThread(new ThreadStartInfo(runnable, name, priority, false, properties));
        }

        public void  assignThreadTo(IThreadRunnable runnable, String name, int priority, bool isOneShot, ThreadProperty[] properties) {
            createThread(new ThreadStartInfo(runnable, name, priority, isOneShot, properties));
        }

        /// <summary>
        /// Marks the pool terminated, removes each active worker from the global set and signals it
        /// to stop; a worker in the middle of a job finishes that job first. terminateWait is
        /// stored before the helper thread starts, so Run sees it.
        /// </summary>
        public void  terminate(long wait) {
            lock (this) {
                isTerminated = true;
                System.Collections.IEnumerator enumeration = activeThreads.elements();
                while(enumeration.MoveNext()) {
                    PooledThread thread = (PooledThread) enumeration.Current;
                    lock (allActiveThreadSet) allActiveThreadSet.remove(thread);
                    thread.terminate();
                }
            }
            terminateWait = wait;

            new SupportClass.ThreadClass(new ThreadStart(this.Run), "ThreadPool assassin").Start();
        }

        /// <summary>
        /// Because isTerminated is checked first, a terminated pool silently drops the request.
        /// </summary>
        private void createThread(ThreadStartInfo threadStartInfo) {
            if (isTerminated)
                return;

            bool newThreadCreated = false;
            PooledThread thread = null;

            try {
                lock (this)
                {
                    // A new worker is made only when no idle one is queued, and it is named from
                    // threadNameIndex, for example "PooledThread 0", then "PooledThread 1".
                    if (!availableThreads.isEmpty())
                    {
                        thread = (PooledThread) availableThreads.popFront();
                    }
                    else {
                        String threadName = "PooledThread " + threadNameIndex;
                        threadNameIndex++;
                        thread = new PooledThread(threadName, this, this, threadStartInfo.isOneShot);
                        newThreadCreated = true;
                    }
                    // The worker is registered as active before it receives the job, so a job that
                    // ends quickly still finds it in activeThreads when makeThreadAvailable runs.
                    activeThreads.put(thread);
                    lock (allActiveThreadSet) allActiveThreadSet.put(thread);
                }
                // A new worker is started outside the lock; its Run loop waits until execute
                // supplies a runnable, so it picks up the job handed over next.
                if (newThreadCreated) {
                    thread.Start();
                }
                thread.Priority = (System.Threading.ThreadPriority)threadStartInfo.priority;
                thread.execute(threadStartInfo.runnable, threadStartInfo.name, threadStartInfo.properties);
            }
            catch (Exception e) {
                // Any failure is reported through ApplicationContext and is not rethrown to the
                // caller.
                ApplicationContext.report(e, false, false);
            }
        }

        /// <summary>
        /// Called by a worker after each job; true tells it to leave its loop and end. A worker not
        /// found in activeThreads gets false and loops back to wait. Otherwise it retires when more
        /// than maxIdleThreads workers are already idle or when it has run DEFAULT_MAX_THREAD_USAGE
        /// jobs; for example, a tenth job makes UsedUp true.
        /// </summary>
        private bool makeThreadAvailable(PooledThread thread) {
            lock (this) {
                if (1 == activeThreads.remove(thread)) {
                    lock (allActiveThreadSet) allActiveThreadSet.remove(thread);
                    if (availableThreads.size() > maxIdleThreads || thread.UsedUp)
                        return true;
                    availableThreads.pushBack(thread);
                }
                return false;
            }
        }

        private void  nap() {
            try {
                Thread.Sleep(NAP_TIME);
            }
            catch (Exception) {
            }
        }

        private class PooledThread:SupportClass.ThreadClass
        {
            private void  InitBlock(ThreadPool enclosingInstance)
            {
                this.enclosingInstance = enclosingInstance;
            }
            /// <summary>
            /// GetThreadTimes reports kernel and user times in 100 ns units, so dividing their sum
            /// by 10000 gives milliseconds. The time stays -1 if the thread has not yet recorded
            /// its OS id or if the query fails, and the handle is closed in either case.
            /// </summary>
            internal PooledThreadInfo Info {
                get {
                    int timeMs = -1;
                    IntPtr threadHandle = IntPtr.Zero;
                    try {
                        if (0 != threadID) {
                            threadHandle = Kernel32.OpenThread(ThreadAccess.QUERY_INFORMATION, false, threadID);
                            long lpCreationTime;
                            long lpExitTime;
                            long lpKernelTime;
                            long lpUserTime;
                            if (IntPtr.Zero != threadHandle && Kernel32.GetThreadTimes(threadHandle, out lpCreationTime, out lpExitTime, out lpKernelTime, out lpUserTime)) {
                                timeMs = (int)((lpKernelTime + lpUserTime)/10000);
                            }
                        }
                    }
                    catch (Exception) {
                    }
                    finally {
                        if (IntPtr.Zero != threadHandle) {
                            Kernel32.CloseHandle(threadHandle);
                        }
                    }
                    return new PooledThreadInfo((int) threadID, Name, createdAt, ranAt, useCount, timeMs);
                }
            }

            internal bool UsedUp
            {
                get
                {
                    return useCount >= ThreadPool.DEFAULT_MAX_THREAD_USAGE;
                }
            }
            public ThreadPool Enclosing_Instance
            {
                get
                {
                    return enclosingInstance;
                }
            }
            private readonly EventNotifier notifier = new EventNotifier();
            /// <summary>
            /// Marked volatile because execute writes these fields on the caller's thread while Run
            /// reads them on the worker.
            /// </summary>
            private volatile IThreadRunnable runnable;
            private volatile ThreadProperty[] properties;
            private readonly ThreadPool parentThreadPool;
            private volatile bool wantToLive = true;
            /// <summary>
            /// Creation time: the ticks minus a fixed offset, divided by 10000 into milliseconds;
            /// ranAt uses the same scale.
            /// </summary>
            private long createdAt = (System.DateTime.Now.Ticks-621355968000000000)/10000;
            private volatile int useCount = 0;
            private long ranAt;
            private uint threadID = 0;
            private ThreadPool enclosingInstance;

            internal PooledThread(System.String pooledThreadName, ThreadPool enclosingInstance, ThreadPool parentThreadPool, bool isOneShot) : base(pooledThreadName)
            {
                InitBlock(enclosingInstance);
                this.parentThreadPool = parentThreadPool;
            }



            override public void Run() {
                // The OS thread id that Info needs to open the thread; it stays zero until the
                // thread runs.
                threadID = Kernel32.GetCurrentThreadId();
                do  {
                    int eventMarker = notifier.EventMarker;
                    // Blocks on the notifier until execute sets a runnable or terminate clears
                    // wantToLive.
                    while (null == runnable && wantToLive) {
                        eventMarker = notifier.waitForEvent(eventMarker);
                    }
                    if (!wantToLive)
                        break;
                    try {
                        if (null != properties) {
                            ThreadPool.ThreadProperties = properties;
                        }
                        ranAt = (System.DateTime.Now.Ticks-621355968000000000)/10000;
                        runnable.Run();
                    }
                    catch (System.ApplicationException) {
                        // An ApplicationException ends the worker's loop at once, skipping the
                        // cleanup below and the return to the pool.
                        break;
                    }
                    catch (Exception e) {
                        // Other exceptions are swallowed and reported only when the log level is 3
                        // or more, so one failing job does not end the worker.
                        if (ApplicationContext.Singleton.LogLevel >= 3) {
                            ApplicationContext.report(e, false, false);
                        }
                    }
                    // Resets the worker so that, when reused, it carries no properties, name or
                    // priority from the last job.
                    removeAllThreadProperties();
                    properties = null;
                    runnable = null;
                    Name = Enclosing_Instance.threadGroupName + ": <unassigned>";
                    Priority = ThreadPriority.Normal;
                } while (!parentThreadPool.makeThreadAvailable(this));
            }

            public void  destroy() {
                Abort();
            }


            /// <summary>
            /// Names the thread "&lt;group&gt;: &lt;name&gt;", publishes the job and its
            /// properties, counts the use for UsedUp, and then wakes the waiting Run loop.
            /// </summary>
            internal void execute(IThreadRunnable runnable, System.String name, ThreadProperty[] properties) {
                Name = Enclosing_Instance.threadGroupName + ": " + name;
                this.runnable = runnable;
                this.properties = properties;
                useCount++;
                notifier.signalEvent();
            }

            /// <summary>
            /// Clears wantToLive and wakes the worker, so an idle worker exits at once.
            /// </summary>
            internal void  terminate() {
                wantToLive = false;
                notifier.signalEvent();
            }
        }

        /// <summary>
        /// Carries the arguments of one assignThreadTo request into createThread.
        /// </summary>
        private class ThreadStartInfo {
            internal readonly IThreadRunnable runnable;

            internal readonly string name;

            internal readonly int priority;

            internal readonly bool isOneShot;

            internal readonly ThreadProperty[] properties;

            internal ThreadStartInfo(IThreadRunnable runnable, string name, int priority, bool isOneShot, ThreadProperty[] properties) {
                this.runnable = runnable;
                this.name = name;
                this.priority = priority;
                this.isOneShot = isOneShot;
                this.properties = properties;
            }
        }
    }
}
