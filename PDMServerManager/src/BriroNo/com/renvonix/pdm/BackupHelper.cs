using BriroNo.com.renvonix.resources;
using System;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace BriroNo.com.renvonix.pdm
{
    /// <summary>
    /// Backs up one safe: zips the safe's folder into
    /// &lt;location&gt;/Backup_&lt;safe&gt;_&lt;time&gt;.AD_PDM_BKP through ZipFileHelper, which
    /// skips the uploads and Tmp folders and adds backup_manifest.json for a backup page. The zip
    /// helper is handed to the caller before it runs, so the caller can cancel it and read its
    /// error afterwards.
    /// </summary>
    public class BackupHelper
    {
        private PdmSafeInfo safeInfo;
        private string backupLocation;
        private BasePage ownerPage;
        private bool notify;
        private Action<ZipFileHelper> initBackupIdentifier;

        public BackupHelper(PdmSafeInfo safeInfo, string backupLocation, BasePage ownerPage, bool notify, Action<ZipFileHelper> initBackupIdentifier)
        {
            this.safeInfo = safeInfo;
            this.backupLocation = backupLocation;
            this.ownerPage = ownerPage;
            this.notify = notify;
            this.initBackupIdentifier = initBackupIdentifier;
        }

        /// <summary>
        /// Returns the path of the written archive, or null when the backup failed or was
        /// cancelled (the zip helper has already reported it).
        /// </summary>
        public async Task<string> backup()
        {
            DirectoryInfo safeDirectory = safeInfo != null ? ServerUtility.GetSafeDirectory(safeInfo.Guid) : null;
            string sourceDirectory = safeDirectory != null ? safeDirectory.FullName : string.Empty;
            string targetFile = Path.Combine(backupLocation ?? string.Empty, ServerConstants.GetBackupFileName(safeInfo != null ? safeInfo.Name : string.Empty));

            ZipFileHelper zipFileHelper = new ZipFileHelper(sourceDirectory, targetFile, ownerPage, notify);
            if (initBackupIdentifier != null)
            {
                initBackupIdentifier(zipFileHelper);
            }

            if (safeDirectory == null)
            {
                zipFileHelper.OperationError = new DirectoryNotFoundException(safeInfo != null ? safeInfo.Name : string.Empty);
                report(zipFileHelper.OperationError.Message, MessageBoxIcon.Error);
                return null;
            }

            if (string.IsNullOrWhiteSpace(backupLocation))
            {
                zipFileHelper.OperationError = new ArgumentException(Language.BACKUP_LOCATION_NOT_SET);
                report(Language.BACKUP_LOCATION_NOT_SET, MessageBoxIcon.Error);
                return null;
            }

            Directory.CreateDirectory(backupLocation);

            bool success = await zipFileHelper.CreateZipFile();
            if (!success)
            {
                return null;
            }

            report(Language.BACKUP_SAFE_SUCCESS, MessageBoxIcon.Information);
            return targetFile;
        }

        private void report(string message, MessageBoxIcon icon)
        {
            if (notify)
            {
                MessageBox.Show(message, Language.BACKUP_SAFE_PAGE_TITLE, MessageBoxButtons.OK, icon);
            }
            else
            {
                // console for the scheduled (unattended) backups
                Console.WriteLine(message);
            }
        }
    }
}
