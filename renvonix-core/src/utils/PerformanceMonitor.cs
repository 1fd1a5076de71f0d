/*
 * Samples this process and the machine on each update call and keeps the most recent 100 snapshots
 * as PerformanceEvent objects in a queue, which query filters by sequence number. initialize must
 * run first. It records which fixed drives exist and whether GUI resource counts and the Windows
 * pdh counters can be used; later updates only refresh those drives and only read the enabled
 * sources. Process counters come from a pdh query that createProcessQuery and buildQuery build
 * lazily during update, finding this process's counter instance by matching its ID Process value
 * to the current process id. Pdh handles and the shared counterValue buffer are touched only from
 * update, under the eventQueue lock, while auxiliary counters sit in their own list behind a
 * separate lock.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using com.renvonix.net;
using com.renvonix.os;
using com.renvonix.utils.windows;
using com.objectspace.jgl;

namespace com.renvonix.utils
{
    /// <summary>
    /// Description of PerformanceMonitor
    /// </summary>
    public sealed class PerformanceMonitor : IMonitorable
    {
        /// <summary>
        /// Key under which query hands its event list to MonitorUpdate.setData. Identifier also
        /// returns it.
        /// </summary>
        public const string IDENTIFIER = "PerformanceMonitor";

        /// <summary>
        /// Cap on the event queue. update discards events beyond this count, so memory stays
        /// bounded even when query is called rarely.
        /// </summary>
        private const int MAX_QUEUED_PERFORMANCE_EVENTS = 100;

        // Used with Kernel32.GetLogicalDriveString
        private const int DRIVE_BUFFER_LENGTH = 512;
		
        // Used with PdhGetFormattedCounterValue.
        private const int ERROR_SUCCESS = 0;
        /// <summary>
        /// Of these codes, PDH_INVALID_DATA is tolerated for the processor time read and
        /// PDH_NO_DATA ends an instance search in buildQuery. Any other code that is not success
        /// raises an exception in the methods below.
        /// </summary>
        private static int PDH_INVALID_ARGUMENT = -1073738819;
        private static int PDH_INVALID_DATA = -1073738810;
        private static int PDH_INVALID_HANDLE = -1073738820;
        private static int PDH_NO_DATA = -2147481643;
        private static int PDH_MEMORY_ALLOCATION_FAILURE = -1073738821;
        private static int PDH_CSTATUS_BAD_COUNTERNAME = -1073738816;
        private static int PDH_CSTATUS_NO_COUNTER = -1073738823;
        private static int PDH_CSTATUS_NO_COUNTERNAME = -1073738817;
        private static int PDH_CSTATUS_NO_MACHINE = -2147481648;
        private static int PDH_CSTATUS_NO_OBJECT = -1073738824;
        private static int PDH_FUNCTION_NOT_FOUND = -1073738818;
        /// <summary>
        /// Every formatted read in this class combines PDH_FMT_NOSCALE with PDH_FMT_LONG, asking
        /// pdh for an unscaled 32-bit integer, which IntData then extracts.
        /// </summary>
        private const int PDH_FMT_DOUBLE = 0x00000200;
        private const int PDH_FMT_LARGE = 0x00000400;
        private const int PDH_FMT_LONG = 0x00000100;
        private const int PDH_FMT_NOSCALE = 0x00001000;
        private const int PDH_FMT_1000 = 0x00002000;
		
        /// <summary>
        /// Sequential layout with 8-byte packing puts the 4-byte status first and the 8-byte value
        /// at offset 8, where pdh writes its formatted result.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 8)]
        private class PDH_FMT_COUNTERVALUE
        {
            internal int CStatus;
            internal long data;

            internal int IntData
            {
                // A long-format result sits in the low 32 bits, so the mask keeps only those. For
                // example, data 0x0000000100000005 gives 5.
                get { return (int) (data & 0x00000000FFFFFFFFL); }
            }
        }



        /// <summary>
        /// A named counter whose count is taken from the Counter base. update copies each one into
        /// the current event as a name/value pair.
        /// </summary>
        public class AuxiliaryCounter : Counter
        {
            public readonly string name;

            internal AuxiliaryCounter(string name)
            {
                this.name = name;
            }


            /// <summary>
            /// Equality and hash use the name alone, so lookups such as the indexOf check in
            /// addAuxiliaryCounter treat two counters with the same name as one entry.
            /// </summary>
            public override bool Equals(object that)
            {
                if (!(that is AuxiliaryCounter))
                    return false;
                return ((AuxiliaryCounter) that).name.Equals(name);
            }

            public override int GetHashCode()
            {
                return name.GetHashCode();
            }


            public NameValuePair toNameValuePair()
            {
                // Locks the counter while its name and count are paired, the same lock update
                // reaches through this call while holding eventQueue and auxiliaryCounters.
                lock (this)
                {
                    return new NameValuePair(name, getCount());
                }
            }
        }


        /// <summary>
        /// Guarded by its own lock. addAuxiliaryCounter appends to it and update reads it, and no
        /// method in this class removes entries.
        /// </summary>
        private readonly com.objectspace.jgl.Array auxiliaryCounters = new com.objectspace.jgl.Array();
        /// <summary>
        /// Set by initialize. update and updateProcessCounters read these flags, and a pdh failure
        /// while building the query clears arePerformanceCountersAvailable.
        /// </summary>
        private bool areResourceCountsAvailable;
        private bool arePerformanceCountersAvailable;
        /// <summary>
        /// Output slots for GetDiskFreeSpaceEx, reused for every drive in both initialize and
        /// update.
        /// </summary>
        private ulong freeBytesAvailableOut;
        private ulong totalNumberOfBytesOut;
        private ulong totalNumberOfFreeBytesOut;
        /// <summary>
        /// Running totals from the previous update, used to turn the Orb's lifetime byte counts
        /// into per-update deltas.
        /// </summary>
        private long lastBytesRead;
        private long lastBytesWritten;
        /// <summary>
        /// Holds the retained snapshots, oldest first, and also serves as the lock for sequence and
        /// for all state read or written during update.
        /// </summary>
        private com.objectspace.jgl.Queue eventQueue = new Queue();
        /// <summary>
        /// Filled in place by getGuiResourceInUseCounts. Element 0 becomes gdiResourceCount and
        /// element 1 becomes userResourceCount in each event.
        /// </summary>
        private long[] resourceCounts = new long[2];
        private long sequence;
        /// <summary>
        /// Fixed set of fixed drives found by initialize; empty until then. update replaces each
        /// entry with a fresh DiskDriveInfo.
        /// </summary>
        private DiskDriveInfo[] diskDriveInfo = new DiskDriveInfo[0];
        /// <summary>
        /// Single buffer reused by every PdhGetFormattedCounterValue call, so each result must be
        /// copied out before the next call.
        /// </summary>
        private PDH_FMT_COUNTERVALUE counterValue;
		
        /// <summary>
        /// Either all zero, meaning no query exists, or all set together by buildQuery.
        /// destroyProcessQuery clears them together.
        /// </summary>
        private IntPtr hProcessQuery;
        private IntPtr hProcessPidCounter;
        private IntPtr hProcessPercentProcessorTimeCounter;
        private IntPtr hProcessHandleCounter;
        private IntPtr hProcessThreadCounter;
        private IntPtr hProcessWorkingSetCounter;
        private IntPtr hProcessWorkingSetPeakCounter;
		
        /// <summary>
        /// Most recent pdh readings, copied into every event. They drop to 0 whenever the query is
        /// torn down.
        /// </summary>
        private int currentProcessPercentProcessorTime;
        private int currentProcessHandleCount;
        private int currentProcessThreadCount;
        private int currentProcessWorkingSet;
        private int currentProcessWorkingSetPeak;
        
        
        public PerformanceMonitor()
        {
            this.counterValue = new PDH_FMT_COUNTERVALUE();
        }
		
        public string Identifier
        {
            get
            {
                return IDENTIFIER;
            }
        }

        public PerformanceEvent LastPerformanceEvent
        {
            get
            {
                // Events are pushed at the back, so back() is the newest snapshot. The result is
                // null before the first update.
                lock (eventQueue)
                {
                    return eventQueue.isEmpty() ? null : (PerformanceEvent)eventQueue.back();
                }
            }
        }

        private bool PerformanceMonitorSupported
        {
            get
            {
                // Returns true, so the pdh probe in initialize always runs.
                return true;
            }
        }

        /// <summary>
        /// Probes the optional data sources once. Every failure is caught, so the monitor is left
        /// with whatever flags and drives were set before the error.
        /// </summary>
        public void initialize(long sequence)
        {
            try
            {
                lock (eventQueue)
                {
                    this.sequence = sequence;
                }

                try
                {
                    // A fresh zeroed array is made first. If the OS call throws, the flag stays
                    // false, update never refreshes the counts, and events carry whatever the
                    // array holds.
                    resourceCounts = new long[2];
                    OSAdapter.Singleton.getGuiResourceInUseCounts(resourceCounts);
                    areResourceCountsAvailable = true;
                }
                catch (Exception e)
                {
                    // ignore
                    areResourceCountsAvailable = false;
                }

                // find available disk drives and get initial free space
                char[] buffer = new char[DRIVE_BUFFER_LENGTH];
                // The call fills the buffer with null-terminated root strings, such as "C:\" then
                // "D:\", and returns the character count without the final null.
                uint rv = Kernel32.GetLogicalDriveStrings(DRIVE_BUFFER_LENGTH, buffer);
                com.objectspace.jgl.Array diskDriveList = new com.objectspace.jgl.Array();
                // A result of 0 means failure, and a result of DRIVE_BUFFER_LENGTH or more means
                // the buffer was too small. In both cases no drives are recorded.
                if (rv > 0 && rv < DRIVE_BUFFER_LENGTH)
                {
                    int i = 0;
                    int j = 0;
                    for (; i < rv; i++)
                    {
                        // Each null ends one name that starts at j. For "C:\\0D:\\0" with rv 8,
                        // nulls at 3 and 7 yield "C:\" and "D:\".
                        if (buffer[i] == '\u0000')
                        {
                            int len = i - j;
                            if (len > 0)
                            {
                                string driveName = new string(buffer, j, len);
                                // Only fixed drives are kept. Their initial total and free byte
                                // counts are recorded here.
                                if (Kernel32.GetDriveType(driveName) == DriveType.FIXED)
                                {
                                    Kernel32.GetDiskFreeSpaceEx(driveName, ref freeBytesAvailableOut, ref totalNumberOfBytesOut,
                                        ref totalNumberOfFreeBytesOut);
                                    diskDriveList.add(new DiskDriveInfo(driveName, totalNumberOfBytesOut, totalNumberOfFreeBytesOut));
                                }
                            }
                            // The next name starts just after this null.
                            j = i + 1;
                        }
                    }
                }
                // Copies the list into a plain array sized to the drive count, which update later
                // walks by index.
                diskDriveInfo = new DiskDriveInfo[diskDriveList.size()];
				
                com.objectspace.jgl.Array diskDriveProps = diskDriveList;
                diskDriveProps.copyTo(diskDriveInfo);

                // Test the use of performance counters
                try
                {
                    if (PerformanceMonitorSupported)
                    {
                        // If we can open a query then performance counters are available.
                        IntPtr hQuery = IntPtr.Zero;
                        // Opening and closing a throwaway query checks that pdh can be called at
                        // all. The flag depends on whether the call throws, not on the code it
                        // returns.
                        int errorCode = PdhOpenQuery(null, 0, out hQuery);
                        if (errorCode == ERROR_SUCCESS)
                        {
                            PdhCloseQuery(hQuery);
                        }
                        arePerformanceCountersAvailable = true;
                    }
                }
                catch (Exception e)
                {
                    arePerformanceCountersAvailable = false;
                }

                Debug.WriteLine("PerformanceMonitor.initialize() ok");
            }
            catch (Exception e)
            {
                // Logged only. Construction and later updates continue with the defaults.
                Debug.WriteLine("Exception, PerformanceMonitor.initialize: " + e);
            }
        }


        /// <summary>
        /// Hands the caller every retained event newer than lastSequence, then records newSequence.
        /// For example, with queued sequences 5, 6 and 7 and lastSequence 6, only event 7 is
        /// passed.
        /// </summary>
        public void query(MonitorUpdate update, long lastSequence, long newSequence, MonitorExtendedQueryInfo extended)
        {
            com.objectspace.jgl.Array updates = new com.objectspace.jgl.Array();
            lock (eventQueue)
            {
                System.Collections.IEnumerator it = eventQueue.elements();
                while (it.MoveNext())
                {
                    PerformanceEvent performanceEvent = (PerformanceEvent)it.Current;
                    if (performanceEvent.sequence > lastSequence)
                    {
                        updates.add(performanceEvent);
                    }
                }
                // Stored under the same lock as the scan, so an update cannot interleave between
                // reading events and advancing the sequence.
                sequence = newSequence;
            }
            // Called after the lock is released. updates is a new array, so the receiver can keep
            // it while the queue keeps changing.
            update.setData(IDENTIFIER, updates);
        }


        /// <summary>
        /// Takes one snapshot stamped with sequence and appends it to the queue. The whole sample
        /// runs under the eventQueue lock, which also serializes all pdh work.
        /// </summary>
        public void update(long sequence)
        {
            lock (eventQueue)
            {
                this.sequence = sequence;

                // Passing false reads the managed heap size without forcing a collection. Free
                // memory is reported as 0 in every event.
                long vmTotalMemory = GC.GetTotalMemory(false);
                long vmFreeMemory = 0;

                long networkInCount = 0;
                long networkOutCount = 0;
                // Deltas since the previous update. For example, totals of 1000 and then 1500 give
                // 500. The first update after the Orb initializes reports the full total, because
                // the baselines start at 0.
                if (Orb.ClassInitialized)
                {
                    long bytesRead = Orb.Singleton.TotalBytesReceived;
                    networkInCount = bytesRead - lastBytesRead;
                    lastBytesRead = bytesRead;

                    long bytesWritten = Orb.Singleton.TotalBytesSent;
                    networkOutCount = bytesWritten - lastBytesWritten;
                    lastBytesWritten = bytesWritten;
                }

                int threadPoolThreadCount = ThreadPool.TotalActiveThreadCount;
				
                // Refreshed in place. If initialize found the counts unavailable, the values are
                // never refreshed.
                if (areResourceCountsAvailable)
                    OSAdapter.Singleton.getGuiResourceInUseCounts(resourceCounts);

                // update disk state
                for (int i = 0; i < diskDriveInfo.Length; i++)
                {
                    // Each drive gets a new DiskDriveInfo rather than being changed, so drive
                    // arrays cloned into earlier events keep their older objects.
                    Kernel32.GetDiskFreeSpaceEx(diskDriveInfo[i].rootDirectory, ref freeBytesAvailableOut, ref totalNumberOfBytesOut, ref totalNumberOfFreeBytesOut);
                    diskDriveInfo[i] = new DiskDriveInfo(diskDriveInfo[i].rootDirectory, totalNumberOfBytesOut, totalNumberOfFreeBytesOut);
                }
				
                // On failure this resets the current process values to 0, so this event and any
                // later events report zeros until a query is rebuilt.
                if (arePerformanceCountersAvailable)
                {
                    updateProcessCounters();
                }
				
                NameValuePair[] auxCountersStatistics = null;
                // Lock order here is eventQueue, then auxiliaryCounters, then each counter.
                // addAuxiliaryCounter takes only the list lock, so the order cannot invert.
                lock (auxiliaryCounters)
                {
                    auxCountersStatistics = new NameValuePair[auxiliaryCounters.size()];
                    for (int i = 0; i < auxCountersStatistics.Length; i++)
                    {
                        AuxiliaryCounter counter = (AuxiliaryCounter)auxiliaryCounters.at(i);
                        auxCountersStatistics[i] = counter.toNameValuePair();
                    }
                }

                // The drive array is cloned so the next update's replacements do not show up in
                // this stored event.
                eventQueue.push(new PerformanceEvent(sequence, threadPoolThreadCount, vmTotalMemory,
                    vmFreeMemory, networkInCount, networkOutCount,
                    resourceCounts[0], resourceCounts[1], (DiskDriveInfo[]) diskDriveInfo.Clone(),
                    currentProcessPercentProcessorTime, currentProcessHandleCount, currentProcessThreadCount,
                    currentProcessWorkingSet, currentProcessWorkingSetPeak, auxCountersStatistics));
                // As a FIFO queue, pop discards the oldest events until at most
                // MAX_QUEUED_PERFORMANCE_EVENTS remain.
                while (eventQueue.size() > MAX_QUEUED_PERFORMANCE_EVENTS)
                {
                    eventQueue.pop();
                }
            }
        }
		
        /// <summary>
        /// Registers a counter under a unique name by appending a number when the name is already
        /// taken. With "req" and "req1" present, "req" returns a new counter named "req2". Names
        /// are never reused because entries are not removed.
        /// </summary>
        public AuxiliaryCounter addAuxiliaryCounter(string name)
        {
            AuxiliaryCounter counter = null;
            lock (auxiliaryCounters)
            {
                for (int i = 0; true; i++)
                {
                    counter = new AuxiliaryCounter(i == 0 ? name : name + i);
                    if (auxiliaryCounters.indexOf(counter) == -1)
                    {
                        auxiliaryCounters.add(counter);
                        break;
                    }
                }
            }
            return counter;
        }
		
        /// <summary>
        /// Reads the five process counters into the current fields, building the pdh query on first
        /// use. Any exception tears the query down, so the next update starts again.
        /// </summary>
        private void updateProcessCounters()
        {
            try
            {
                int errorCode = 0;
				
                // Cope with the fact that .NET apps can change process names at any
                // time.
                for (int i = 0; i < 3; i++)
                {
                    // Built lazily, so the first update after a teardown pays for the instance
                    // search.
                    if (hProcessQuery == IntPtr.Zero)
                        createProcessQuery();
					
                    errorCode = PdhCollectQueryData(hProcessQuery);
                    if (errorCode != ERROR_SUCCESS)
                        throw new Exception("PdhCollectQueryData");
					
                    // Collecting refreshes all counters in the query. The ID Process counter then
                    // shows whether the instance still belongs to this process.
                    errorCode = PdhGetFormattedCounterValue(hProcessPidCounter, PDH_FMT_NOSCALE | PDH_FMT_LONG, null, counterValue);
                    if (errorCode != ERROR_SUCCESS)
                        throw new Exception("PdhGetFormattedCounterValue");

                    // On a match the query is used as is. Otherwise it is rebuilt and checked
                    // again, up to three times in all.
                    if (counterValue.IntData == (int)Kernel32.GetCurrentProcessId())
                        break;
					
                    destroyProcessQuery();
                    createProcessQuery();
                }
				
                // Very unlikely.  Someone changed the application name while we were testing.
                if (hProcessQuery == IntPtr.Zero)
                {
                    // With no query handle left, counters are turned off for later updates as
                    // well.
                    arePerformanceCountersAvailable = false;
                    return;
                }
				
                // Processor time is a rate counter that can lack a valid value until two samples
                // exist, so PDH_INVALID_DATA is accepted here and not thrown.
                errorCode = PdhGetFormattedCounterValue(hProcessPercentProcessorTimeCounter, PDH_FMT_NOSCALE | PDH_FMT_LONG, null, counterValue);
                if (errorCode == PDH_INVALID_DATA)
                    errorCode = 0;
                if (errorCode != ERROR_SUCCESS)
                    throw new Exception("PdhGetFormattedCounterValue");
                // Each read overwrites the shared counterValue, so its IntData is copied into a
                // field before the next call.
                currentProcessPercentProcessorTime = counterValue.IntData;
				
                errorCode = PdhGetFormattedCounterValue(hProcessHandleCounter, PDH_FMT_NOSCALE | PDH_FMT_LONG, null, counterValue);
                if (errorCode != ERROR_SUCCESS)
                    throw new Exception("PdhGetFormattedCounterValue");
                currentProcessHandleCount = counterValue.IntData;
				
                errorCode = PdhGetFormattedCounterValue(hProcessThreadCounter, PDH_FMT_NOSCALE | PDH_FMT_LONG, null, counterValue);
                if (errorCode != ERROR_SUCCESS)
                    throw new Exception("PdhGetFormattedCounterValue");
                currentProcessThreadCount = counterValue.IntData;
				
                errorCode = PdhGetFormattedCounterValue(hProcessWorkingSetCounter, PDH_FMT_NOSCALE | PDH_FMT_LONG, null, counterValue);
                if (errorCode != ERROR_SUCCESS)
                    throw new Exception("PdhGetFormattedCounterValue");
                currentProcessWorkingSet = counterValue.IntData;
				
                errorCode = PdhGetFormattedCounterValue(hProcessWorkingSetPeakCounter, PDH_FMT_NOSCALE | PDH_FMT_LONG, null, counterValue);
                if (errorCode != ERROR_SUCCESS)
                    throw new Exception("PdhGetFormattedCounterValue");
                currentProcessWorkingSetPeak = counterValue.IntData;
            }
            catch (Exception e)
            {
                // Clears handles and readings. The exception is not rethrown, so update still
                // pushes an event, with zeros for these values.
                destroyProcessQuery();
            }
        }
		
        /// <summary>
        /// Finds this executable's base name and builds the pdh query for it. It returns true or
        /// throws, and on any failure it closes whatever it opened.
        /// </summary>
        private bool createProcessQuery()
        {
            IntPtr bufferPtr = IntPtr.Zero;
			
            try
            {
                // get process name without extension ("app" not "app.exe")
                IntPtr hProcess = Kernel32.GetCurrentProcess();
                IntPtr hModule = Kernel32.GetModuleHandle(null);
                // 80 characters are allocated as 160 bytes, and the size is passed to
                // GetModuleBaseName in characters, matching its Unicode entry point.
                int bufferLength = 10*8;
                bufferPtr = Marshal.AllocHGlobal(bufferLength * sizeof(char));
                if (GetModuleBaseName(hProcess, hModule, bufferPtr, bufferLength) == 0)
                {
                    throw new Exception("GetModuleBaseName");
                }
                // Reads up to the null terminator and lowercases the name, such as "app.exe",
                // before it is used in counter paths.
                string processName = Marshal.PtrToStringAuto(bufferPtr).ToLower();

				
                // performance counters only support 15 chars
                string processName1 = processName;
                // First candidate: a name over 15 characters is cut to 15, and the extension is
                // not stripped. For example, "myapplicationhost.exe" becomes "myapplicationho".
                // Shorter names lose ".exe", so "app.exe" becomes "app".
                if (processName1.Length > 15)
                {
                    processName1 = processName1.Substring(0, 15);
                }
                else if (processName1.EndsWith(".exe"))
                {
                    processName1 = processName1.Substring(0, processName1.Length - 4);
                }
                // If no instance answers, the query is closed and the full name minus ".exe" is
                // tried instead, such as "myapplicationhost".
                if (!buildQuery(processName1))
                {
                    destroyProcessQuery();
                    // try alternate process name
                    processName1 = processName;
                    if (processName1.EndsWith(".exe"))
                    {
                        processName1 = processName1.Substring(0, processName1.Length - 4);
                    }
                    if (!buildQuery(processName1))
                    {
                        // Both names failed, so pdh is switched off for every later update before
                        // the exception is thrown.
                        arePerformanceCountersAvailable = false;
                        throw new Exception("Unable to initialize performance counters.");
                    }
                }
            }
            catch (Exception e)
            {
                // Any handle opened so far is closed before the exception goes on to
                // updateProcessCounters.
                destroyProcessQuery();
                throw e;
            }
            finally
            {
                // Runs on success and failure alike. Freeing IntPtr.Zero, when allocation never
                // happened, does nothing.
                Marshal.FreeHGlobal(bufferPtr);
            }
			
            return true;
        }
	
        /// <summary>
        /// Walks the instance names name, name#1, name#2 and so on until the instance's ID Process
        /// equals this process id. It then adds the remaining counters and publishes the handles.
        /// It returns false when pdh reports no data and throws on other errors; the index has no
        /// upper bound.
        /// </summary>
        private bool buildQuery(string name)
        {
            for (int instanceIndex = 0; true; instanceIndex++)
            {
                // Open a query and add the process id counter to it, then collect some data
                // so we can start reading our process id.
                IntPtr hQuery = IntPtr.Zero;
                // Each attempt opens a new query and stores it in hProcessQuery at once, so a
                // caller's destroyProcessQuery can close it if a later step throws.
                int errorCode = PdhOpenQuery(null, 0, out hQuery);
                if (errorCode != ERROR_SUCCESS)
                {
                    throw new Exception("PdhOpenQuery");
                }
                hProcessQuery = hQuery;


                // For index 0 the path is "\Process(app)\ID Process"; for index 2 it is
                // "\Process(app#2)\ID Process".
                string fullCounterPath = "\\Process(" + name;
                if (instanceIndex != 0)
                {
                    fullCounterPath += "#" + instanceIndex;
                }
                fullCounterPath += ")\\ID Process";


                IntPtr hCounter = IntPtr.Zero;
                errorCode = PdhAddCounter(hProcessQuery, fullCounterPath, 0, out hCounter);
                if (errorCode != ERROR_SUCCESS)
                {
                    throw new Exception("PdhAddCounter");
                }
                errorCode = PdhCollectQueryData(hProcessQuery);
                // No data for this instance ends the search with false, which lets
                // createProcessQuery try its other name.
                if (errorCode == PDH_NO_DATA)
                {
                    // ugly, ugly bug in C#.NET - it can't clean up after itself.  Exception:
                    // "Cannot open process object Visual C# Express Edition\thread; it does not \
                    // appear to have an adequate set of counter."
                    //      - Actually these must be bugs in the operating system that the performance
                    //        monitor tool simply works around.
                    //      - Since discovering this we've modified the code to cope with the
                    //        possibility of several of its instances with different index numbers.
                    return false;
                }
                if (errorCode != ERROR_SUCCESS)
                {
                    throw new Exception("PdhCollectQueryData");
                }


                // Reads the process id of this instance, the only way to tell apart several
                // processes that share a name.
                errorCode = PdhGetFormattedCounterValue(hCounter, PDH_FMT_NOSCALE | PDH_FMT_LONG, null, counterValue);
                if (errorCode != ERROR_SUCCESS)
                {
                    throw new Exception("PdhGetFormattedCounterValue");
                }

                // did we pick the correct process?  (handles two apps with the same name problem)
                if (counterValue.IntData == (int)Kernel32.GetCurrentProcessId())
                {
                    // Add the counters for our process.

                    // handle counter
                    fullCounterPath = "\\Process(" + name;
                    // Each remaining counter uses the same name and #index suffix as the matched
                    // ID Process path, so all of them describe this process.
                    if (instanceIndex != 0)
                    {
                        fullCounterPath += "#" + instanceIndex;
                    }
                    fullCounterPath += ")\\Handle Count";

                    IntPtr hHandleCounter = IntPtr.Zero;
                    errorCode = PdhAddCounter(hProcessQuery, fullCounterPath, 0, out hHandleCounter);
                    if (errorCode != ERROR_SUCCESS)
                    {
                        throw new Exception("PdhAddCounter");
                    }

                    // percent processor time counter
                    fullCounterPath = "\\Process(" + name;
                    if (instanceIndex != 0)
                    {
                        fullCounterPath += "#" + instanceIndex;
                    }
                    fullCounterPath += ")\\% Processor Time";

                    IntPtr hPercentProcessorTimeCounter = IntPtr.Zero;
                    errorCode = PdhAddCounter(hProcessQuery, fullCounterPath, 0, out hPercentProcessorTimeCounter);
                    if (errorCode != ERROR_SUCCESS)
                    {
                        throw new Exception("PdhAddCounter");
                    }

                    // thread count counter
                    fullCounterPath = "\\Process(" + name;
                    if (instanceIndex != 0)
                    {
                        fullCounterPath += "#" + instanceIndex;
                    }
                    fullCounterPath += ")\\Thread Count";

                    IntPtr hThreadCounter = IntPtr.Zero;
                    errorCode = PdhAddCounter(hProcessQuery, fullCounterPath, 0, out hThreadCounter);
                    if (errorCode != ERROR_SUCCESS)
                    {
                        throw new Exception("PdhAddCounter");
                    }

                    // working set counter
                    fullCounterPath = "\\Process(" + name;
                    if (instanceIndex != 0)
                    {
                        fullCounterPath += "#" + instanceIndex;
                    }
                    fullCounterPath += ")\\Working Set";

                    IntPtr hWorkingSetCounter = IntPtr.Zero;
                    errorCode = PdhAddCounter(hProcessQuery, fullCounterPath, 0, out hWorkingSetCounter);
                    if (errorCode != ERROR_SUCCESS)
                    {
                        throw new Exception("PdhAddCounter");
                    }

                    // working set peak counter
                    fullCounterPath = "\\Process(" + name;
                    if (instanceIndex != 0)
                    {
                        fullCounterPath += "#" + instanceIndex;
                    }
                    fullCounterPath += ")\\Working Set Peak";

                    IntPtr hWorkingSetPeakCounter = IntPtr.Zero;
                    errorCode = PdhAddCounter(hProcessQuery, fullCounterPath, 0, out hWorkingSetPeakCounter);
                    if (errorCode != ERROR_SUCCESS)
                    {
                        throw new Exception("PdhAddCounter");
                    }

                    // The fields are assigned only after all five counters were added, so
                    // updateProcessCounters never sees a partly built set.
                    hProcessPidCounter = hCounter;
                    hProcessHandleCounter = hHandleCounter;
                    hProcessPercentProcessorTimeCounter = hPercentProcessorTimeCounter;
                    hProcessThreadCounter = hThreadCounter;
                    hProcessWorkingSetCounter = hWorkingSetCounter;
                    hProcessWorkingSetPeakCounter = hWorkingSetPeakCounter;

                    break;
                }
                else // We got the wrong process, try again.
                {
                    // Another process owns this instance, so the next index is tried.
                    continue;
                }
            }
            return true;
        }

        /// <summary>
        /// Native entry points. The Unicode charset selects the wide-character versions of these
        /// psapi and pdh functions.
        /// </summary>
        [DllImport("psapi", SetLastError = true, CharSet = CharSet.Unicode, EntryPoint = "GetModuleBaseName")]
        private static extern int GetModuleBaseName(IntPtr hProcess, IntPtr hModule, IntPtr lpBaseName,
            int size);
        [DllImport("pdh", SetLastError = true, CharSet = CharSet.Unicode, EntryPoint = "PdhAddCounter")]
        private static extern int PdhAddCounter(IntPtr hQuery, string szFullCounterPath, int dwUserData,
            out IntPtr phCounter);
        [DllImport("pdh", SetLastError = true, CharSet = CharSet.Unicode, EntryPoint = "PdhCloseQuery")]
        private static extern int PdhCloseQuery(IntPtr hQuery);
        [DllImport("pdh", SetLastError = true, CharSet = CharSet.Unicode, EntryPoint = "PdhCollectQueryData")]
        private static extern int PdhCollectQueryData(IntPtr hQuery);
        /// <summary>
        /// lpdwType is passed as null, so the counter type is not returned. The result is written
        /// into the shared counterValue object.
        /// </summary>
        [DllImport("pdh", SetLastError = true, CharSet = CharSet.Unicode, EntryPoint = "PdhGetFormattedCounterValue")]
        private static extern int PdhGetFormattedCounterValue(IntPtr hCounter, int dwFormat,
            int[] lpdwType, PDH_FMT_COUNTERVALUE pFormattedData);
        [DllImport("pdh", SetLastError = true, CharSet = CharSet.Unicode, EntryPoint = "PdhOpenQuery")]
        private static extern int PdhOpenQuery(string szDataSource, int dwUserData, out IntPtr phQuery);

    
        /// <summary>
        /// Closes the query, which also releases the counters added to it, then zeroes every handle
        /// and reading. It may be called repeatedly; with no open query it only clears fields.
        /// </summary>
        private void destroyProcessQuery()
        {
            if (hProcessQuery != IntPtr.Zero)
            {
                int errorCode = PdhCloseQuery(hProcessQuery);
                if (errorCode != ERROR_SUCCESS)
                {
                    // A failed close is logged only. The fields are cleared anyway, so the next
                    // update builds a new query.
                    Console.WriteLine("PdhCloseQuery failed, errorCode = "+errorCode);
                }
            }
            hProcessQuery = IntPtr.Zero;
            hProcessPidCounter = IntPtr.Zero;
            hProcessPercentProcessorTimeCounter = IntPtr.Zero;
            hProcessHandleCounter = IntPtr.Zero;
            hProcessThreadCounter = IntPtr.Zero;
            hProcessWorkingSetCounter = IntPtr.Zero;
            hProcessWorkingSetPeakCounter = IntPtr.Zero;
            // Zeroed so that events after a teardown show 0 instead of stale readings.
            currentProcessPercentProcessorTime = 0;
            currentProcessHandleCount = 0;
            currentProcessThreadCount = 0;
            currentProcessWorkingSet = 0;
            currentProcessWorkingSetPeak = 0;
        }
    }
}
