/*
 * Zips a folder into a new archive on a worker thread, with the folder's own name as the top
 * entry, while reporting progress to the owning page. Progress reaches the page on its UI thread
 * only if the page implements IProgressIndicator. If the page implements IPDMServerBackup, a
 * backup_manifest.json describing the safe and server version is added at the archive root.
 * CancelZipOperation stops the walk between files and folders. Each instance is meant for one
 * CreateZipFile call, since its finally block disposes the token source and drops the page
 * reference.
 */
using BriroNo.com.renvonix.resources;
using System;
using System.IO;
using System.IO.Compression;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace BriroNo.com.renvonix.pdm
{
    public class ZipFileHelper
    {
        private string sourceDirectory;
        private string targetFile;
        private BasePage ownerPage;
        private bool notify;
        private CancellationTokenSource cancellationTokenSource;
        private bool processInProgress;
        private Exception operationError;

        public ZipFileHelper(string sourceDirectory, string targetFile, BasePage ownerPage, bool notify)
        {
            this.sourceDirectory = sourceDirectory;
            this.targetFile = targetFile;
            this.ownerPage = ownerPage;
            this.notify = notify;
        }

        /// <summary>
        /// Returns true on success. Any failure, cancellation included, is stored in OperationError
        /// and returns false, after a message box when notify is set or a console line otherwise.
        /// ConfigureAwait(true) resumes on the caller's context, so the message box and the cleanup
        /// run on the UI thread.
        /// </summary>
        public async Task<bool> CreateZipFile()
        {
            this.cancellationTokenSource = new CancellationTokenSource();

            try
            {
                // awaiting the Task.Run operation
                await Task.Run(() => { CreateZipFromDirectoryWithTopDirectory(this.sourceDirectory, this.targetFile, cancellationTokenSource.Token); }).ConfigureAwait(true);

                // we return we pass
                return true;
            }
            catch (Exception e)
            {
                // failed          
                OperationError = e;

                if (notify)
                {
                    // any user facing
                    var title = this.ownerPage != null ? this.ownerPage.Text : Language.ERROR;
                    MessageBox.Show(e.Message, title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    // console for service mode
                    Console.WriteLine(e.Message);
                }
                
                // we return we failed
                return false;
            }
            finally
            {
                this.processInProgress = false;

                // After this point, CancelZipOperation does nothing, and a later run would see no
                // page for progress or the manifest.
                cancellationTokenSource.Dispose();
                this.cancellationTokenSource = null;
                this.ownerPage = null;
            }
        }

        /// <summary>
        /// Only requests cancellation. The worker notices it before the next file or folder, and
        /// the pending CreateZipFile returns false.
        /// </summary>
        public void CancelZipOperation()
        {
            cancellationTokenSource?.Cancel();
        }

        public bool ProcessInProgress
        {
            get
            {               
                return this.processInProgress;
            }
        }

        public Exception OperationError
        {
            get
            {
                return this.operationError;
            }
            set
            {
                this.operationError = value;
            }
        }

        /// <summary>
        /// Called from the worker thread. Invoke marshals the call to the page's UI thread and
        /// blocks the worker until it returns; the re-entered call then goes straight to
        /// UpdateProgress.
        /// </summary>
        private void UpdateProgressBar(int percentage)
        {
            if (cancellationTokenSource.IsCancellationRequested) return;

            if (this.ownerPage != null && this.ownerPage.InvokeRequired)
            {
                this.ownerPage.Invoke(new Action<int>(UpdateProgressBar), new object[] { percentage });
                return;
            }

            var normalBackupPage = this.ownerPage as IProgressIndicator;
            if (normalBackupPage != null)
            {
                normalBackupPage.UpdateProgress(percentage);
            }
        }

        /// <summary>
        /// ZipArchiveMode.Create makes ZipFile.Open fail if the target file already exists.
        /// </summary>
        private void CreateZipFromDirectoryWithTopDirectory(string sourceDirectory, string zipFilePath, CancellationToken cancellationToken)
        {
            this.processInProgress = true;

            // get the name of the directory to include in the zip
            string dirName = new DirectoryInfo(sourceDirectory).Name;

            using (var zip = System.IO.Compression.ZipFile.Open(zipFilePath, ZipArchiveMode.Create))
            {
                // The total counts every file under the source, including those in folders that
                // AddDirectoryToZip skips, so progress finishes below 100 when those folders hold
                // files.
                int numberOfAllFiles = Directory.GetFiles(sourceDirectory, "*.*", SearchOption.AllDirectories).Length;
                int progress = 0;
                AddDirectoryToZip(sourceDirectory, zip, dirName, ref progress, numberOfAllFiles, cancellationToken);

                var page = this.ownerPage as IPDMServerBackup;
                if (page != null)
                {
                    // if backup let's add the manifest file for the safe
                    PdmSafeInfo safeInfo = page.SafeInfo;
                    // Needs a readable safes manifest, whose ServerVersion is copied into the
                    // backup manifest.
                    PdmServerManifest serverManifest = ServerUtility.GetSafesManifest();

                    // The manifest is written to a temporary file first because
                    // CreateEntryFromFile takes a path; the file is deleted once it has been
                    // added.
                    string tempFilePath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "backup_manifest.json");
                    
                    // filter out the storage in the manifest
                    PdmSafeInfo modifiedSafe = new PdmSafeInfo();
                    modifiedSafe.Guid = safeInfo.Guid;
                    modifiedSafe.Name = safeInfo.Name;
                    modifiedSafe.State = safeInfo.State;
                    string manifestContentTempSave = System.Text.Json.JsonSerializer.Serialize(
                        new BackupManifest() { Safe = modifiedSafe, ServerVersion = serverManifest.ServerVersion });
                    File.WriteAllText(tempFilePath, manifestContentTempSave);

                    string entryName = $"backup_manifest.json";
                    zip.CreateEntryFromFile(tempFilePath, entryName, CompressionLevel.Optimal);

                    File.Delete(tempFilePath);
                }
            }
        }

        /// <summary>
        /// Entry keys use forward slashes: source D:\Data\Safe1 gives Safe1, its file a.txt gives
        /// Safe1/a.txt, and its subfolder Root gives Safe1/Root. The explicit folder entry keeps
        /// empty folders in the archive. The uploads and Root/Tmp folders get their own entry but
        /// none of their contents.
        /// </summary>
        private void AddDirectoryToZip(string sourceDirectory, ZipArchive zipArchive, string directoryKey, ref int progress, int totalCount, CancellationToken cancellationToken)
        {
            zipArchive.CreateEntry(directoryKey + "/", CompressionLevel.Optimal);

            if (directoryKey.EndsWith(".system/.data/.uploads") || directoryKey.EndsWith(@"Root/Tmp"))
                return;

            // add the files from this directory
            string[] files = Directory.GetFiles(sourceDirectory, "*.*");
            foreach (var file in files)
            {
                if (cancellationToken.IsCancellationRequested)
                {
                    // Throws OperationCanceledException, which CreateZipFile catches and reports
                    // as a failure.
                    cancellationToken.ThrowIfCancellationRequested();
                }

                var fileInfo = new FileInfo(file);
                string storedName = directoryKey + "/" + fileInfo.Name;
                zipArchive.CreateEntryFromFile(file, storedName, CompressionLevel.Optimal);

                // The counter is shared across the recursion through ref, so it runs over the
                // whole tree; for example, 3 of 8 files gives (int)37.5, which is 37 percent.
                progress++;

                //Calculate percentage
                var percentage = (int)(((double)progress / (double)totalCount) * 100.0);

                // update the progress
                UpdateProgressBar(percentage);
            }

            // add directroy content
            string[] directories = Directory.GetDirectories(sourceDirectory);
            foreach (var directory in directories)
            {
                if (cancellationToken.IsCancellationRequested)
                {
                    cancellationToken.ThrowIfCancellationRequested();
                }

                var directoryInfo = new DirectoryInfo(directory);
                AddDirectoryToZip(directory, zipArchive, directoryKey + "/" + directoryInfo.Name, ref progress, totalCount, cancellationToken);
            }
        }
    }
}
