/*
 * Reports problems in two places: it appends timestamped messages to a log file under the roaming
 * profile product data folder, and it writes exception details to the console. The constructor
 * opens the file, writes a session header and registers the reporter as an observer of the file,
 * so Update can write a "Continue session" header when the file signals it was closed. log and
 * flush share the file under a lock on this instance, while logException only writes to the
 * console. After terminate, logFile is null and log and flush do nothing.
 */
using System;
using System.Reflection;
using System.Windows.Forms;

using com.renvonix.executive.locale;
using com.renvonix.net;

using Microsoft.Win32;

namespace com.renvonix.utils
{
	/// <summary>A ProblemReporter reports exceptions to the console and/or a log file.
	/// </summary>
	public class ProblemReporter : SupportClass.IObserver
	{
        private LogFile logFile = null;
        /// <summary>
        /// Whole seconds of the last header written by log; starting at 0 means the first logged
        /// message always gets a time header.
        /// </summary>
        private long previousTime = 0L;

		/// <summary>
		/// Passing null skips opening a file, so log and flush do nothing and only console
		/// reporting works.
		/// </summary>
		public ProblemReporter() : this(null as string)
		{ }

        /// <summary>
        /// Captured once per instance, so the "New session" and "Continue session" headers show the
        /// same start time.
        /// </summary>
        private readonly DateTime startTime = DateTime.Now;

        /// <summary>Constructor, will open the log file for appending
        /// </summary>
        public ProblemReporter(string logFileName)
		{
            if (logFileName != null)
            {
                try
                {
                    // Construct Path from user/product
                    string path = ApplicationContext.RoamingProfileProductDataPath + System.IO.Path.DirectorySeparatorChar + logFileName;

                    // If this or a later println throws, the catch only prints to the console;
                    // logFile stays null only when this line itself fails.
                    logFile = new LogFile(path, 8);

                    // Notified after the end of session is written
                    logFile.AddObserver(this);

                    logFile.println("===== New session ======================================================");
                    logFile.println("Start Time: " + startTime.ToString());
                    logFile.println("Hostname:   " + SystemInformation.ComputerName);
                }
                catch
                {
                    // Alert if Console is open
                    Console.WriteLine("Could not open log file");
                }
            }
		}

        
        /// <summary>Observable update method.  Indirectly invoked when a session ending entry
        /// is written to the log.
        /// </summary>
		virtual public void Update(SupportClass.Observable observable, object e)
		{
            try
            {
                // Requests notification if e = 0, which means log was closed
                if (0.Equals(e) && logFile != null)
                {
                    logFile.println("===== Continue session =================================================");
                    // The "r" format gives RFC1123 text, unlike the default format used for the
                    // same time in the constructor.
                    logFile.println("Start Time: " + startTime.ToString("r"));
                    logFile.println("Hostname:   " + SystemInformation.ComputerName);
                }
            }
            catch
            {
            }
		}

        
        virtual public void flush()
		{
			// Shares the lock with log, so a flush never runs in the middle of writing a message
			// and its header.
			lock (this)
			{
                try
                {
                    if (logFile != null)
                    {
                        logFile.flush();
                    }
                }
                catch
                {
                }
			}
		}

        
        virtual public void log(string message)
		{
			lock (this)
			{
                try
                {
                    if (logFile != null)
                    {
                        // Ticks count 100-nanosecond units, so dividing by 10,000,000 gives whole
                        // seconds; two messages at 10:00:05.2 and 10:00:05.9 share one header, but
                        // one at 10:00:06.0 gets a new one.
                        long timeWhole = DateTime.Now.Ticks/10000000L;
                        
                        // Has the second changed?
                        if (timeWhole != previousTime)
                        {
                            // Force a blank line to provide separation between events
                            logFile.println();
                            logFile.println("***** Time: " + DateTime.Now.ToString() + "*****");
                            
                            previousTime = timeWhole;
                        }
                        
						logFile.println(message);
                    }
                }
                catch
                {
                }
			}
		}

        
        /// <summary>Logs a major exception and writes the stack trace to the console output.
        /// </summary>
		virtual public void logException(Exception exception)
		{
            try
            {
                // A null exception matches no branch, and its GetType call in the final branch
                // throws into the empty catch, so nothing is printed.
                if (exception is RemoteException)
                {
                    Console.WriteLine("A RemoteException was caught, target exception follows:");
                    RemoteException re = (RemoteException)exception;
                    Console.WriteLine("An exception of type " + re.targetException.GetType().FullName + "  was caught.");
                    Console.WriteLine("Reason: " + re.targetException.Message);
                    Console.WriteLine("Stack trace follows:");
                    // The remote stack trace comes as preformatted text on the exception, so it is
                    // printed directly instead of through printCompleteStackTrace.
                    Console.WriteLine(re.formattedException);
                }
                else if (exception is WrappedException)
                {
                    Console.WriteLine("A WrappedException was caught, target exception follows:");
                    WrappedException we = (WrappedException)exception;
                    Console.WriteLine("An exception of type " + we.targetException.GetType().FullName + "  was caught.");
                    Console.WriteLine("Reason: " + we.targetException.Message);
                    Console.WriteLine("Stack trace follows:");
                    Console.WriteLine(we.formattedException);
                }
                else if (exception is TargetInvocationException)
                {
                    // GetBaseException gives the innermost exception for the type and reason
                    // lines, but the stack trace below is printed for the outer exception.
                    Exception ex = ((TargetInvocationException)exception).GetBaseException();

                    Console.WriteLine("An exception of type " + ex.GetType().FullName + "  was caught.");
                    Console.WriteLine("Reason: " + ex.Message);

                    Console.WriteLine("Stack trace follows:");
                    LException.printCompleteStackTrace(Console.Out, exception);
                }
                else if (exception is LException)
                {
                    LException le = (LException)exception;

                    Console.WriteLine("An exception of type " + exception.GetType().FullName + "  was caught.");
                    // Uses getDefaultMessage rather than Message as the reason text.
                    Console.WriteLine("Reason: " + le.getDefaultMessage());

                    Console.WriteLine("Stack trace follows:");
                    LException.printCompleteStackTrace(Console.Out, exception);
                }
                else if (exception is LRuntimeException)
                {
                    LRuntimeException lre = (LRuntimeException)exception;

                    Console.WriteLine("An exception of type " + exception.GetType().FullName + "  was caught.");
                    Console.WriteLine("Reason: " + lre.getDefaultMessage());

                    Console.WriteLine("Stack trace follows:");
                    LException.printCompleteStackTrace(Console.Out, exception);
                }
                else
                {
                    Console.WriteLine("An exception of type " + exception.GetType().FullName + "  was caught.");
                    Console.WriteLine("Reason: " + exception.Message);
                    Console.WriteLine("Stack trace follows:");
                    LException.printCompleteStackTrace(Console.Out, exception);
                }
            }
            catch
            {
            }
		}

        
        /// <summary>Reports exceptions that are handled by the caller.  Always returns immediately.</summary>
        virtual public void  report(Exception exception)
		{
			// Never exits, because hintToAbort is false.
			report(exception, true, false);
		}
        
        /// <summary>Use this function to report an exception explicitly.  The program exits
        /// when hintToAbort is set.
        /// </summary>
        virtual public void  report(Exception exception, bool hintToConfirm, bool hintToAbort)
		{
			logException(exception);

            if (hintToAbort)
            {
                // Exits with code 0 even though an exception caused it.
                Environment.Exit(0);
            }
		}

        
        /// <summary>
        /// Its signature fits a ThreadExceptionEventHandler, such as the one for
        /// Application.ThreadException; every exception passed here ends the process after it is
        /// printed.
        /// </summary>
        virtual public void handleThreadException(object sender, System.Threading.ThreadExceptionEventArgs eventArgs)
		{
            // Note that report will abort the program
            report(eventArgs.Exception, true, true);
		}


        virtual public void  terminate()
		{
            if (logFile != null)
            {
                logFile.terminate();
                // Clearing the field makes later log and flush calls no-ops, and a second
                // terminate call does nothing.
                logFile = null;
            }
		}

        
        virtual public void  initialize()
		{
		}
    }
}
