/*
 * Gives the program one shared handler that, when the application ends unexpectedly, runs the
 * executive's clean-up at most once. The Singleton getter creates the instance lazily under a lock
 * on the type. cleanUp and CleanedUp both lock on the instance and share the cleanedUp flag, so a
 * reader never sees a half-finished clean-up as done.
 */
using System;

namespace com.renvonix.executive
{
    /// <summary>
    /// Our executive termination handler.
    /// </summary>
    internal sealed class ExecutiveTerminateHandler : com.renvonix.util.IUnexpectedApplicationTerminateHandler
    {
        /// <summary>
        /// Our "Singleton" object
        /// </summary>
        private static ExecutiveTerminateHandler singleton = null;

        /// <summary>
        /// Access to our Singleton instance
        /// </summary>
        public static ExecutiveTerminateHandler Singleton
        {
            get
            {
                // Locking on the type makes the null check and the creation one step, so two
                // threads cannot each create an instance.
                lock (typeof(ExecutiveTerminateHandler))
                {
                    if (null == singleton)
                        singleton = new ExecutiveTerminateHandler();
                    return singleton;
                }
            }
        }

        /// <summary>
        /// Default ctor.
        /// </summary>
        internal ExecutiveTerminateHandler()
        { }

        /// <summary>
        /// {@inheritDoc}
        /// </summary>
        public void cleanUp()
        {
            // Holding the instance lock means a second caller waits, then sees cleanedUp set and
            // does nothing.
            lock (this)
            {
                if (!cleanedUp)
                {
                    // Any exception from fetching or cleaning the Executive is swallowed, so the
                    // handler itself never throws to its caller.
                    try
                    {
                        Executive exec = null;
                        exec = Executive.Singleton;
                        if (null != exec)
                            exec.cleanUp();
                    }
                    catch (Exception)
                    {
                        ;
                    }
                    finally
                    {
                        // Set in finally, so even a clean-up that threw is treated as done and is
                        // never retried.
                        cleanedUp = true;
                    }
                }
            }
        }

        /// <summary>
        /// Access to "cleanedUp" attribute
        /// </summary>
        public bool CleanedUp
        {
            get
            {
                // Reads under the same lock that cleanUp holds, so the result is never taken in
                // the middle of a clean-up.
                lock (this)
                {
                    return cleanedUp;
                }
            }
        }

        /// <summary>
        /// "Clean up called?" flag.
        /// </summary>
        private bool cleanedUp = false;
    }
}
