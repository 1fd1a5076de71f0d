/*
 * Builds and describes the commands of a Windows Forms manager for one Windows service, found by
 * the name "WelviZa", and for the safes listed in a server manifest. A lazily created single
 * CommandFactory maps command types to localized menu captions and hands out new command objects,
 * each given the ServerManagementPage that owns it. Each command pairs an isAvailable check with
 * an execute step. For most commands the check depends on whether the service exists and on its
 * current status. Execute runs batch files or sc through cmd, starts or stops the service,
 * rewrites configuration or manifest files, or opens a dialog page. Safe commands act on a
 * SafeInfo value set through its property, and the two state toggles report their outcome through
 * onSuccess, onFailure and onError hooks.
 */
using System;using System.Collections.Generic;using System.Diagnostics;using System.IO;using System.Linq;using System.Runtime.InteropServices;using System.ServiceProcess;using System.Threading.Tasks;using System.Windows.Forms;using System.Net.NetworkInformation;using BriroNo.com.renvonix.resources;
namespace BriroNo.com.renvonix.pdm {
    /// <summary>
    /// Creates commands for a ServerManagementPage and supplies their menu captions; the
    /// constructor is private, so Singleton is the only way to get an instance.
    /// </summary>
    public class CommandFactory {
        /// <summary>
        /// The one instance handed out by Singleton; it stays null until the property is first
        /// read.
        /// </summary>
        private static CommandFactory singleton;

        /// <summary>
        /// Maps each registered command class to its caption from Language. Types not added in the
        /// constructor, such as ScheduleBackupCommand, HelpCommand and AboutProgramCommand, have no
        /// entry.
        /// </summary>
        private Dictionary<Type, String> commandToMenuText;

        /// <summary>
        /// Captions are copied from Language once, when the singleton is built, so later changes to
        /// those Language values do not reach this table.
        /// </summary>
        private CommandFactory() {
            // Dictionary.Add throws on a duplicate key, so each command type can be registered
            // only once below.
            commandToMenuText = new Dictionary<Type, string>();
            #region Commands       
            commandToMenuText.Add(typeof(CheckAndCreateServiceCommand), Language.CMD_CREATE_SERVICE_TITLE);
            commandToMenuText.Add(typeof(DeleteServiceCommand), Language.CMD_DELETE_SERVICE_TITLE);
            commandToMenuText.Add(typeof(CheckAndUpdateJSONConfigCommand), Language.CMD_UPDATE_CONFIGURATION);
            commandToMenuText.Add(typeof(ChangeDataLocationCommand), Language.CMD_CHANGE_DATA_LOCATION);
            commandToMenuText.Add(typeof(ValidateDataFolderCommand), Language.CMD_VALIDATE_DATA_FOLDER);
            commandToMenuText.Add(typeof(ValidatePortNumberCommand), Language.CMD_VALIDATE_PORT_NUMBER);
            commandToMenuText.Add(typeof(StartServerCommand), Language.CMD_START_SERVER);
            commandToMenuText.Add(typeof(StopServerCommand), Language.CMD_STOP_SERVER);
            commandToMenuText.Add(typeof(ReStartServerCommand), Language.CMD_RESTART_SERVER);
            commandToMenuText.Add(typeof(CreateNewSafeCommand), Language.CMD_CREATE_NEW_SAFE);
            commandToMenuText.Add(typeof(DeactivateSafeCommand), Language.CMD_DEACTIVATE_SAFE);
            commandToMenuText.Add(typeof(ReactivateSafeCommand), Language.CMD_REACTIVATE_SAFE);
            commandToMenuText.Add(typeof(DeleteSafeCommand), Language.CMD_DELETE_SAFE);
            commandToMenuText.Add(typeof(BackupNowCommand), Language.CMD_BACKUP_NOW);
            commandToMenuText.Add(typeof(RestoreSafeCommand), Language.CMD_RESTORE_SAFE);
            // This entry takes its caption from the backup location page title rather than from a
            // CMD_ string.
            commandToMenuText.Add(typeof(BackupLocationCommand), Language.BACKUP_LOCATION_PAGE_TITLE);
            commandToMenuText.Add(typeof(ChangeLanguageCommand), Language.CMD_CHANGE_LANGUAGE);
            commandToMenuText.Add(typeof(ExportMetadataCommand), Language.CMD_EXPORT_METADATA);
            #endregion Commands
        }

        /// <param name="command"></param>
        /// <returns></returns>
        public String getCommandMenuText(Command command) {
            // The lookup uses the runtime type of the command, so each concrete class needs its
            // own entry. A command from newHelpCommand, for example, makes the indexer throw
            // KeyNotFoundException, and a null command throws NullReferenceException.
            return commandToMenuText[command.GetType()];
        }

        public static CommandFactory Singleton {
            get {
                // The instance, and with it the caption table, is built on the first read; later
                // reads return the same object.
                if(singleton == null) {
                    singleton = new CommandFactory();
                }
                return singleton;
            }
        }

        /// <param name="owner"></param>
        /// <returns></returns>
        public Command newCheckAndCreateServiceCommand(ServerManagementPage owner) {
            return new CheckAndCreateServiceCommand(owner);
        }

        /// <param name="owner"></param>
        /// <returns></returns>
        public Command newDeleteServiceCommand(ServerManagementPage owner) {
            return new DeleteServiceCommand(owner);
        }

        /// <param name="owner"></param>
        /// <returns></returns>
        public Command newCheckAndUpdateJSONConfigCommand(ServerManagementPage owner) {
            return new CheckAndUpdateJSONConfigCommand(owner);
        }

        /// <param name="owner"></param>
        /// <returns></returns>
        public Command newChangeDataLocationCommand(ServerManagementPage owner) {
            return new ChangeDataLocationCommand(owner);
        }

        /// <param name="owner"></param>
        /// <returns></returns>
        public Command newValidateDataFolderCommand(ServerManagementPage owner) {
            return new ValidateDataFolderCommand(owner);
        }

        /// <param name="owner"></param>
        /// <returns></returns>
        public Command newValidatePortNumberCommand(ServerManagementPage owner) {
            return new ValidatePortNumberCommand(owner);
        }

        /// <param name="owner"></param>
        /// <returns></returns>
        public Command newStartServerCommand(ServerManagementPage owner) {
            return new StartServerCommand(owner);
        }

        /// <param name="owner"></param>
        /// <returns></returns>
        public Command newStopServerCommand(ServerManagementPage owner) {
            return new StopServerCommand(owner);
        }

        /// <param name="owner"></param>
        /// <returns></returns>
        public Command newReStartServerCommand(ServerManagementPage owner) {
            return new ReStartServerCommand(owner);
        }

        /// <param name="owner"></param>
        /// <returns></returns>
        public Command newCreateNewSafeCommand(ServerManagementPage owner) {
            return new CreateNewSafeCommand(owner);
        }

        /// <param name="owner"></param>
        /// <returns></returns>
        public Command newDeactivateSafeCommand(ServerManagementPage owner) {
            // The deactivate command is always built with the InActive target state, so the state
            // written to the manifest is fixed here and not chosen by the caller.
            return new DeactivateSafeCommand(owner, SafeState.InActive);
        }

        /// <param name="owner"></param>
        /// <returns></returns>
        public Command newReactivateSafeCommand(ServerManagementPage owner) {
            // Likewise, reactivation is always built with Active as its target state.
            return new ReactivateSafeCommand(owner, SafeState.Active);
        }

        /// <param name="owner"></param>
        /// <returns></returns>
        public Command newDeleteSafeCommand(ServerManagementPage owner) {
            return new DeleteSafeCommand(owner);
        }

        /// <param name="owner"></param>
        /// <returns></returns>
        public Command newBackupNowCommand(ServerManagementPage owner) {
            return new BackupNowCommand(owner);
        }

        /// <param name="owner"></param>
        /// <returns></returns>
        public Command newRestoreSafeCommand(ServerManagementPage owner) {
            return new RestoreSafeCommand(owner);
        }

        /// <param name="owner"></param>
        /// <returns></returns>
        public Command newBackupLocationCommand(ServerManagementPage owner) {
            return new BackupLocationCommand(owner);
        }

        /// <param name="owner"></param>
        /// <returns></returns>
        public Command newScheduleBackupCommand(ServerManagementPage owner) {
            return new ScheduleBackupCommand(owner);
        }

        /// <param name="owner"></param>
        /// <returns></returns>
        public Command newChangeLanguageCommand(ServerManagementPage owner) {
            return new ChangeLanguageCommand(owner);
        }

        /// <param name="owner"></param>
        /// <returns></returns>
        public Command newHelpCommand(ServerManagementPage owner) {
            return new HelpCommand(owner);
        }

        /// <param name="owner"></param>
        /// <returns></returns>
        public Command newAboutProgramCommand(ServerManagementPage owner) {
            return new AboutProgramCommand(owner);
        }

        /// <param name="owner"></param>
        /// <returns></returns>
        public Command newExportMetadataCommand(ServerManagementPage owner) {
            return new ExportMetadataCommand(owner);
        }

        #region Service

        /// <summary>
        /// Installs the service by running a batch file; it is offered only while no service by
        /// that name is found.
        /// </summary>
        internal class CheckAndCreateServiceCommand : Command {

            /// <param name="owner"></param>
            public CheckAndCreateServiceCommand(ServerManagementPage owner) : base(owner) {
            }

            /// <returns></returns>
            public override bool isAvailable() {
                bool rv = false;
                // A null result from GetPDMService is read as "no service installed", and that is
                // the only case in which creation is offered.
                ServiceController service = ServerUtility.GetPDMService("WelviZa");
                if (service == null) {
                    rv = true;
                }
                return rv;
            }

            public override void execute() {
                ServiceController service = ServerUtility.GetPDMService("WelviZa");
                // The check is repeated at execution time, so an existing service makes execute do
                // nothing even if the command was offered earlier.
                if (service == null) {
                    DirectoryInfo folder = new DirectoryInfo(ServerUtility.PDM_EXECUTABLE_PATH);
                    // GetFiles filters by the *.bat pattern, and then the name must match exactly
                    // through case-sensitive Equals. If no file matches, nothing runs and nothing
                    // is reported.
                    FileInfo batchFile = folder.GetFiles("*.bat").Where(x => x.Name.Equals("Pdm_Create_WindowsService.bat")).FirstOrDefault();
                    if (batchFile != null) {
                        ProcessStartInfo processInfo = new ProcessStartInfo() {
                            FileName = batchFile.FullName,
                            UseShellExecute = true,
                            CreateNoWindow = true,
                            WindowStyle = ProcessWindowStyle.Hidden
                        };
                        ServerManagementPage managementPage = Owner as ServerManagementPage;
                        if(managementPage != null) {
                            // The script gets the port and the SSL flag as two space-separated
                            // arguments. For port 8080 with UseSSL true the string is "8080 True",
                            // since bool.ToString yields "True" or "False". Without an owner page,
                            // no arguments are passed.
                            processInfo.Arguments = managementPage.PortNumber.ToString() + " " + managementPage.UseSSL.ToString();
                        }
                        Process process = new Process() {
                            StartInfo = processInfo
                        };
                        // The using block disposes the Process. WaitForExit blocks the calling
                        // thread until the script ends, and the exit code is not read.
                        using (process) {
                            // When Process.Start reports that no new process was started, execute
                            // returns without waiting.
                            if (!process.Start()) {
                                return;
                            }
                            process.WaitForExit();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Removes the installed service: stops it if it is running, then runs the delete batch
        /// file.
        /// </summary>
        internal class DeleteServiceCommand : Command {

            /// <param name="owner"></param>
            public DeleteServiceCommand(ServerManagementPage owner) : base(owner) {
            }

            /// <returns></returns>
            public override bool Required {
                get {
                    // Required mirrors isAvailable, so it is true exactly when the service is
                    // found.
                    return isAvailable();
                }
            }

            public override bool isAvailable() {
                bool rv = false;
                ServiceController service = ServerUtility.GetPDMService("WelviZa");
                if (service != null) {
                    rv = true;
                }
                return rv;
            }

            public override void execute() {
                // check if service exists
                ServiceController service = ServerUtility.GetPDMService("WelviZa");
                if (service != null) {
                    // Only a Running service is stopped first, with up to 10 seconds to reach
                    // Stopped. If that time passes, WaitForStatus throws a TimeoutException that
                    // this method does not catch, and the script is not run.
                    if (service.Status == ServiceControllerStatus.Running) {
                        TimeSpan timeout = new TimeSpan(0, 0, 10);
                        service.Stop();
                        service.WaitForStatus(ServiceControllerStatus.Stopped, timeout);
                    }
                    string filedir = ServerUtility.PDM_EXECUTABLE_PATH;
                    // A null or empty executable path skips the deletion without any message, even
                    // though the service may already have been stopped above.
                    if (!string.IsNullOrEmpty(filedir)) {
                        DirectoryInfo folder = new DirectoryInfo(filedir);
                        // This uses the same exact-name search as service creation; no arguments
                        // are passed to this script.
                        FileInfo batchFile = folder.GetFiles("*.bat").Where(x => x.Name.Equals("Pdm_Delete_WindowsService.bat")).FirstOrDefault();
                        if (batchFile != null) {
                            ProcessStartInfo processInfo = new ProcessStartInfo() {
                                FileName = batchFile.FullName,
                                UseShellExecute = true,
                                CreateNoWindow = true,
                                WindowStyle = ProcessWindowStyle.Hidden
                            };
                            Process process = new Process() {
                                StartInfo = processInfo
                            };
                            using (process) {
                                if (!process.Start()) {
                                    return;
                                }
                                process.WaitForExit();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fills in missing paths in the server's configuration file, leaving a complete
        /// configuration untouched.
        /// </summary>
        internal class CheckAndUpdateJSONConfigCommand : Command {

            /// <param name="owner"></param>
            public CheckAndUpdateJSONConfigCommand(ServerManagementPage owner) : base(owner) {
            }

            /// <returns></returns>
            public override bool isAvailable() {
                return base.isAvailable();
            }

            public override void execute() {
                // Any exception from reading or writing is caught and dropped, including one from
                // a missing Context or Logger section, so the command always ends silently.
                try {
                    FileInfo configFile = ServerUtility.GetServerEnvironmentConfigFile();
                    ServerUtility.Configuration config = ServerUtility.ReadServerConfig(configFile);
                    // A null configuration means there is nothing to update.
                    if (config != null) {
                        string connectionString = config.Context.ConnectionString;
                        string repositoryPath = config.Context.RepositoryPath;
                        string manifestFilePath = config.Context.ManifestFilePath;
                        string logFile = config.Logger.LogFile;
                        // Paths are rewritten only when at least one of the four values is null or
                        // empty. The new paths are based on ServerUtility.PDMServerDataLocation,
                        // not on the page's DataPath.
                        if (string.IsNullOrEmpty(connectionString) || string.IsNullOrEmpty(repositoryPath) || string.IsNullOrEmpty(manifestFilePath) || string.IsNullOrEmpty(logFile)) {
                            string dataLocation = ServerUtility.PDMServerDataLocation;
                            ServerUtility.UpdateConfigurationPaths(config, configFile, dataLocation);
                        }
                    }
                } catch (Exception e) {
                }
            }

        }

        /// <summary>
        /// Lets the user pick a new data folder. It is offered only while the service exists and
        /// reports Stopped; Running or any pending state makes it unavailable.
        /// </summary>
        internal class ChangeDataLocationCommand : Command {

            /// <param name="owner"></param>
            public ChangeDataLocationCommand(ServerManagementPage owner) : base(owner) {
            }

            /// <returns></returns>
            public override bool isAvailable() {
                ServiceController service = ServerUtility.GetPDMService("WelviZa");
                if (service != null && service.Status == ServiceControllerStatus.Stopped) {
                    return true;
                }
                return false;
            }

            public override void execute() {
                ServerManagementPage managementPage = Owner as ServerManagementPage;
                if(managementPage != null) {
                    // FileInfo.FullName turns the stored DataPath into an absolute path, resolving
                    // a relative one against the current directory, so the dialog can preselect
                    // it.
                    FileInfo dataLocation = new FileInfo(managementPage.DataPath);
                    FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
                    folderBrowserDialog.SelectedPath = dataLocation.FullName;
                    DialogResult dialogResult = folderBrowserDialog.ShowDialog();
                    // Cancelling the dialog leaves everything unchanged.
                    if (dialogResult == DialogResult.OK) {
                        // Choosing OK with an empty or whitespace path shows a message and keeps
                        // the old location.
                        if(string.IsNullOrWhiteSpace(folderBrowserDialog.SelectedPath)) {
                            MessageBox.Show("Please select a valid location.", Language.APP_TITLE);
                            return;
                        }
                        string selectedFolderFullPath = folderBrowserDialog.SelectedPath;
                        // IsPathRooted accepts "D:\Data" and rejects a relative "Data"; it does
                        // not check that the folder exists or can be written.
                        if (Path.IsPathRooted(selectedFolderFullPath)) {//check if path is valid or not
                            // The folder is marked valid before updateSafeDataLocation runs, and
                            // no ValidateDataFolderCommand check is made here.
                            managementPage.DataFolderValid = true;
                            managementPage.updateSafeDataLocation(selectedFolderFullPath);
                        } else {
                            MessageBox.Show("Please select a valid location.", Language.APP_TITLE);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Checks whether the page's port is already taken on this machine and stores the answer in
        /// PortNumberValid.
        /// </summary>
        internal class ValidatePortNumberCommand : Command {

            /// <param name="owner"></param>
            public ValidatePortNumberCommand(ServerManagementPage owner) : base(owner) {
            }

            /// <returns></returns>
            public override bool isAvailable() {
                return base.isAvailable();
            }

            public override void execute() {
                // The result starts as valid, and each check below can only turn it to false.
                bool isValid = true;
                try {
                    ServerManagementPage managementPage = Owner as ServerManagementPage;
                    if (managementPage != null) {
                        int currentPortNumber = managementPage.PortNumber;
                        IPGlobalProperties property = IPGlobalProperties.GetIPGlobalProperties();
                        // The connection list is read once and used both by the listener test and
                        // by the loop below.
                        TcpConnectionInformation[] connections = property.GetActiveTcpConnections();
                        // Listeners are not in the connection list (Mono lists every socket in both).
                        if (property.GetActiveTcpListeners().Any(x => x.Port == currentPortNumber && !connections.Any(c => c.LocalEndPoint.Equals(x)))) {
                            isValid = false;
                        }
                        // A connection on the port counts as occupying it unless it is in
                        // TimeWait, FinWait1, FinWait2, CloseWait or Closing. For port 8080, an
                        // Established connection marks the port invalid, while one in TimeWait is
                        // ignored. The first occupying connection ends the loop.
                        foreach (TcpConnectionInformation connection in connections) {
                            if (connection.LocalEndPoint.Port == currentPortNumber) {
                                if (connection.State != TcpState.TimeWait) {
                                    if (connection.State != TcpState.FinWait1) {
                                        if (connection.State != TcpState.FinWait2) {
                                            if (connection.State != TcpState.CloseWait) {
                                                if (connection.State != TcpState.Closing) {
                                                    isValid = false;
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                } catch (Exception e) {
                } finally {
                    // The finally block stores the result even when an exception was thrown. An
                    // exception before any check leaves true, and one after a failed check leaves
                    // false. Owner is cast again here because the variable from the try block is
                    // not in scope.
                    ServerManagementPage managementPage = Owner as ServerManagementPage;
                    if (managementPage != null) {
                        managementPage.PortNumberValid = isValid;
                    }
                }
            }

        }

        /// <summary>
        /// Checks that the chosen data folder holds a folder for every safe in the manifest, and
        /// stores the answer in DataFolderValid.
        /// </summary>
        internal class ValidateDataFolderCommand : Command {

            /// <param name="owner"></param>
            public ValidateDataFolderCommand(ServerManagementPage owner) : base(owner) {
            }

            /// <returns></returns>
            public override bool isAvailable() {
                return base.isAvailable();
            }

            /// <summary>
            /// The method is marked async but contains no await, so it runs to completion before
            /// returning to the caller.
            /// </summary>
            public override async void execute() {
                ServerManagementPage managementPage = Owner as ServerManagementPage;
                if (managementPage != null) {
                    // The result starts as false, so an empty manifest path, a missing WelviZaData
                    // subfolder or any exception leaves the folder marked invalid.
                    bool isValid = false;
                    try {
                        string safeManifestPath = ServerUtility.GetSafeManifestPath();
                        if (!string.IsNullOrEmpty(safeManifestPath)) {
                            FileInfo safeManifestFile = new FileInfo(safeManifestPath);
                            if (!safeManifestFile.Exists) {//if safe manifest doesnt exists, update this data folder as latest valid repository path
                                isValid = true;
                                // Returning from inside the try still runs the finally below,
                                // which stores true for a missing manifest file.
                                return;
                            } else {//check if a folder named after each safe guid exists
                                // The safe folders are expected under a "WelviZaData"
                                // subfolder of the chosen data path. If that subfolder is missing,
                                // the result stays false.
                                DirectoryInfo dataFolder = new DirectoryInfo(Path.Combine(managementPage.DataPath, "WelviZaData"));
                                if(dataFolder.Exists) {
                                    PdmServerManifest safeManifest = ServerUtility.GetSafesManifest();
                                    bool isExists = true;
                                    // Each safe needs a folder named exactly by its Guid string,
                                    // and one missing folder stops the loop with false. With no
                                    // safes, the loop never runs and the result is true. A null
                                    // manifest or Safes array throws, and the catch leaves false.
                                    foreach(PdmSafeInfo safeInfo in safeManifest.Safes) {
                                        DirectoryInfo safeFolder = new DirectoryInfo(Path.Combine(dataFolder.FullName, safeInfo.Guid));
                                        if(!safeFolder.Exists) {
                                            isExists = false;
                                            break;
                                        }
                                    }
                                    isValid = isExists;
                                }
                            }
                        }
                    } catch (Exception e) {
                    } finally {
                        // The result is stored on normal completion, early return and exception
                        // alike.
                        managementPage.DataFolderValid = isValid;
                    }
                }
            }//execute close

  
        }

        /// <summary>
        /// Starts the installed service after writing the page's settings into the configuration
        /// and validating them.
        /// </summary>
        internal class StartServerCommand : Command {

            /// <param name="owner"></param>
            public StartServerCommand(ServerManagementPage owner) : base(owner) {
            }

            /// <returns></returns>
            public override bool isAvailable() {
                // The command is unavailable when the service is missing or already Running;
                // Stopped and pending states defer to the base check.
                ServiceController service = ServerUtility.GetPDMService("WelviZa");
                if (service == null) {
                    return false;
                }
                if (service.Status == ServiceControllerStatus.Running) {
                    return false;
                }
                return base.isAvailable();
            }

            /// <summary>
            /// Because execute is async void, it returns to its caller at the first await that does
            /// not complete at once, and the caller never sees the outcome.
            /// </summary>
            public override async void execute() {
                ServiceController service = ServerUtility.GetPDMService("WelviZa");
                if (service != null) {
                    try {
                        ServerManagementPage managementPage = Owner as ServerManagementPage;
                        if (managementPage != null) {
                            // The page's port and SSL flag are copied into ServerUtility before
                            // the configuration rewrite and the service registration below.
                            ServerUtility.PDMServerPortNumber = managementPage.PortNumber;
                            ServerUtility.PDMServerUseSSL = managementPage.UseSSL;
                            // updating paths always while starting server to locations chosen in server manager. This is necessary to avoid data loss and file locations
                            FileInfo configFile = ServerUtility.GetServerEnvironmentConfigFile();
                            ServerUtility.Configuration config = ServerUtility.ReadServerConfig(configFile);
                            if (config != null) {
                                // The paths come from the page's DataPath, whereas
                                // CheckAndUpdateJSONConfigCommand uses
                                // ServerUtility.PDMServerDataLocation. A null configuration skips
                                // the rewrite, but the start still goes on.
                                ServerUtility.UpdateConfigurationPaths(config, configFile, managementPage.DataPath);
                            }
                            // The service is started only if DataFolderValid and PortNumberValid
                            // are both true after this call. Otherwise execute ends without
                            // starting it and without a message here.
                            managementPage.doValidate(false, true);//do validation and continue if valid
                            if (managementPage.DataFolderValid && managementPage.PortNumberValid) {
                                // The current cursor is saved so the finally block can restore it,
                                // even after an exception or a failed await.
                                Cursor cursor = Owner.Cursor;
                                try {
                                    Owner.Cursor = Cursors.WaitCursor;
                                    // always reassign port number to service as there may be chance of updating this manager using new exe

                                    managementPage.registerServiceWithLatestParameters();
                                    // ServiceController.Start sends the start request without
                                    // waiting for the Running status.
                                    service.Start();
                                    // Keeping app manifest always regardless of existing customer manifest have safes or not.
                                    // Calling manifest api in server which will create a default manifest file if no safe manifest exists necessarily, other wise nothing will changed
                                    await createDefaultSafeManifestAsync();
                                    // The safe list is refreshed only after the manifest request
                                    // has finished or failed.
                                    if (Owner is ServerManagementPage) ((ServerManagementPage)Owner).refreshSafeListView();
                                } finally {
                                    Owner.Cursor = cursor;
                                }
                            }
                        }
                    } catch (Exception e) {
                        // Exceptions from the steps above are shown in an error box, including
                        // ones raised after the await, because the await sits inside this try.
                        MessageBox.Show(e.Message, Language.PDM_SERVER_START_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }

            /// <summary>
            /// Sends a GET to the host string followed directly by "Manifest", with no separator
            /// added, and ignores the response. A null or empty host skips the request, and any
            /// exception, such as a refused connection, is swallowed.
            /// </summary>
            internal async Task createDefaultSafeManifestAsync() {
                try {
                    System.Net.Http.HttpClient client = ServerUtility.HttpClient;
                    string host = ServerUtility.GetServerHost();
                    if (!string.IsNullOrEmpty(host)) {
                        string manifestUrl = host + "Manifest";
                        await client.GetAsync(manifestUrl);
                    }
                } catch (Exception e) {
                }

            }
        }

        /// <summary>
        /// Stops the service and switches its start type to demand.
        /// </summary>
        internal class StopServerCommand : Command {

            /// <param name="owner"></param>
            public StopServerCommand(ServerManagementPage owner) : base(owner) {
            }

            /// <returns></returns>
            public override bool isAvailable() {
                // The command is available whenever the service exists and is not Stopped,
                // including pending states.
                ServiceController service = ServerUtility.GetPDMService("WelviZa");
                if (service == null) {
                    return false;
                }
                if (service.Status == ServiceControllerStatus.Stopped) {
                    return false;
                }
                return base.isAvailable();
            }

            public override void execute() {
                ServiceController service = ServerUtility.GetPDMService("WelviZa");
                if (service != null) {
                    try {
                        // The service gets up to 5 seconds to reach Stopped. After that,
                        // WaitForStatus throws a TimeoutException, the start type stays unchanged,
                        // and the catch shows the message.
                        TimeSpan timeout = new TimeSpan(0, 0, 5);
                        service.Stop();
                        service.WaitForStatus(ServiceControllerStatus.Stopped, timeout);
                        // Runs "sc config <service name> start= demand" through CMD.EXE /C; the
                        // format string keeps the space sc needs after "start=". Demand means the
                        // service is no longer started automatically at boot.
                        ProcessStartInfo processInfo = new ProcessStartInfo() {
                            WindowStyle =  ProcessWindowStyle.Hidden,
                            FileName = "CMD.EXE",
                            Arguments = String.Format("/C sc {0} {1} {2}", "config", service.ServiceName, "start= demand"),
                            UseShellExecute = true,
                            CreateNoWindow = true
                        };
                        Process process = new Process() {
                            StartInfo = processInfo
                        };
                        // The process is waited for, but its exit code is not checked, so a
                        // failing sc call goes unreported.
                        using (process) {
                            if (!process.Start()) {
                                return;
                            }
                            process.WaitForExit();
                        }
                    } catch (Exception e) {
                        MessageBox.Show(e.Message, Language.PDM_SERVER_STOP_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
        }

        /// <summary>
        /// Restarts the service by stopping it with a 5-second wait and then starting it again.
        /// </summary>
        internal class ReStartServerCommand : Command {

            /// <param name="owner"></param>
            public ReStartServerCommand(ServerManagementPage owner) : base(owner) {
            }

            /// <returns></returns>
            public override bool isAvailable() {
                // Availability is the same as for StopServerCommand: the service must exist and
                // must not report Stopped.
                ServiceController service = ServerUtility.GetPDMService("WelviZa");
                if (service == null) {
                    return false;
                }
                if (service.Status == ServiceControllerStatus.Stopped) {
                    return false;
                }
                return base.isAvailable();
            }

            public override void execute() {
                ServiceController service = ServerUtility.GetPDMService("WelviZa");
                if (service != null) {
                    try {
                        TimeSpan timeout = new TimeSpan(0, 0, 5);
                        service.Stop();
                        service.WaitForStatus(ServiceControllerStatus.Stopped, timeout);
                        // Start is reached only if Stopped was reached in time. Otherwise the
                        // TimeoutException text is shown and Start is not called.
                        service.Start();
                    } catch (Exception e) {
                        MessageBox.Show(e.Message, Language.PDM_SERVER_RESTART_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
        }
        #endregion

        #region Safes
        /// <summary>
        /// Opens the page for creating a new safe.
        /// </summary>
        internal class CreateNewSafeCommand : Command {

            /// <param name="owner"></param>
            public CreateNewSafeCommand(ServerManagementPage owner) : base(owner) {
            }

            /// <returns></returns>
            public override bool isAvailable() {
                // The command is offered whenever the service exists, whatever its status; the
                // running check is left to execute, which warns instead.
                ServiceController service = ServerUtility.GetPDMService("WelviZa");
                if (service != null) {
                    return true;
                }
                return false;
            }

            public override void execute() {
                ServiceController service = ServerUtility.GetPDMService("WelviZa");
                // Any status other than Running, including pending states, shows the warning and
                // stops. A null lookup skips the warning, and the page still opens.
                if (service != null && service.Status != ServiceControllerStatus.Running) {
                    MessageBox.Show(Language.CREATE_NEW_SAFE_WARNING_MSG, Language.CREATE_NEW_SAFE_PAGE_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // The direct cast needs Owner to be a ServerManagementPage; ShowDialog blocks
                // until the page is closed.
                new CreateSafePage((ServerManagementPage)Owner).ShowDialog();
            }
        }
        #endregion

        #region Backup

        /// <summary>
        /// Opens the modal backup location page; availability is whatever the base class returns.
        /// </summary>
        internal class BackupLocationCommand : Command {

            /// <param name="owner"></param>
            public BackupLocationCommand(ServerManagementPage owner) : base(owner) {
            }

            public override void execute() {
                new BackupLocationPage((ServerManagementPage)Owner).ShowDialog();
            }
        }

        /// <summary>
        /// Opens the modal backup schedule page; this type has no caption entry in the factory's
        /// table.
        /// </summary>
        internal class ScheduleBackupCommand : Command {

            /// <param name="owner"></param>
            public ScheduleBackupCommand(ServerManagementPage owner) : base(owner) {
            }

            public override void execute() {
                new ScheduleBackupPage((ServerManagementPage)Owner).ShowDialog();
            }
        }
        #endregion

        #region About
        /// <summary>
        /// Opens the modal about page for the owner.
        /// </summary>
        internal class AboutProgramCommand : Command {

            /// <param name="owner"></param>
            public AboutProgramCommand(ServerManagementPage owner) : base(owner) {
            }

            public override void execute() {
                new AboutProgramPage((ServerManagementPage)Owner).ShowDialog();
            }
        }
        #endregion

        #region Help

        /// <summary>
        /// Hands the owner page and an empty second argument to HelpUrlOpener.OpenHelpChm.
        /// </summary>
        internal class HelpCommand : Command {

            /// <param name="owner"></param>
            public HelpCommand(ServerManagementPage owner) : base(owner) {
            }

            public override void execute() {
                HelpUrlOpener.OpenHelpChm((ServerManagementPage)Owner, "");
            }
        }
        #endregion

        #region Language
        /// <summary>
        /// Opens the modal language selection page.
        /// </summary>
        internal class ChangeLanguageCommand : Command {

            /// <param name="owner"></param>
            public ChangeLanguageCommand(ServerManagementPage owner) : base(owner) {
            }

            public override void execute() {
                new ChangeLanguagePage((ServerManagementPage)Owner).ShowDialog();
            }
        }
        #endregion

        #region Safe Info

        /// <summary>
        /// Base class for commands that act on one safe. The target comes through SafeInfo rather
        /// than the constructor, so it is null until set.
        /// </summary>
        internal abstract class SafeCommand : Command {

            /// <summary>
            /// The safe this command targets; no constructor assigns it.
            /// </summary>
            private PdmSafeInfo safeInfo;

            /// <param name="owner"></param>
            public SafeCommand(ServerManagementPage owner) : base(owner) {
            }

            internal PdmSafeInfo SafeInfo {
                get {
                    return safeInfo;
                }

                set {
                    safeInfo = value;
                }
            }
        }

        /// <summary>
        /// Sets a safe's manifest state to InActive after the user confirms, and restarts a running
        /// server on success.
        /// </summary>
        internal class DeactivateSafeCommand : ToggleSafeStateCommand {

            /// <param name="owner"></param>
            /// <param name="newState"></param>
            public DeactivateSafeCommand(ServerManagementPage owner, SafeState newState) : base(owner, newState) {
            }

            /// <returns></returns>
            public override bool isAvailable() {
                ServiceController service = ServerUtility.GetPDMService("WelviZa");
                // The command is unavailable without a service, without a selected safe, or when
                // the safe is already InActive; the service does not have to be running.
                if (service == null || SafeInfo == null || SafeInfo.State == SafeState.InActive) {
                    return false;
                }
                return base.isAvailable();
            }

            public override void execute() {
                ServiceController service = ServerUtility.GetPDMService("WelviZa");
                if (service != null && SafeInfo != null && MessageBox.Show(Language.DEACTIVATE_SAFE_CONFIRM_MSG, Language.DEACTIVATE_SAFE_PAGE_TITLE, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {
                    // The running state is recorded before the manifest changes; onSuccess uses it
                    // to decide whether to restart.
                    ServerRunningBeforeOperation = service.Status == ServiceControllerStatus.Running;
                    // base.execute updates the manifest and then calls exactly one of onSuccess,
                    // onFailure or onError.
                    base.execute();
                }
            }

            /// <summary>
            /// Called when there is no manifest path or no manifest entry with a matching Guid.
            /// </summary>
            protected override void onFailure() {
                MessageBox.Show(Language.DEACTIVATE_SAFE_ERROR_MSG, Language.DEACTIVATE_SAFE_PAGE_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            protected override void onError(Exception exception) {
                MessageBox.Show(exception.Message, Language.DEACTIVATE_SAFE_PAGE_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            /// <summary>
            /// When the server was running, the message is shown first and then a restart is tried.
            /// The restart runs only if its own isAvailable finds the service not Stopped at that
            /// moment.
            /// </summary>
            protected override void onSuccess() {
                if (ServerRunningBeforeOperation) {
                    MessageBox.Show(Language.DEACTIVATE_SAFE_SUCCESS_RESTART_MSG, Language.DEACTIVATE_SAFE_PAGE_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    ServerManagementPage ownerForm = Owner as ServerManagementPage;
                    if(ownerForm != null) {
                        // A new restart command is taken from the factory singleton for the same
                        // owner page.
                        Command restartServerCommand = CommandFactory.Singleton.newReStartServerCommand(ownerForm);
                        if (restartServerCommand.isAvailable()) {
                            restartServerCommand.execute();
                        }
                    }
                } else {
                    MessageBox.Show(Language.DEACTIVATE_SAFE_SUCCESS_MSG, Language.DEACTIVATE_SAFE_PAGE_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }

        /// <summary>
        /// Mirrors DeactivateSafeCommand but sets the state to Active, and is unavailable when the
        /// safe is already Active.
        /// </summary>
        internal class ReactivateSafeCommand : ToggleSafeStateCommand {

            /// <param name="owner"></param>
            /// <param name="newState"></param>
            public ReactivateSafeCommand(ServerManagementPage owner, SafeState newState) : base(owner, newState) {
            }

            /// <returns></returns>
            public override bool isAvailable() {
                ServiceController service = ServerUtility.GetPDMService("WelviZa");
                if (service == null || SafeInfo == null || SafeInfo.State == SafeState.Active) {
                    return false;
                }
                return base.isAvailable();
            }

            public override void execute() {
                ServiceController service = ServerUtility.GetPDMService("WelviZa");
                if (service != null && SafeInfo != null && MessageBox.Show(Language.REACTIVATE_SAFE_CONFIRM_MSG, Language.REACTIVATE_SAFE_PAGE_TITLE, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {
                    // As in deactivation, the running state is captured before base.execute
                    // changes the manifest.
                    ServerRunningBeforeOperation = service.Status == ServiceControllerStatus.Running;
                    base.execute();
                }
            }

            protected override void onFailure() {
                MessageBox.Show(Language.REACTIVATE_SAFE_ERROR_MSG, Language.REACTIVATE_SAFE_PAGE_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            protected override void onError(Exception exception) {
                MessageBox.Show(exception.Message, Language.REACTIVATE_SAFE_PAGE_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            /// <summary>
            /// Follows the same flow as the deactivation success handler, using the reactivation
            /// messages.
            /// </summary>
            protected override void onSuccess() {
                if (ServerRunningBeforeOperation) {
                    MessageBox.Show(Language.REACTIVATE_SAFE_SUCCESS_RESTART_MSG, Language.REACTIVATE_SAFE_PAGE_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    ServerManagementPage ownerForm = Owner as ServerManagementPage;
                    if (ownerForm != null) {
                        Command restartServerCommand = CommandFactory.Singleton.newReStartServerCommand(ownerForm);
                        if (restartServerCommand.isAvailable()) {
                            restartServerCommand.execute();
                        }
                    }
                } else {
                    MessageBox.Show(Language.REACTIVATE_SAFE_SUCCESS_MSG, Language.REACTIVATE_SAFE_PAGE_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }

        /// <summary>
        /// Shared manifest update for the two state toggles. Subclasses confirm with the user, set
        /// ServerRunningBeforeOperation, and report through the three hooks.
        /// </summary>
        internal abstract class ToggleSafeStateCommand : SafeCommand {

            /// <summary>
            /// The target state written into the matching manifest entry; only the constructor sets
            /// it.
            /// </summary>
            private SafeState newState;

            /// <param name="owner"></param>
            /// <param name="newState"></param>
            public ToggleSafeStateCommand(ServerManagementPage owner, SafeState newState) : base(owner) {
                this.newState = newState;
            }

            public override void execute() {
                try {
                    bool success = false;
                    // Only a non-empty manifest path leads to an update; otherwise success stays
                    // false and onFailure runs.
                    string safeManifestPath = ServerUtility.GetSafeManifestPath();
                    if (!string.IsNullOrEmpty(safeManifestPath)) {
                        // The FileInfo only supplies the write path; the entries come from
                        // GetSafesManifest.
                        FileInfo safeManifest = new FileInfo(safeManifestPath);
                        PdmServerManifest safeInfos = ServerUtility.GetSafesManifest();
                        foreach (PdmSafeInfo safeInfo in safeInfos.Safes) {
                            // Guids are compared ignoring case, and only the first matching entry
                            // is changed.
                            if (safeInfo.Guid.Equals(SafeInfo.Guid, StringComparison.OrdinalIgnoreCase)) {
                                safeInfo.State = newState;
                                success = true;
                                break;
                            }
                        }
                        if (success) {
                            // The whole manifest is written before onSuccess, so any restart
                            // happens after the file is updated. If the write throws, onSuccess is
                            // skipped and onError runs.
                            ServerUtility.WriteManifest(safeManifest.FullName, safeInfos);
                            onSuccess();
                            // The list is refreshed after onSuccess returns, so it comes after any
                            // message boxes and restart.
                            if (Owner is ServerManagementPage) {
                                ((ServerManagementPage)Owner).refreshSafeListView();
                            }   
                        }
                    }
                    // This covers both an empty manifest path and a Guid that was not found.
                    if (!success) {
                        onFailure();
                    }
                } catch (Exception e) {
                    // Any exception, including one from inside onSuccess or from a null SafeInfo,
                    // goes to onError; onFailure is not called then.
                    onError(e);
                }
            }

            protected abstract void onFailure();

            protected abstract void onError(Exception exception);

            protected abstract void onSuccess();

            /// <summary>
            /// The subclasses set this before base.execute; it defaults to false.
            /// </summary>
            protected bool ServerRunningBeforeOperation {
                get;
                set;
            }
        }

        /// <summary>
        /// Deletes a safe's data folder, its manifest entry and its backup policy.
        /// </summary>
        internal class DeleteSafeCommand : SafeCommand {

            /// <param name="owner"></param>
            public DeleteSafeCommand(ServerManagementPage owner) : base(owner) {
            }

            /// <returns></returns>
            public override bool isAvailable() {
                ServiceController service = ServerUtility.GetPDMService("WelviZa");
                // The service must exist and not be Running, and a safe must be selected.
                if (service == null || SafeInfo == null || service.Status == ServiceControllerStatus.Running) {
                    return false;
                }
                // Together with the checks above, this means only a non-Active safe can be deleted
                // while the service is not Running.
                if (SafeInfo != null && SafeInfo.State == SafeState.Active) {
                    return false;
                }
                return base.isAvailable();
            }

            public override void execute() {
                if (MessageBox.Show(Language.DELETE_SAFE_CONFIRM_MSG, Language.DELETE_SAFE_PAGE_TITLE, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {
                    try {
                        bool success = false;
                        string safeManifestPath = ServerUtility.GetSafeManifestPath();
                        if (!string.IsNullOrEmpty(safeManifestPath)) {
                            FileInfo safeManifest = new FileInfo(safeManifestPath);
                            if (safeManifest != null) {
                                // Safe folders are looked up in the manifest file's own directory,
                                // under a name equal to the safe's Guid, ignoring case.
                                DirectoryInfo parentFolder = safeManifest.Directory;
                                if (parentFolder != null && parentFolder.Exists) {
                                    DirectoryInfo[] safeFolders = parentFolder.GetDirectories();
                                    DirectoryInfo safeFolder = null;
                                    foreach (DirectoryInfo folder in safeFolders) {
                                        if (folder.Name.Equals(SafeInfo.Guid, StringComparison.OrdinalIgnoreCase)) {
                                            safeFolder = folder;
                                            break;
                                        }
                                    }
                                    if (safeFolder != null) {
                                        // The folder and all its contents are deleted before the
                                        // manifest is touched. If a later step throws, the folder
                                        // is already gone and the catch shows the message.
                                        safeFolder.Delete(true);
                                        PdmServerManifest safeInfos = ServerUtility.GetSafesManifest();
                                        List<PdmSafeInfo> safeLists = new List<PdmSafeInfo>();
                                        safeLists.AddRange(safeInfos.Safes);
                                        // The entry is looked up again in a freshly read manifest.
                                        // If it is absent, the unchanged list is written back
                                        // anyway.
                                        PdmSafeInfo safeInfoObj = safeLists.Where(x => x.Guid.Equals(SafeInfo.Guid, StringComparison.OrdinalIgnoreCase)).FirstOrDefault();
                                        if (safeInfoObj != null) {//remove from list and write to manifest json
                                            safeLists.Remove(safeInfoObj);
                                        }
                                        safeInfos.Safes = safeLists.ToArray();
                                        ServerUtility.WriteManifest(safeManifest.FullName, safeInfos);

                                        // updating
                                        List<KeyValuePair<Guid, BackupPolicy>> backupPolicies = ServerUtility.BackupPolicies;
                                        // A null policy list skips the policy cleanup, and the
                                        // delete still counts as successful.
                                        if (backupPolicies != null) {
                                            // new Guid throws FormatException when SafeInfo.Guid
                                            // is not in Guid format. By then the folder and
                                            // manifest have already changed, and the catch shows
                                            // the message.
                                            Guid safeGuid = new Guid(SafeInfo.Guid);
                                            KeyValuePair<Guid, BackupPolicy> safePolicy = backupPolicies.Where(x => x.Key.Equals(safeGuid)).FirstOrDefault();
                                            // FirstOrDefault returns the default pair, an empty
                                            // Guid key with a null value, when nothing matches;
                                            // comparing with that default tells whether a policy
                                            // was found.
                                            if (!safePolicy.Equals(default(KeyValuePair<Guid, BackupPolicy>))) {
                                                backupPolicies.Remove(safePolicy);
                                                // The shortened list is assigned back to
                                                // ServerUtility.BackupPolicies only when a policy
                                                // was removed.
                                                ServerUtility.BackupPolicies = backupPolicies;
                                            }
                                        }
                                        // Success depends only on finding the folder. If it is
                                        // missing, the manifest and policies stay untouched and
                                        // the error box appears.
                                        success = true;
                                    }
                                }
                            }
                        }
                        if (success) {
                            MessageBox.Show(Language.DELETE_SAFE_SUCCESS_MSG, Language.DELETE_SAFE_PAGE_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            if (Owner is ServerManagementPage) {
                                ((ServerManagementPage)Owner).refreshSafeListView();
                            }
                            // The scheduler update runs only on success, after the list refresh.
                            Scheduler.Singleton.update();
                        } else {
                            MessageBox.Show(Language.DELETE_SAFE_ERROR_MSG, Language.DELETE_SAFE_PAGE_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    } catch (Exception e) {
                        MessageBox.Show(e.Message, Language.DELETE_SAFE_PAGE_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
        }

        /// <summary>
        /// Opens the backup page for the selected safe.
        /// </summary>
        internal class BackupNowCommand : SafeCommand {

            /// <param name="owner"></param>
            public BackupNowCommand(ServerManagementPage owner) : base(owner) {
            }

            public override bool isAvailable() {
                ServiceController service = ServerUtility.GetPDMService("WelviZa");
                // Of all status values, only Stopped passes this test; Running and every pending
                // state return false.
                if (service == null || (service != null && service.Status != ServiceControllerStatus.Stopped)) {
                    return false;
                }
                return base.isAvailable();

            }

            public override void execute() {
                // Show is non-modal, so execute returns while the page stays open, unlike the
                // other pages opened in this file, which use ShowDialog.
                new BackupNowPage((ServerManagementPage)Owner, SafeInfo).Show();
            }
        }

        /// <summary>
        /// Opens the restore page. Availability matches BackupNowCommand, and SafeInfo is not
        /// passed to the page.
        /// </summary>
        internal class RestoreSafeCommand : SafeCommand {

            /// <param name="owner"></param>
            public RestoreSafeCommand(ServerManagementPage owner) : base(owner) {
            }

            /// <summary>
            /// Only an existing service reporting Stopped passes; the other states return false.
            /// </summary>
            public override bool isAvailable() {
                ServiceController service = ServerUtility.GetPDMService("WelviZa");
                if (service == null || (service != null && service.Status != ServiceControllerStatus.Stopped)) {
                    return false;
                }
                return base.isAvailable();
            }

            public override void execute() {
                new RestorePage((ServerManagementPage)Owner).ShowDialog();
            }
        }

        /// <summary>
        /// Opens the metadata export page for the selected safe.
        /// </summary>
        internal class ExportMetadataCommand : SafeCommand {

            /// <param name="owner"></param>
            public ExportMetadataCommand(ServerManagementPage owner) : base(owner) {
            }

            public override bool isAvailable() {
                ServiceController service = ServerUtility.GetPDMService("WelviZa");
                // Export needs a selected safe and a service that exists and is not Running.
                if (service == null || SafeInfo == null || service.Status == ServiceControllerStatus.Running) {
                    return false;
                }
                return base.isAvailable();
            }

            public override void execute() {
                // Only the safe's Guid string goes to the export page, which is shown modally.
                new ExportMetadata((ServerManagementPage)Owner, SafeInfo.Guid).ShowDialog();
            }
        }
        #endregion
    }
}
