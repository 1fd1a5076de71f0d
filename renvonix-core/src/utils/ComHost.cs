/*
 * Runs a COM root object on its own single-threaded-apartment thread, which pumps a Win32 message
 * loop. initialize hands a ComThread to the application thread pool and waits until the thread
 * reports that setup finished or failed. It then rethrows any exception the thread caught.
 * terminate posts WM_QUIT to the id stored in threadId, which ends the loop. The thread then
 * clears the id, signals again and calls terminateRootObject on itself.
 */
using System;
using com.renvonix.utils.windows;

namespace com.renvonix.utils
{
    public abstract class ComHost
    {
        public const string PROPERTY_COM = "ComHost";

        /// <summary>
        /// When posted, makes GetMessage return 0, which ends the loop in Run.
        /// </summary>
        private const int WM_QUIT = 18;

        private EventNotifier notifier = new EventNotifier();
        /// <summary>
        /// Win32 id of the loop thread, or 0 when none is running.
        /// </summary>
        private volatile int threadId = 0;

        /// <summary>
        /// Override this method to create your Com Component.
        /// </summary>
        protected internal abstract void initializeRootObject();
        /// <summary>
        /// Override this method to terminate your Com Component.
        /// </summary>
        protected internal abstract void terminateRootObject();

        private class ComThread : IThreadRunnable
        {
            /// <summary>
            /// Written by the COM thread and read by initialize after each wake-up.
            /// </summary>
            internal volatile bool isInitializationComplete;
            internal volatile System.SystemException runtimeException;
            internal volatile System.ApplicationException error;

            private ComHost enclosingInstance;
            public ComHost Enclosing_Instance
            {
                get
                {
                    return enclosingInstance;
                }

            }
            public ComThread(ComHost enclosingInstance)
            {
                this.enclosingInstance = enclosingInstance;
            }
            public virtual void Run()
            {
                //Do a COM Service messaging loop
                try
                {
                    ThreadPool.setThreadProperty(ComHost.PROPERTY_COM, true, false);
                    System.Threading.Thread.CurrentThread.SetApartmentState(System.Threading.ApartmentState.STA);
                    Enclosing_Instance.initializeRootObject();

                    lock (this)
                    {
                        // The id and the flag are set together before the signal, so once
                        // initialize sees the flag, terminate has an id to post to.
                        Enclosing_Instance.threadId = (int)Kernel32.GetCurrentThreadId();
                        this.isInitializationComplete = true;
                    }
                    Enclosing_Instance.notifier.signalEvent();
                    MSG msg = new MSG();
                    sbyte ret;
                    // GetMessage returns 0 for WM_QUIT and -1 on error, and either one stops the
                    // loop.
                    while ((ret = (sbyte)User32.GetMessage(ref msg, System.IntPtr.Zero, 0, 0)) > 0)
                    {
                        if (ret != -1)
                        {
                            User32.TranslateMessage(ref msg);
                            User32.DispatchMessage(ref msg);
                        }
                    }
                }
                catch (System.SystemException ex)
                {
                    this.runtimeException = ex;
                }
                catch (System.ApplicationException ex)
                {
                    this.error = ex;
                }
                finally
                {
                    // Also reached when initializeRootObject throws, so initialize's wait still
                    // ends. Clearing the id stops terminate from posting to a finished thread.
                    lock (this)
                    {
                        Enclosing_Instance.threadId = 0;
                        this.isInitializationComplete = true;
                    }
                    Enclosing_Instance.notifier.signalEvent();
                    Enclosing_Instance.terminateRootObject();
                }
            }
        }

        protected ComHost()
        {
            
        }

        public void initialize()
        {
            lock (this)
            {
                ErrorHandling.assert(this.threadId == 0);

                int current = notifier.EventMarker;

                ComHost.ComThread runnable = new ComHost.ComThread(this);
                ApplicationContext.Singleton.ThreadPool.assignThreadTo(runnable, ComHost.PROPERTY_COM);

                // Waits again with the returned marker until the thread sets the flag.
                while (!runnable.isInitializationComplete)
                {
                    current = notifier.waitForEvent(current);
                }

                if (runnable.runtimeException != null)
                    throw runnable.runtimeException;
                if (runnable.error != null)
                    throw runnable.error;
            }
        }

        public void terminate()
        {
            lock (this)
            {
                // Only posts the message and returns without waiting for teardown.
                if (threadId != 0)
                    User32.PostThreadMessage((uint)threadId, WM_QUIT, System.IntPtr.Zero, System.IntPtr.Zero);
            }
        }
    }
}
