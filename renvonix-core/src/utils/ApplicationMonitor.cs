/*
 * Keeps one process-wide monitor that gathers status from registered IMonitorable objects and
 * reports host details. Singleton builds the instance, which registers a built-in monitorable.
 * start binds the instance to the Orb under MARKER, initializes every registered monitorable and
 * subscribes to ApplicationContext's Clock5, after which each clock tick calls update.
 * queryMonitors and querySystemInfo answer queries, and update, queryMonitors and
 * registerMonitorable share the sequence counter. State only moves from idle to running to
 * terminated, and terminate stops the clock callbacks.
 */
using System;
using System.Collections;
using com.objectspace.jgl;

namespace com.renvonix.utils
{
    /// <summary>
    /// Monitor that can supply information about the Executive and running application
    /// </summary>
    public sealed class ApplicationMonitor : IApplicationMonitor, net.IRemote, IExtendedObserver, IAutoSingleton
    {
        #region Statics

        public const string MARKER = "ApplicationMonitor";

        private const int DRIVE_BUFFER_LENGTH = 512;

        /// <summary>
        /// Lifecycle states. start acts only from STATE_IDLE and terminate sets STATE_TERMINATED,
        /// so a terminated instance never runs again.
        /// </summary>
        private const int STATE_IDLE = 0;
        private const int STATE_RUNNING = 1;
        private const int STATE_TERMINATED = 2;

        private static ApplicationMonitor singleton = null;

        #endregion

        #region Fields

        private int state = STATE_IDLE;

        /// <summary>
        /// Shared by update, queryMonitors and registerMonitorable, each of which reads or changes
        /// it under the monitorableMap lock.
        /// </summary>
        private long sequence = 0;
        private readonly EventNotifier notifier = new EventNotifier();

        /// <summary>
        /// Keyed by each monitorable's Identifier, while systemInfoProviderMap maps a provider
        /// identifier to its UnaryFunction.
        /// </summary>
        private readonly HashMap monitorableMap = new HashMap();
        private readonly HashMap systemInfoProviderMap = new HashMap();

        #endregion

        #region Constructors

        /// <summary>
        /// Private to force singleton access
        /// </summary>
        private ApplicationMonitor()
        {
            // The state is still idle here, so the built-in monitorable is stored but not
            // initialized until start runs.
            ApplicationContext.Singleton.registerAutoSingleton(this);

            registerMonitorable(new ExecuteMonitor());
        }

        #endregion


        #region Property 'Singleton'

        public static ApplicationMonitor Singleton
        {
            get
            {
                // Locking on the type means concurrent first accesses build only one instance.
                lock (typeof (ApplicationMonitor))
                {
                    if (singleton == null)
                        singleton = new ApplicationMonitor();

                    return singleton;
                }
            }
        }

        #endregion

        #region Interface 'IExtendedObserver'

        public void update(ExtendedObservable observable, object argument)
        {
            lock (monitorableMap)
            {
                IEnumerator elements = monitorableMap.elements();
                while (elements.MoveNext())
                {
                    IMonitorable monitorable = (IMonitorable) elements.Current;

                    try
                    {
                        // A failing monitorable is reported and the loop goes on, so it stops
                        // neither the others nor the increment below.
                        monitorable.update(sequence);
                    }
                    catch (Exception e)
                    {
                        ApplicationContext.report(e, false, false);
                    }
                }

                // The sequence advances once per tick, after every monitorable has seen the old
                // value.
                sequence++;
            }
        }

        public bool wantUpdate(ExtendedObservable observable, object argument)
        {
            // Only ticks from a Clock while running reach update, so ticks before start or after
            // terminate are ignored.
            return state == STATE_RUNNING && observable is Clock;
        }

        #endregion

        /// <summary>
        /// Blow away all monitoring
        /// </summary>
        public void selfDestruct()
        {
            terminate();
            // Clearing the reference makes the next Singleton access build a fresh idle instance,
            // which registers again with the application context.
            singleton = null;
        }

        /// <summary>
        /// Set the log level - convenience method
        /// </summary>
        public int LogLevel
        {
            set { ApplicationContext.Singleton.LogLevel = value; }
        }

        /// <summary>
        /// Iterate over me to query all registered monitors
        /// </summary>
        /// <param name="lastSequence">The last sequence number seen by the application</param>
        /// <param name="extended">Any monitor specific query information</param>
        /// <returns>MonitorUpdate, or null when not running</returns>
        public MonitorUpdate queryMonitors(long lastSequence, MonitorExtendedQueryInfo extended)
        {
            lock (monitorableMap)
            {
                MonitorUpdate update = null;

                if (state == STATE_RUNNING)
                {
                    // Post-increment: with sequence at 10, the update carries 10 and each
                    // monitorable is queried with newSequence 11. When not running, null is
                    // returned and the sequence is left unchanged.
                    update = new MonitorUpdate(sequence++);
                    IEnumerator elements = monitorableMap.elements();

                    while (elements.MoveNext())
                    {
                        IMonitorable monitorable = (IMonitorable) elements.Current;

                        try
                        {
                            monitorable.query(update, lastSequence, sequence, extended);
                        }
                        catch (Exception e)
                        {
                            ApplicationContext.report(e, false, false);
                        }
                    }
                }

                return update;
            }
        }

        public SystemInfo querySystemInfo()
        {
            string versionText = com.renvonix.os.OSAdapter.Singleton.VersionText;

            // Memory
            windows.MEMORYSTATUS memoryStatus = new windows.MEMORYSTATUS();
            windows.Kernel32.GlobalMemoryStatus(ref memoryStatus);
            // Memory counts above int range are capped at int.MaxValue, because the total is
            // carried as an int.
            int totalPhysicalMemory = (int)Math.Min((ulong)memoryStatus.dwTotalPhys, (ulong)int.MaxValue);

            // Disk drives
            char[] buffer = new char[DRIVE_BUFFER_LENGTH];
            // Windows fills the buffer with null-terminated root paths plus an extra null, and
            // returns the length without that last null. A result at or above the buffer size is
            // the size Windows needs, so parsing is skipped and no drives are listed.
            uint driveStringLength = windows.Kernel32.GetLogicalDriveStrings(DRIVE_BUFFER_LENGTH, buffer);

            com.objectspace.jgl.Array array = new com.objectspace.jgl.Array();
            if (driveStringLength > 0 && driveStringLength < DRIVE_BUFFER_LENGTH)
            {
                int j = 0;
                int start = 0;
                // Splits on nulls. For "C:\", null, "D:\", null, null with length 8, the nulls at
                // 3 and 7 yield "C:\" and "D:\".
                for (long l = driveStringLength; j < l; j++)
                {
                    if (buffer[j] != '\0')
                        continue;

                    int len = j - start;
                    if (len > 0)
                    {
                        string drive = new string(buffer, start, len);
                        windows.DriveType driveType = windows.Kernel32.GetDriveType(drive);

                        // Only for fixed, excludes network, cd, floppy, all others
                        if (driveType == windows.DriveType.DRIVE_FIXED)
                        {
                            ulong freeAvailable = 0, totalBytes = 0, totalFree = 0;
                            windows.Kernel32.GetDiskFreeSpaceEx(drive, ref freeAvailable, ref totalBytes, ref totalFree);
                            array.add(new DiskDriveInfo(drive, totalBytes, totalFree));
                        }
                        
                        // start moves past each null that ends a non-empty entry, ready for the
                        // next root path.
                        start = j + 1;
                    }
                }
            }

            DiskDriveInfo[] driveInfos = new DiskDriveInfo[array.size()];
            array.copyTo(driveInfos);

            int processID = (int) windows.Kernel32.GetCurrentProcessId();

            SystemInfo systemInfo = new SystemInfo(versionText, totalPhysicalMemory, driveInfos, processID);

            lock (systemInfoProviderMap)
            {
                // Each provider is called with a null argument and its result is stored under its
                // identifier. A provider that throws, or returns something that is not
                // ISerializable, is reported and left out.
                ForwardIterator iterator = systemInfoProviderMap.start();
                while (!iterator.atEnd())
                {
                    Pair pair = (Pair) iterator.get();
                    string identifier = (string) pair.first;
                    UnaryFunction unaryFunction = (UnaryFunction) pair.second;

                    try
                    {
                        systemInfo.addExtendedInfo(identifier, (System.Runtime.Serialization.ISerializable)unaryFunction.execute(null));
                    }
                    catch (Exception e)
                    {
                        ApplicationContext.report(e, false, false);
                    }

                    iterator.advance();
                }
            }

            return systemInfo;
        }

        public void registerSystemInfoProvider(string identifier, UnaryFunction provider)
        {
            systemInfoProviderMap.put(identifier, provider);
        }

        public void registerMonitorable(IMonitorable monitorable)
        {
            lock (monitorableMap)
            {
                monitorableMap.put(monitorable.Identifier, monitorable);

                // A monitorable registered while running is initialized at once with the current
                // sequence, as start does for those registered earlier.
                if (state == STATE_RUNNING)
                    monitorable.initialize(sequence);
            }
        }

        public void start()
        {
            lock (this)
            {
                if (state == STATE_IDLE)
                {
                    try
                    {
                        // A bind failure is reported, but the monitor still enters the running
                        // state.
                        net.Orb.Singleton.bind(this, MARKER);
                    }
                    catch (Exception e)
                    {
                        ApplicationContext.report(e, false, false);
                    }

                    state = STATE_RUNNING;
                    IEnumerator elements = monitorableMap.elements();
                    while (elements.MoveNext())
                    {
                        IMonitorable monitorable = (IMonitorable) elements.Current;
                        try
                        {
                            monitorable.initialize(sequence);
                        }
                        catch (Exception e)
                        {
                            ApplicationContext.report(e, false, false);
                        }
                    }

                    // Subscribing last means the first tick reaches the monitorables only after
                    // all of them were initialized.
                    ApplicationContext.Singleton.Clock5.addObserver(this);
                }
            }
        }

        public void terminate()
        {
            lock (this)
            {
                state = STATE_TERMINATED;
                // Removing the observer stops the ticks, and wantUpdate already rejects them once
                // the state is terminated.
                ApplicationContext.Singleton.Clock5.deleteObserver(this);
            }
        }

        /// <summary>
        /// Built-in monitorable registered by the constructor under "Execute". Its initialize,
        /// query and update bodies are empty, so it adds nothing to updates.
        /// </summary>
        private class ExecuteMonitor : IMonitorable
        {
            private const string IDENTIFIER = "Execute";
            private const int HASH_CHECK = 1726062651;

            public string Identifier
            {
                get { return IDENTIFIER; }
            }

            public void initialize(long sequence)
            {
            }

            public void query(MonitorUpdate update, long lastSequence, long newSequence, MonitorExtendedQueryInfo extended)
            {
            }

            public void update(long sequence)
            {
            }
        }
    }
}
