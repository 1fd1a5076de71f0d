/*
 * A dialog that restores one safe from a backup archive the user picks. The browse handler chooses
 * where the file dialog opens. The OK handler then checks the file. It makes sure the server's
 * safes manifest exists, briefly starting the server if it has to. It unpacks the archive into a
 * temp folder, reads its backup_manifest.json and checks the server version. After a confirmation,
 * it copies any existing safe folder aside, puts the unpacked safe in its place and adds or
 * reactivates the safe in the manifest. If that step fails, it copies the set-aside data back.
 * Temp folders are removed and the form closes however the restore ends, once the file check has
 * passed.
 */
namespace BriroNo.com.renvonix.pdm
{
	using System;
	using System.Collections.Generic;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Linq;
    using System.IO;
    using System.IO.Compression;
    using System.ServiceProcess;
    using System.Text.Json;

    using renvonix.resources;

	public class RestorePage : BasePage
	{
        #region fields
        /// <summary>
        /// Handed to the start and stop server commands; it stays null when the parameterless
        /// constructor is used.
        /// </summary>
        private ServerManagementPage owner = null;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Button okBtn;
        private System.Windows.Forms.Button cancelBtn;
        private System.Windows.Forms.TextBox backupLocationTextBox;
        private System.Windows.Forms.Button browseButton;
        private System.Windows.Forms.Label chooseFileLabel;
        #endregion

        /// <summary>
        /// Builds the controls only, so the designer's fixed English text remains and no owner is
        /// set.
        /// </summary>
        public RestorePage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The base page takes the owner's AppContext. initResources must run after
        /// InitializeComponent because it writes to the controls that method creates.
        /// </summary>
        public RestorePage(ServerManagementPage owner): base(owner.AppContext)
        {
            this.owner = owner;
            InitializeComponent();
            initResources();
        }

        /// <summary>
        /// Re-applies the localized texts so a culture change replaces whatever text the controls
        /// currently show.
        /// </summary>
        public override void UpdateCurrentUICulture()
        {
            initResources();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            initUI();
        }

        private void initResources()
        {
            this.Text = Language.RESTORE_SAFE_PAGE_TITLE;
            this.okBtn.Text = Language.RESTORE_SAFE_OK_BUTTON;
            this.cancelBtn.Text = Language.CANCEL_BUTTON_TEXT;
            this.chooseFileLabel.Text = Language.RESTORE_SAFE_CHOOSE_BACKUP_MSG;
        }

        private void initUI()
        {

        }

        /// <summary>
        /// Picks the dialog's start folder. It first tries the parent of the path already in the
        /// text box, then the configured backup location, and otherwise leaves it empty. For
        /// example, "C:\Backups\a.AD_PDM_BKP" opens in "C:\Backups" if that folder exists. An empty
        /// text box makes the FileInfo constructor throw, and the empty catch moves on to the next
        /// choice.
        /// </summary>
        private void browseButton_Click(object sender, EventArgs e)
        {
            String initialPath = string.Empty;
            bool isValidPath = false;

            String currFilePath = this.backupLocationTextBox.Text;
            try
            {
                FileInfo currFile = new FileInfo(currFilePath);
                DirectoryInfo parentDir = currFile.Directory;

                if (parentDir.Exists)
                {
                    initialPath = parentDir.FullName;
                    isValidPath = true;
                }
            }
            catch (Exception ex)
            { }

            if (!isValidPath)
            {
                // If the configured location is valid but does not exist, no fallback is set, and
                // the dialog opens with an empty InitialDirectory.
                String backupLocation = ServerUtility.BackupLocation;
                if (!String.IsNullOrEmpty(backupLocation))
                {
                    try
                    {
                        DirectoryInfo backupLocationDir = new DirectoryInfo(backupLocation);
                        if (backupLocationDir.Exists)
                        {
                            initialPath = backupLocationDir.FullName;
                            isValidPath = true;
                        }
                    }
                    catch (Exception ex)
                    {
                        // The common documents folder is used only when building the DirectoryInfo
                        // for the backup location throws, not when that folder is merely absent.
                        initialPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments);
                        isValidPath = true;
                    }
                }
            }

            OpenFileDialog fileDialog = new OpenFileDialog();
            fileDialog.Title = Language.BACKUP_LOCATION_PAGE_LOCATION_DESCRIPTION;
            fileDialog.DefaultExt = ".AD_PDM_BKP";
            fileDialog.Filter = "Renvonix Design PDM Backup File|*.AD_PDM_BKP";
            fileDialog.InitialDirectory = isValidPath ? initialPath : string.Empty;

            System.Windows.Forms.SendKeys.Send("{TAB}{TAB}{RIGHT}");

            if (fileDialog.ShowDialog() == DialogResult.OK)
            {
                this.backupLocationTextBox.Text = fileDialog.FileName;
            }
        }

        private void cancelBtn_MouseClick(object sender, MouseEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Does nothing when the service lookup returns null. The first check keeps the form open
        /// on a bad path. Every later exit, whether success, cancel at a prompt or error, reaches
        /// the outer finally and closes the form.
        /// </summary>
        private void okBtn_MouseClick(object sender, MouseEventArgs e)
        {
            ServiceController serviceController = ServerUtility.GetPDMService("WelviZa");
            if (serviceController != null)
            {
                // The button is disabled only for this check, and the finally turns it back on, so
                // the early return below leaves the dialog usable for another try.
                okBtn.Enabled = false;
                bool serverStarted = false;
                try
                {
                    FileInfo safeBackupFile = new FileInfo(this.backupLocationTextBox.Text);
                    if (!safeBackupFile.Exists)
                        throw new Exception();
                }
                catch (Exception exception)
                {
                    MessageBox.Show(Language.RESTORE_SAFE_INVALID_BACKUP_FILE, Language.RESTORE_SAFE_PAGE_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                finally
                {
                    okBtn.Enabled = true;
                }

                bool restoreStatus = false;
                try
                {
                    // Disabled again and never re-enabled, because every path out of this try
                    // closes the form.
                    okBtn.Enabled = false;
                    String backupFilePath = this.backupLocationTextBox.Text;
                    if (String.IsNullOrWhiteSpace(backupFilePath))
                    {
                        MessageBox.Show(Language.RESTORE_SAFE_INVALID_BACKUP_FILE, Language.RESTORE_SAFE_PAGE_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

                    FileInfo backupFileInfo = new FileInfo(backupFilePath);
                    if (!backupFileInfo.Exists)
                    {
                        MessageBox.Show(Language.RESTORE_SAFE_INVALID_BACKUP_FILE, Language.RESTORE_SAFE_PAGE_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }


                    //extract AD_PDM_BKP file to temp location
                    DirectoryInfo tempBkpPath = new DirectoryInfo(ServerConstants.GetTempFolderPathForRestoreBackup());
                    // The archive is copied as temp folder plus its own file name, so it is
                    // unpacked from the copy and the user's file is only read.
                    FileInfo tempBkpDataCopy = new FileInfo(Path.Combine(tempBkpPath.FullName, backupFileInfo.Name));
                    try
                    {
                        // The version check and the manifest update both need the server manifest.
                        // If it is missing, the user is asked to let the server start, and
                        // declining returns through both finally blocks, which clear the temp
                        // folder and close the form.
                        FileInfo safeManifest = new FileInfo(ServerUtility.GetSafeManifestPath());
                        if (!safeManifest.Exists)
                        {
                            //start the server for some time
                            if (MessageBox.Show(Language.RESTORE_SAFE_SERVER_START_PROMPT_MSG, Language.RESTORE_SAFE_PAGE_TITLE, MessageBoxButtons.YesNo, MessageBoxIcon.Information) != DialogResult.Yes)
                            {
                                return;
                            }

                            Command startServer = CommandFactory.Singleton.newStartServerCommand(owner);
                            if (startServer.isAvailable())
                            {
                                startServer.execute();
                                serverStarted = true;
                            }

                            // Polls with no pause. Refresh is needed because FileInfo caches
                            // Exists. The loop ends when the file appears or once more than two
                            // seconds have passed, and the restore carries on either way.
                            DateTime initWaitTime = DateTime.Now;
                            while (!safeManifest.Exists)
                            {
                                safeManifest.Refresh();
                                if (safeManifest.Exists)
                                    break;

                                TimeSpan elapsed = DateTime.Now.Subtract(initWaitTime);
                                if (elapsed > new TimeSpan(0, 0, 2))
                                {
                                    break;
                                }
                            }
                        }

                        // Stops the server only if this handler started it, so a server that was
                        // not started here is never stopped here.
                        if (serverStarted)
                        {
                            Command stopServer = CommandFactory.Singleton.newStopServerCommand(owner);
                            if (stopServer.isAvailable())
                            {
                                stopServer.execute();
                            }
                        }

                        //check safes manifest
                        PdmServerManifest pdmServerManifest = ServerUtility.GetSafesManifest();
                        // Stays null until the archive's manifest is read; every later step keys
                        // on its Guid.
                        PdmSafeInfo backupSafeInfo = null;
                        try
                        {
                            //copy the .AD_PDM_BKP file into backup directory
                            backupFileInfo.CopyTo(tempBkpDataCopy.FullName, true);

                            //decompress BKP file
                            using (ZipArchive bkpArchive = ZipFile.OpenRead(tempBkpDataCopy.FullName))
                                foreach (ZipArchiveEntry bkpEntry in bkpArchive.Entries)
                                {
                                    // Entries are unpacked under the temp folder with their
                                    // relative paths kept. A folder entry such as "abc/" has an
                                    // empty Name, so only its directory is created, while
                                    // "abc/data.db" is written to temp\abc\data.db, overwriting
                                    // any earlier file.
                                    string bkpEntryPath = Path.Combine(tempBkpPath.FullName, bkpEntry.FullName);
                                    Directory.CreateDirectory(Path.GetDirectoryName(bkpEntryPath));
                                    if (bkpEntry.Name.Length > 0)
                                        bkpEntry.ExtractToFile(bkpEntryPath, true);
                                }

                            //check manifest
                            BackupManifest backupManifestInBkpFile = JsonSerializer.Deserialize<BackupManifest>(File.ReadAllText(tempBkpPath.GetFiles("backup_manifest.json").FirstOrDefault().FullName));
                            // backup_manifest.json is looked for only at the top level of the temp
                            // folder. If it is absent, FirstOrDefault yields null, and the
                            // NullReferenceException goes to the catch below, which shows its
                            // message.
                            String backupPDMServerVersion = backupManifestInBkpFile.ServerVersion;
                            backupSafeInfo = backupManifestInBkpFile.Safe;
                            // A manifest with no safe or no server version ends the restore with
                            // no message shown.
                            if (backupSafeInfo == null || String.IsNullOrWhiteSpace(backupPDMServerVersion))
                            {
                                return;
                            }

                            String currPDMServerVersion = pdmServerManifest.ServerVersion;
                            // Continues only when the backup's version is younger than or equal to
                            // the running server's, as judged by PDMServerVersion.
                            if (!this.isRestoreValid(currPDMServerVersion, backupPDMServerVersion))
                            {
                                MessageBox.Show(Language.RESTORE_SAFE_BACKUP_FILE_VERSION_HIGHER_ERROR_MSG, Language.RESTORE_SAFE_PAGE_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                return;
                            }
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.Message, Language.RESTORE_SAFE_PAGE_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }

                        //append manifest
                        List<PdmSafeInfo> updatedSafeList = new List<PdmSafeInfo>();
                        // The list holds the same PdmSafeInfo objects as the manifest, so setting
                        // State on a match below changes that manifest entry directly.
                        if (pdmServerManifest != null)
                        {
                            updatedSafeList.AddRange(pdmServerManifest.Safes);
                        }

                        // Matches on Guid with case ignored; only the first match is used if there
                        // are several.
                        PdmSafeInfo existingRestoreSafeInstance = updatedSafeList.Where(x => x.Guid.Equals(backupSafeInfo.Guid, StringComparison.OrdinalIgnoreCase)).FirstOrDefault();
                        try
                        {
                            // The confirmation depends on the match. An active safe with the same
                            // Guid asks OK/Cancel, an inactive one asks Yes/No with two line
                            // breaks put in, and no match asks the plain Yes/No confirmation. Any
                            // answer other than OK or Yes returns.
                            if (existingRestoreSafeInstance != null)
                            {
                                if (existingRestoreSafeInstance.State == SafeState.Active)
                                {
                                    //ask if sure to restore in this case
                                    if (MessageBox.Show(String.Format(Language.RESTORE_SAFE_ACTIVE_TARGET_SAFE_FOUND_WARNING, Environment.NewLine), Language.RESTORE_SAFE_PAGE_TITLE, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) != DialogResult.OK)
                                    {
                                        return;
                                    }
                                }
                                else
                                {
                                    //ask for confirmation
                                    if (MessageBox.Show(String.Format(Language.RESTORE_SAFE_TARGET_SAFE_FOUND_WARNING, Environment.NewLine, Environment.NewLine), Language.RESTORE_SAFE_PAGE_TITLE, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
                                    {
                                        return;
                                    }
                                }
                            }
                            else
                            {
                                if (MessageBox.Show(Language.RESTORE_SAFE_CONFIRM_MSG, Language.RESTORE_SAFE_PAGE_TITLE, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
                                {
                                    return;
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.Message, Language.RESTORE_SAFE_PAGE_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }

                        //move existing safe to backup location
                        DirectoryInfo targetSafeSourceLocation = ServerUtility.GetSafeDirectory(backupSafeInfo.Guid);
                        // Starts as true, so a safe with no folder on disk goes straight to the
                        // restore with nothing set aside.
                        bool isTempBackupDone = true;
                        DirectoryInfo tempBackupDir = null;
                        DirectoryInfo existingSafeTempBackupLocation = null;
                        try{
                            // The existing safe is copied, not moved, into a subfolder of the temp
                            // backup folder named for its Guid. The live folder stays intact until
                            // the restore step deletes it.
                            if (targetSafeSourceLocation != null && targetSafeSourceLocation.Exists)
                            {
                                tempBackupDir = new DirectoryInfo(ServerConstants.GetTempBackupFolderPathForBackup());
                                String backupFolderName = ServerConstants.GetBackupFolderName(backupSafeInfo.Guid);
                                existingSafeTempBackupLocation = tempBackupDir.CreateSubdirectory(backupFolderName);

                                ServerUtility.CopyDirectoryContentsRecursively(targetSafeSourceLocation.FullName, existingSafeTempBackupLocation.FullName);
                            }
                        }
                        catch (Exception ex)
                        {
                            isTempBackupDone = false;
                        }

                        // If setting the data aside fails, the restore stops before anything in
                        // the live safe folder is touched, and only the partial temp copy is
                        // deleted.
                        if (!isTempBackupDone)
                        {
                            //show failure message
                            MessageBox.Show(Language.RESTORE_SAFE_TEMP_BACKUP_FAILURE_WARNING, Language.RESTORE_SAFE_PAGE_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);

                            //delete temp location
                            try
                            {
                                if (tempBackupDir != null)
                                    tempBackupDir.Delete(true);
                            }
                            catch (Exception ex)
                            { }

                            //return
                            return;
                        }

                        //move restored safe to actual location
                        bool isRestoreDone = true;
                        // Any exception in this block, including a null manifest at the assignment
                        // below, marks the restore as failed and triggers the rollback.
                        try
                        {
                            // The archive must hold a top-level folder named exactly for the
                            // safe's Guid. Without it the restore counts as failed before the live
                            // folder is touched.
                            DirectoryInfo tempSafeDataLocation = tempBkpPath.GetDirectories(backupSafeInfo.Guid).FirstOrDefault();
                            if (tempSafeDataLocation == null)
                            {
                                isRestoreDone = false;
                            }
                            else
                            {
                                // The old folder is deleted before copying so files missing from
                                // the backup do not survive in the restored safe.
                                if (targetSafeSourceLocation != null && targetSafeSourceLocation.Exists)
                                {
                                    //existing safe folder present so delete it
                                    targetSafeSourceLocation.Delete(true);
                                }

                                // A null location means there is no safe folder at all. The safe
                                // root is created first, since CreateSubdirectory needs its
                                // parent, and the new folder is named by the backup Guid.
                                if (targetSafeSourceLocation == null)
                                {
                                    //safe folder is not present or has been moved so create new with backup guid
                                    DirectoryInfo safeRootDir = ServerUtility.GetSafeRootDirectory();
                                    Directory.CreateDirectory(safeRootDir.FullName);
                                    safeRootDir.Refresh();

                                    targetSafeSourceLocation = safeRootDir.CreateSubdirectory(backupSafeInfo.Guid);
                                }

                                ServerUtility.CopyDirectoryContentsRecursively(tempSafeDataLocation.FullName, targetSafeSourceLocation.FullName);

                                // A safe already in the manifest keeps its name and is set back to
                                // Active. A new entry gets the backup's Guid and a name that does
                                // not clash with the existing ones.
                                if (existingRestoreSafeInstance != null)
                                {
                                    existingRestoreSafeInstance.State = SafeState.Active;
                                }
                                else
                                {
                                    PdmSafeInfo restoreSafeInfo = new PdmSafeInfo();
                                    restoreSafeInfo.Guid = backupSafeInfo.Guid;
                                    restoreSafeInfo.Name = getUniqueSafeName(updatedSafeList, backupSafeInfo.Name);
                                    restoreSafeInfo.State = SafeState.Active;

                                    updatedSafeList.Add(restoreSafeInfo);
                                }

                                // The whole list, old entries included, replaces the manifest's
                                // safes and is written to the manifest path found earlier.
                                pdmServerManifest.Safes = updatedSafeList.ToArray();
                                ServerUtility.WriteManifest(safeManifest.FullName, pdmServerManifest);

                                //show success message
                                MessageBox.Show(Language.RESTORE_SAFE_SUCCESS, Language.RESTORE_SAFE_PAGE_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                        }
                        catch (Exception ex)
                        {
                            isRestoreDone = false;
                        }

                        // The failure message is shown first. The set-aside data is copied back
                        // only if a temp backup was made, and a second message appears if that
                        // copy also fails.
                        if (!isRestoreDone)
                        {
                            //restore back the backed up data
                            MessageBox.Show(Language.RESTORE_SAFE_FAILED_RESTORE_FROM_TEMP_BACKUP, Language.RESTORE_SAFE_PAGE_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);

                            try
                            {
                                if (existingSafeTempBackupLocation != null && existingSafeTempBackupLocation.Exists)
                                {
                                    if(targetSafeSourceLocation != null && targetSafeSourceLocation.Exists)
                                        targetSafeSourceLocation.Delete(true);

                                    if (targetSafeSourceLocation == null)
                                    {
                                        //safe folder is not present or has been moved so create new with backup guid
                                        DirectoryInfo safeRootDir = ServerUtility.GetSafeRootDirectory();
                                        Directory.CreateDirectory(safeRootDir.FullName);
                                        safeRootDir.Refresh();

                                        targetSafeSourceLocation = safeRootDir.CreateSubdirectory(backupSafeInfo.Guid);
                                    }

                                    ServerUtility.CopyDirectoryContentsRecursively(existingSafeTempBackupLocation.FullName, targetSafeSourceLocation.FullName);
                                }
                            }
                            catch (Exception ex)
                            {
                                //show failure message
                                MessageBox.Show(Language.RESTORE_SAFE_FAILED_RESTORE_FROM_TEMP_BACKUP_FAILED, Language.RESTORE_SAFE_PAGE_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                        }

                        //delete temp backup target safe directory - may be even if backup failed - chances are that safe still exists at source location
                        try
                        {
                            // The temp backup is deleted after both success and rollback; errors
                            // while deleting are ignored.
                            if (tempBackupDir != null)
                                tempBackupDir.Delete(true);
                        }
                        catch(Exception ex)
                        { }
                    }
                    finally
                    {
                        // Runs on every exit from the block above, including declined prompts, so
                        // the unpacked archive and its copy are always removed.
                        if(tempBkpPath.Exists)
                            tempBkpPath.Delete(true);
                    }
                }
                catch(Exception ex)
                {
                    // Exceptions not caught by the inner handlers, such as a failure to create or
                    // copy into the temp folder, are shown here before the finally closes the
                    // form.
                    MessageBox.Show(ex.Message, Language.RESTORE_SAFE_PAGE_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                finally
                {
                    this.Close();
                }
            }
        }

        /// <summary>
        /// Renames a safe whose name is already used, ignoring case, in at most ten rounds. With
        /// "Vault", "Vault Restored" and "Vault Restored (2)" all taken, the rounds give "Vault
        /// Restored", then "Vault Restored (2)", then "Vault Restored (3)". A null list returns the
        /// name unchanged.
        /// </summary>
        private String getUniqueSafeName(List<PdmSafeInfo> safeInfos, String restoreSafeName)
        {
            String uniqueSafeName = restoreSafeName;

            if (safeInfos != null)
            {
                // RESTORE word will be added to unique safe name
                String RestoreKeyWord = " Restored";
                int openParenNum = 1;       // number within parenthesis
                int i = 1;
                while (safeInfos.Where(x => x.Name.Equals(uniqueSafeName, StringComparison.OrdinalIgnoreCase)).Count() > 0)
                {
                    // Caps the work at ten changes. The name returned after the cap may still
                    // match an existing safe.
                    if (i > 10)
                        break;
                    if (!uniqueSafeName.Contains(RestoreKeyWord, StringComparison.OrdinalIgnoreCase))
                    {
                        uniqueSafeName = uniqueSafeName + RestoreKeyWord;
                    }
                    else
                    {
                        // The first numbered form is "(2)", because openParenNum starts at 1 and
                        // is raised before use.
                        if (uniqueSafeName.EndsWith(RestoreKeyWord, StringComparison.OrdinalIgnoreCase))
                        {
                            openParenNum++;
                            uniqueSafeName = uniqueSafeName + " (" + openParenNum.ToString() + ")";
                        }
                        else
                        {
                            string safeNameCmpStr = RestoreKeyWord + " (";
                            // This search, unlike the checks above, is case-sensitive. If the
                            // marker is not found, or the text after it minus its final character
                            // is not a number, the name stays the same and the loop just uses up
                            // its rounds.
                            int start = uniqueSafeName.IndexOf(safeNameCmpStr);
                            if (start > -1)
                            {
                                String openParenNumStr = uniqueSafeName.Substring(start + safeNameCmpStr.Length);

                                int num;
                                if (int.TryParse(openParenNumStr.Substring(0, openParenNumStr.Length - 1), out num))
                                {
                                    // The new number is one above both the parsed number and the
                                    // counter. For "X Restored (5)", parsing 5 gives "X Restored
                                    // (6)".
                                    if (num >= openParenNum)
                                        openParenNum = num + 1;

                                    uniqueSafeName = uniqueSafeName.Substring(0, start);
                                    uniqueSafeName = uniqueSafeName + RestoreKeyWord + " (" + openParenNum.ToString() + ")";
                                }
                            }
                        }
                    }
                    i++;
                }
            }

            return uniqueSafeName;
        }

        /// <summary>
        /// Wraps both strings in PDMServerVersion and returns whether the backup's version is
        /// younger than or equal to the current one; false leads to the version warning.
        /// </summary>
        private bool isRestoreValid(String currentServerVersion, String backupFileServerVersion)
        {
            PDMServerVersion serverVersion = new PDMServerVersion(currentServerVersion);
            return new PDMServerVersion(backupFileServerVersion).isYoungerThanOrEqualTo(serverVersion);
        }
        /// <summary>
        /// Releases the designer container if one was set, then lets the base form dispose its
        /// controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out four rows: label, path box with a Browse button in an 80/20 split, a filler
        /// row, then buttons. The right-to-left flow puts Cancel at the far right. OK and Cancel
        /// are wired to MouseClick, which keyboard activation does not raise.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.cancelBtn = new System.Windows.Forms.Button();
            this.okBtn = new System.Windows.Forms.Button();
            this.backupLocationTextBox = new System.Windows.Forms.TextBox();
            this.browseButton = new System.Windows.Forms.Button();
            this.chooseFileLabel = new System.Windows.Forms.Label();
            this.tableLayoutPanel1.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 80F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel1, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.backupLocationTextBox, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.browseButton, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.chooseFileLabel, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 4;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 36F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(484, 311);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // flowLayoutPanel1
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.flowLayoutPanel1, 2);
            this.flowLayoutPanel1.Controls.Add(this.cancelBtn);
            this.flowLayoutPanel1.Controls.Add(this.okBtn);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(3, 278);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(478, 30);
            this.flowLayoutPanel1.TabIndex = 1;
            // 
            // cancelBtn
            // 
            this.cancelBtn.Location = new System.Drawing.Point(400, 3);
            this.cancelBtn.Name = "cancelBtn";
            this.cancelBtn.Size = new System.Drawing.Size(75, 23);
            this.cancelBtn.TabIndex = 1;
            this.cancelBtn.Text = "Cancel";
            this.cancelBtn.UseVisualStyleBackColor = true;
            this.cancelBtn.MouseClick += new System.Windows.Forms.MouseEventHandler(this.cancelBtn_MouseClick);
            // 
            // okBtn
            // 
            this.okBtn.Location = new System.Drawing.Point(319, 3);
            this.okBtn.Name = "okBtn";
            this.okBtn.Size = new System.Drawing.Size(75, 23);
            this.okBtn.TabIndex = 0;
            this.okBtn.Text = "OK";
            this.okBtn.UseVisualStyleBackColor = true;
            this.okBtn.MouseClick += new System.Windows.Forms.MouseEventHandler(this.okBtn_MouseClick);
            // 
            // backupLocationTextBox
            // 
            this.backupLocationTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.backupLocationTextBox.Location = new System.Drawing.Point(3, 33);
            this.backupLocationTextBox.Name = "backupLocationTextBox";
            this.backupLocationTextBox.Size = new System.Drawing.Size(381, 23);
            this.backupLocationTextBox.TabIndex = 2;
            // 
            // browseButton
            // 
            this.browseButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.browseButton.Location = new System.Drawing.Point(390, 33);
            this.browseButton.Name = "browseButton";
            this.browseButton.Size = new System.Drawing.Size(91, 24);
            this.browseButton.TabIndex = 3;
            this.browseButton.Text = "Browse";
            this.browseButton.UseVisualStyleBackColor = true;
            this.browseButton.Click += new System.EventHandler(this.browseButton_Click);
            // 
            // chooseFileLabel
            // 
            this.chooseFileLabel.AutoSize = true;
            this.tableLayoutPanel1.SetColumnSpan(this.chooseFileLabel, 2);
            this.chooseFileLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chooseFileLabel.Location = new System.Drawing.Point(3, 0);
            this.chooseFileLabel.Name = "chooseFileLabel";
            this.chooseFileLabel.Size = new System.Drawing.Size(478, 30);
            this.chooseFileLabel.TabIndex = 4;
            this.chooseFileLabel.Text = "Choose Backup File:";
            this.chooseFileLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // RestorePage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(484, 311);
            this.Controls.Add(this.tableLayoutPanel1);
            this.MinimumSize = new System.Drawing.Size(500, 350);
            this.Name = "RestorePage";
            this.Text = "RestorePage";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
