/*
 * Runs queued runnables on threads obtained from ApplicationContext, with at most maxConcurrent
 * workers at a time. queue and enable change state under lock(this) and then call checkState.
 * checkState either runs pending items inline, when ApplicationContext is not yet
 * class-initialized, or requests enough threads to cover min(free slots, queued items), counting
 * each request in threadCount. Run is the worker loop: it pops items until the queue is empty or
 * the queue is disabled, then releases its slot and signals the notifier so that waitUntilDone can
 * check again. threadCount and the queue are shared between all workers and callers.
 */
namespace com.renvonix.utils
{

    public class RunnableQueue : global::IThreadRunnable
    {
        public readonly int maxConcurrent;

        private volatile bool enabled;

        private volatile int threadCount = 0;

        private readonly com.objectspace.jgl.Queue runQueue = new com.objectspace.jgl.Queue();

        private readonly EventNotifier notifier = new EventNotifier();

        public RunnableQueue(int maxConcurrent, bool enabled)
        {
            this.maxConcurrent = maxConcurrent;
            this.enabled = enabled;
        }

        public RunnableQueue() : this(1, true)
        {
        }

        public virtual void Run()
        {
            while (true)
            {
                global::IThreadRunnable next = null;
                lock (this)
                {
                    // An item is popped under the lock but executed outside it, so queue() and
                    // enable() are not blocked while a runnable runs. Disabling the queue stops
                    // each worker after its current item.
                    if (enabled && !runQueue.isEmpty())
                    {
                        next = (global::IThreadRunnable)runQueue.pop();
                    }
                    else
                    {
                        // The exiting worker gives up its slot and wakes any waitUntilDone caller,
                        // which then checks the queue size and threadCount again.
                        threadCount--;
                        notifier.signalEvent();
                        return;
                    }
                }
                execute(next);
            }
        }

        public virtual void queue(global::IThreadRunnable runnable)
        {
            lock (this)
            {

                runQueue.push(runnable);
                checkState();
            }
        }

        public virtual void enable(bool enable)
        {
            lock (this)
            {
                enabled = enable;
                checkState();
            }
        }

        public virtual int size()
        {
            return runQueue.size();
        }

        public virtual void waitUntilDone(long timeOut)
        {
            // This gives milliseconds since the Unix epoch: 621355968000000000 is 1970-01-01 in
            // .NET ticks, and dividing by 10000 turns 100 ns ticks into ms.
            long startTime = (System.DateTime.Now.Ticks - 621355968000000000L) / 10000;
            int lastMarker = notifier.EventMarker;
            while (!runQueue.isEmpty() || threadCount != 0)
            {
                // A timeOut of 0 means wait with no limit. Otherwise the wait runs in 500 ms
                // slices so elapsed time is checked at least that often. The method returns
                // without telling the caller whether the work finished.
                if (timeOut == 0)
                {
                    // No timeout. Just wait
                    lastMarker = notifier.waitForEvent(lastMarker);
                }
                else
                {
                    // Wait until event occurrs or timeout.  Detect timeout
                    lastMarker = notifier.waitForEvent(lastMarker, 500);
                    if (((System.DateTime.Now.Ticks - 621355968000000000L) / 10000 - startTime) >= timeOut)
                    {
                        return;
                    }
                }
            }
        }

        public virtual void waitUntilDone()
        {
            waitUntilDone(0);
        }

        private void checkState()
        {
            if (enabled)
            {
                // The runnables then run on the caller's thread while this lock is held, and no
                // threads are counted.
                if (!ApplicationContext.ClassInitialized)
                {
                    // As a fallback for ungracefully degradin apps that don't ever get anchored (ie. Thor)
                    // execute any pending Runnables directly 
                    while (!runQueue.isEmpty())
                    {
                        global::IThreadRunnable runnable = (global::IThreadRunnable)runQueue.pop();
                        execute(runnable);
                    }
                }
                else
                {
                    // Example: maxConcurrent 3, threadCount 1 and 5 queued gives bal = min(2, 5) =
                    // 2, so two more threads are requested. When threadCount already equals
                    // maxConcurrent, bal is 0 or less and the loop does nothing.
                    int bal = System.Math.Min(maxConcurrent - threadCount, runQueue.size());
                    for (int i = 0; i < bal; i++)
                    {
                        ApplicationContext.assignThreadTo(this, "RunnableQueue");
                        threadCount++;
                    }
                }
            }
        }

        private void execute(global::IThreadRunnable runnable)
        {
            try
            {
                // Exceptions are reported and not rethrown, so one failing runnable does not end
                // the worker loop or the inline drain.
                runnable.Run();
            }
            catch (System.Exception t)
            {
                ApplicationContext.report(t, false, false);
            }
        }
    }
}
