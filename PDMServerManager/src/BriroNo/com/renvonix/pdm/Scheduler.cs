/*
 * Runs scheduled per-vault backups inside the server manager. Each enabled policy gets one
 * BackupTimer that fires at the policy's daily time. When it fires, the timer stops the PDM
 * Windows service if it is running, archives the vault through BackupHelper, and then prunes older
 * archives by the policy's retained days. A shared restart timer polls every five seconds and
 * starts the service again once no timer reports a zip in progress. Service stop and start run as
 * commands on the attached page's UI thread. Call initialize before start or update; selfDestruct
 * tears everything down and clears the singleton, so the next access builds a fresh, uninitialised
 * instance.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.ServiceProcess;
using System.Threading.Tasks;
using System.Timers;
using System.Windows.Forms;


namespace BriroNo.com.renvonix.pdm
{
    public class Scheduler
    {
        /// <summary>
        /// Created lazily by Singleton; selfDestruct sets it back to null.
        /// </summary>
        private static Scheduler singleton;

        /// <summary>
        /// Each timer first fires at the next occurrence of the policy's backup time, then its
        /// interval is reset to the following occurrence in the elapsed handler.
        /// </summary>
        private class BackupTimer: System.Timers.Timer
        {
            private Scheduler enclosingInstance;
            private Guid safeGuid;
            private BackupPolicy backupPolicy;
            /// <summary>
            /// BackupHelper sets this through initBackupIdentifier while an archive is being
            /// written, and backupSafe clears it afterwards, so it doubles as the in-progress
            /// marker read by isBackupInProgress and cancelBackup.
            /// </summary>
            private ZipFileHelper zipFileHelper;

            private PdmSafeInfo safeInfo;
            /// <summary>
            /// Signal time of the current run; the retention pass counts the retained days from it.
            /// </summary>
            private DateTime startDateTime;

            public BackupTimer(Scheduler enclosingInstance, Guid safeGuid, BackupPolicy backupPolicy, double interval): base(interval)
            {
                this.enclosingInstance = enclosingInstance;
                this.safeGuid = safeGuid;
                this.backupPolicy = backupPolicy;
            }
            public Guid SafeGuid
            {
                get
                {
                    return safeGuid;
                }
            }
            public BackupPolicy BackupPolicy
            {
                get
                {
                    return backupPolicy;
                }
            }
            /// <summary>
            /// When true, the elapsed handler leaves the interval alone instead of resetting it to
            /// the next backup time.
            /// </summary>
            public Boolean TimerUpdated { get; set; } = false;

            /// <summary>
            /// Hands the backup to a thread-pool task so the timer's Elapsed thread returns at
            /// once; the returned task is neither awaited nor kept.
            /// </summary>
            public void startBackupTask(DateTime startDateTime)
            {
                this.startDateTime = startDateTime;
                Task.Run(backupSafe);
            }

            /// <summary>
            /// Does nothing unless a zip operation is currently registered through
            /// initBackupIdentifier.
            /// </summary>
            public void cancelBackup()
            {
                if (zipFileHelper != null)
                    zipFileHelper.CancelZipOperation();
            }

            public Boolean isBackupInProgress()
            {
                return zipFileHelper != null && zipFileHelper.ProcessInProgress;
            }

            /// <summary>
            /// The order matters here: the service is stopped and its restart scheduled before
            /// archiving starts, and getSafeInfo must fill the safeInfo field before BackupHelper
            /// is built from it.
            /// </summary>
            private async Task backupSafe()
            {
                enclosingInstance.checkServerStatus();
                getSafeInfo();

                BackupHelper backupHelper = new BackupHelper(safeInfo, ServerUtility.BackupLocation,
                    null, false, initBackupIdentifier);

                await backupHelper.backup();

                // Delete older backup folders if we have exceeded retention policy
                if (zipFileHelper.OperationError == null)
                    processRetentionPolicy();

                // With the helper cleared, isBackupInProgress returns false, which lets the
                // restart timer bring the service back.
                zipFileHelper = null;
            }

            /// <summary>
            /// Keeps at most one archive per retained day, the newest written that day, and deletes
            /// every other archive of this vault in the backup location.
            /// </summary>
            private void processRetentionPolicy()
            {
                try
                {
                    DirectoryInfo backupLocationInfo = new DirectoryInfo(ServerUtility.BackupLocation);
                    if (!backupLocationInfo.Exists)
                        return;

                    // Matches this vault's archives, for example "Backup_Sales_*.AD_PDM_BKP"
                    // for a vault named Sales, and those of a vault named "Sales_East", whose
                    // names hold a further separator after the prefix and are left out below.
                    String searchPattern = ServerConstants.BACKUP_FOLDER_NAME_PREFIX_STR +
                        safeInfo.Name + ServerConstants.BACKUP_FOLDER_SEPARATOR_STR + "*" + 
                        ServerConstants.BACKUP_FILE_EXTENSION;

                    FileInfo[] backupFiles = backupLocationInfo.GetFiles(searchPattern);
                    // Removes names whose part after the prefix still holds a separator. For Sales
                    // the star sits at index 13 (7 for "Backup_", 5 for the name, 1 for the
                    // separator), so Backup_Sales_East_… leaves "East_…" and is dropped. Time
                    // stamps from GetBackupFolderName use only hyphens, so they pass.
                    backupFiles = backupFiles.Where(x => !Path.GetFileNameWithoutExtension(x.Name).Substring(searchPattern.IndexOf('*')).Contains(ServerConstants.BACKUP_FOLDER_SEPARATOR_STR)).ToArray();

                    // Latest in date first
                    backupFiles = backupFiles.OrderByDescending(x => x.LastWriteTime).ToArray();

                    HashSet<DateTime> retainedDays = backupPolicy.getRetainedDays(startDateTime, false);
                    List<FileInfo> retainedList = new List<FileInfo>();
                    for (int j = 0; j < retainedDays.Count; j++)
                    {
                        // Because the list is newest first, the break keeps only the latest
                        // archive of each retained day; earlier ones from that day fall to the
                        // delete loop. If no days are retained, every matching archive is deleted,
                        // including the one just written.
                        DateTime retainedDay = retainedDays.ElementAt(j);
                        foreach (FileInfo file in backupFiles)
                        {
                            DateTime fileDate = file.LastWriteTime;
                            if (fileDate.Year == retainedDay.Year &&
                                fileDate.Month == retainedDay.Month &&
                                fileDate.Date == retainedDay.Date)
                            {
                                retainedList.Add(file);
                                break;
                            }
                        }

                    }

                    foreach (FileInfo file in backupFiles)
                    {
                        if (!retainedList.Contains(file))
                            file.Delete();
                    }                    
                }
                catch (Exception ex)
                {
                    // A failing delete ends the pass and leaves the remaining files in place; the
                    // error is only written to the console.
                    Console.WriteLine(ex);
                }
            }

            /// <summary>
            /// Callback given to BackupHelper so this timer can see and cancel the running zip
            /// operation.
            /// </summary>
            private void initBackupIdentifier(ZipFileHelper zipFileHelper)
            {
                this.zipFileHelper = zipFileHelper;
            }

            /// <summary>
            /// Looks the vault up once per timer and reuses the cached result on later runs.
            /// </summary>
            private PdmSafeInfo getSafeInfo()
            {
                if (safeInfo == null)
                    safeInfo = ServerUtility.GetSafeInfo(safeGuid);
                return safeInfo;
            }

        }

        /// <summary>
        /// Control.Invoke takes a Delegate, so these typed delegates wrap stopServer and
        /// startServer for marshalling onto the page's UI thread.
        /// </summary>
        private delegate void StartServerInvoker(ServerManagementPage homePage);

        private delegate void StopServerInvoker(ServerManagementPage homePage);

        private Scheduler()
        {
            // Private constructor
        }

        public static Scheduler Singleton
        {
            get
            {
                if (!IsClassInitialized)
                    initializeClass();
                return singleton;
            }
        }

        private static void initializeClass()
        {
            // The second null check inside the lock stops two threads that both saw no instance
            // from each creating one.
            lock (typeof(Scheduler))
            {
                if (singleton == null)
                {
                    singleton = new Scheduler();
                }
            }
        }

        private static Boolean IsClassInitialized
        {
            get
            {
                return singleton != null;
            }
        }

        private Scheduler.StopServerInvoker stopServerInvoker;
        private Scheduler.StartServerInvoker startServerInvoker;
        private ServerManagementPage homePage;

        private List<KeyValuePair<Guid, BackupPolicy>> backupPolicies;

        private List<BackupTimer> safeBackupTimers;
        /// <summary>
        /// One day in milliseconds, 86,400,000.
        /// </summary>
        private static double BACKUP_TIMER_INTERVAL = new TimeSpan(1, 0, 0, 0).TotalMilliseconds;

        private System.Timers.Timer serverStartTimer;
        /// <summary>
        /// Five seconds (5,000 ms) between checks for a finished backup before the service is
        /// started again.
        /// </summary>
        private static double SERVER_RESTART_INTERVAL = new TimeSpan(0, 0, 0, 5).TotalMilliseconds;

        /// <summary>
        /// Must run before start or update, because start walks backupPolicies and
        /// scheduleSafeBackup adds to safeBackupTimers.
        /// </summary>
        public virtual void initialize(ServerManagementPage homePage)
        {
            this.homePage = homePage;
            fetchLatestBackupPolicies();
            safeBackupTimers = new List<BackupTimer>();

            // Initialize server start and stop invokers 
            // in case restart server is needed.
            startServerInvoker = startServer;
            stopServerInvoker = stopServer;
        }

        /// <summary>
        /// stop(true) disposes and clears the old timers before start adds new ones, so the list
        /// never holds timers for both the old and new policies.
        /// </summary>
        public virtual void update()
        {
            fetchLatestBackupPolicies();
            // Stop and start again. This restart includes
            // setting backup timers for scheduled postponed events.
            stop(true);
            start();

        }

        public virtual void start()
        {
            foreach (KeyValuePair<Guid, BackupPolicy> backupDetail in backupPolicies)
                scheduleSafeBackup(backupDetail.Key, backupDetail.Value);
        }

        /// <summary>
        /// Cancels any zip in progress and halts every timer. Without disposeTimers the stopped
        /// timers stay in the list, and a later start adds new ones beside them.
        /// </summary>
        public virtual void stop(Boolean disposeTimers = false)
        {
            if (safeBackupTimers != null)
            {
                foreach (BackupTimer safeBackupTimer in safeBackupTimers)
                {
                    safeBackupTimer.cancelBackup();
                    safeBackupTimer.Stop();
                    if (disposeTimers)
                        safeBackupTimer.Dispose();
                }
                if (disposeTimers)
                    safeBackupTimers.Clear();
            }
        }

        /// <summary>
        /// After this the instance cannot schedule again; Singleton hands out a new instance that
        /// needs initialize.
        /// </summary>
        public virtual void selfDestruct()
        {
            if (safeBackupTimers != null)
            {
                foreach (BackupTimer safeBackupTimer in safeBackupTimers)
                    safeBackupTimer.Dispose();
                safeBackupTimers.Clear();
                safeBackupTimers = null;
            }

            if (serverStartTimer != null)
            {
                serverStartTimer.Dispose();
                serverStartTimer = null;
            }

            if (backupPolicies != null)
            {
                backupPolicies.Clear();
                backupPolicies = null;
            }
            
            startServerInvoker = null;
            stopServerInvoker = null;

            singleton = null;
        }

        private void fetchLatestBackupPolicies()
        {
            backupPolicies = ServerUtility.BackupPolicies;
        }

        /// <summary>
        /// Reschedules first and then decides whether to back up. For a 02:00 policy firing at
        /// 02:00:00.050, today's 02:00 is already past, so the next run is tomorrow and the
        /// interval is about 24 h minus 50 ms.
        /// </summary>
        private void backupTimer_Elapsed(System.Object sender, ElapsedEventArgs e)
        {
            BackupTimer safeBackupTimer = sender as BackupTimer;
            if (safeBackupTimer != null)
            {
                if (!safeBackupTimer.TimerUpdated)
                {
                    DateTime localNow = DateTime.Now;
                    DateTime nextBackup = localNow.Date + safeBackupTimer.BackupPolicy.BackupTime;
                    if (nextBackup <= localNow)
                        nextBackup = nextBackup.AddDays(1);
                    // Subtracting in UTC counts real elapsed time, so a daylight-saving change
                    // before the next run still lands on the local backup time.
                    safeBackupTimer.Interval = (nextBackup.ToUniversalTime() - localNow.ToUniversalTime()).TotalMilliseconds;
                }
                DateTime dateTimeNow = e.SignalTime;
                // A TimeSpan of the DateTime's ticks has whole days counted from midnight, so its
                // Hours and Minutes equal the local time of day.
                TimeSpan timeNow = new TimeSpan(dateTimeNow.Ticks);
                TimeSpan backupTime = safeBackupTimer.BackupPolicy.BackupTime;

                // Backs up only when the signal falls in the policy's hour and minute; a timer
                // that fires at any other time just waits for the next interval.
                if (timeNow.Hours == backupTime.Hours && timeNow.Minutes == backupTime.Minutes)
                    safeBackupTimer.startBackupTask(dateTimeNow);
            }
        }

        /// <summary>
        /// Seconds are zeroed for the first run. A 02:00 policy scheduled at 14:00 targets
        /// tomorrow's 02:00, an interval of 12 h (43,200,000 ms). Policies with DoBackup false get
        /// no timer.
        /// </summary>
        private void scheduleSafeBackup(Guid safeGuid, BackupPolicy backupPolicy)
        {
            if (backupPolicy.DoBackup)
            {
                DateTime dateTimeNow = DateTime.Now;
                DateTime backupDateTime = new DateTime(dateTimeNow.Year, dateTimeNow.Month, dateTimeNow.Day,
                    backupPolicy.BackupTime.Hours, backupPolicy.BackupTime.Minutes, 0, 0);
                if (dateTimeNow > backupDateTime)
                    backupDateTime = backupDateTime.AddDays(1);

                double interval = (backupDateTime - dateTimeNow).TotalMilliseconds;

                BackupTimer safeBackupTimer = new BackupTimer(this, safeGuid, backupPolicy, interval);
                safeBackupTimer.Elapsed += backupTimer_Elapsed;
                safeBackupTimers.Add(safeBackupTimer);

                // Go
                safeBackupTimer.Start();
            }
        }

        /// <summary>
        /// A null controller or any status other than Running leaves the service as it is.
        /// </summary>
        private void checkServerStatus()
        {
            // PDM Server must be stopped for a safe backup operation
            ServiceController pdmService = ServerUtility.GetPDMService("WelviZa");
            if (pdmService != null && pdmService.Status == ServiceControllerStatus.Running)
            {
                stopAndScheduleRestartServer();
            }
        }

        /// <summary>
        /// Runs on the backup task's thread, so the stop goes through Invoke, which waits for
        /// stopServer to return on the UI thread. Without an attached page nothing is stopped and
        /// no restart is scheduled. The restart timer is built once and reused, and several backups
        /// starting together share the one running timer.
        /// </summary>
        private void stopAndScheduleRestartServer()
        {
            if (homePage != null)
            {
                // Stop
                if (homePage.InvokeRequired)
                    homePage.Invoke(stopServerInvoker, homePage);
                else
                    stopServer(homePage);

                // Schedule restart
                if (serverStartTimer == null)
                {
                    serverStartTimer = new System.Timers.Timer(SERVER_RESTART_INTERVAL);
                    serverStartTimer.Elapsed += serverRestartTimer_Elapsed;
                }
                if (!serverStartTimer.Enabled)
                    serverStartTimer.Start();
            }
        }

        /// <summary>
        /// Keeps firing every five seconds while any timer reports a backup in progress; it stops
        /// itself only after asking for the service start.
        /// </summary>
        private void serverRestartTimer_Elapsed(System.Object sender, ElapsedEventArgs e)
        {
            Boolean backupInProgress = false;
            foreach (BackupTimer safeBackupTimer in safeBackupTimers)
                if (safeBackupTimer.isBackupInProgress())
                {
                    backupInProgress = true;
                    break;
                }

            if (backupInProgress == false && homePage != null)
            {
                // Start
                if (homePage.InvokeRequired)
                    homePage.Invoke(startServerInvoker, homePage);
                else
                    startServer(homePage);
                serverStartTimer.Stop();
            }
        }

        /// <summary>
        /// If the command reports it is not available, the request is dropped without notice;
        /// startServer follows the same rule.
        /// </summary>
        private void stopServer(ServerManagementPage homePage)
        {
            Command stopServerCommand = CommandFactory.Singleton.newStopServerCommand(homePage);
            if (stopServerCommand.isAvailable())
                stopServerCommand.execute();
        }

        private void startServer(ServerManagementPage homePage)
        {
            Command startServerCommand = CommandFactory.Singleton.newStartServerCommand(homePage);
            if (startServerCommand.isAvailable())
                startServerCommand.execute();
        }


    }
}
