/*
 * Backs a WebDAV folder with a directory on disk. The constructor maps the WebDAV path to a
 * directory through the context, and the other methods create child files or subfolders, create
 * the destination directory on copy, move or delete the directory, and report upload-related
 * properties. Moves reject a destination whose path starts with this folder's path, and failures
 * are either recorded in a multistatus against the destination href or rethrown as DavException.
 */
using WelviZa.Exception;
using ITHit.WebDAV.Server;
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace ZensaNor
{
     public class PDMFolderStorage : IPDMFileSystemItem
    {

        protected PDMContext Context { get; private set; }
        private PDMFolder PDMFolder { get; set; }
        private readonly DirectoryInfo folderInfo;
        private long serialNumber;
        const int bufSize = 1048576;   // 1MB 

        public string FullPath
        {
            // Trailing separators are trimmed so that Path.Combine in copy and move builds
            // "dest\name" rather than "dest\\name".
            get { return folderInfo.FullName.TrimEnd(Path.DirectorySeparatorChar); }
        }

        public long ContentLength
        {
            get { return 0; }
        }

        public PDMFolderStorage(PDMContext context, PDMFolder pdmFolder, string path, long serialNumber)
        {
            Context = context;
            this.PDMFolder = pdmFolder;

            // Trimming here keeps folderInfo.FullName free of a trailing separator, which the
            // case-insensitive path comparison in MoveToAsync relies on.
            string folderPath = context.MapPath(path).TrimEnd(Path.DirectorySeparatorChar);
            folderInfo = new DirectoryInfo(folderPath);

            this.serialNumber = serialNumber;

        }

        public async Task CreateChildItem(string name, ItemType itemType)
        {
            // Creates this directory first so that adding a child to a folder not yet on disk
            // still succeeds.
            if (!folderInfo.Exists) 
                folderInfo.Create();

            switch (itemType)
            {
                case ItemType.File:
                    string pathToFile = Path.Combine(folderInfo.FullName, name);
                    // FileMode.CreateNew throws IOException if the file already exists, so an
                    // existing file is never truncated; the stream is closed at once, leaving an
                    // empty file.
                    await using (new FileStream(pathToFile, FileMode.CreateNew)) { }
                    break;
                case ItemType.Folder:
                    var isRoot = folderInfo.Parent == null;
                    // A directory with no parent is a drive root, so the subfolder goes under the
                    // repository path instead, using the Windows "\\?\" prefix for long paths.
                    var dstFolderInfo = isRoot ? new DirectoryInfo(@"\\?\" + Context.RepositoryPath.TrimEnd(Path.DirectorySeparatorChar)) : folderInfo;
                    dstFolderInfo.CreateSubdirectory(name);
                    break;
            }
        }

        public virtual async Task ReadAsync(Stream output, long startIndex, long count)
        {

        }

        public virtual async Task<bool> WriteAsync(Stream content, string contentType, long startIndex, long totalFileSize)
        {
            return true;
        }

        public async Task CopyToAsync(IItemCollectionAsync destFolder, string destName, bool deep, MultistatusException multistatus)
        {
            var destPDMFolder = (PDMFolder)destFolder;
            string destFolderPath = Path.Combine(destPDMFolder.FolderStorage.FullPath, destName);
            // The encoded href identifies the destination when an error is added to the
            // multistatus response.
            string destHrefEncoded = destPDMFolder.Path + EncodeUtil.EncodeUrlPart(destName);

            try
            {
                if (!Directory.Exists(destFolderPath))
                    Directory.CreateDirectory(destFolderPath);
            }
            catch (DavException ex)
            {
                multistatus.AddInnerException(destHrefEncoded, ex);
            }
        }

        public async Task MoveToAsync(IItemCollectionAsync destFolder, string destName, MultistatusException multistatus)
        {

            if (!(destFolder is PDMFolder))
                throw new DavException(PDMErrors.ZENSANOR_E_TARGET_FOLDER_DOESNT_EXIST.ToString(),
                    DavStatus.CONFLICT);

            var destPDMFolder = (PDMFolder)destFolder;
            
            if (IsRecursive(destPDMFolder))
                throw new DavException(PDMErrors.ZENSANOR_E_CANNOT_MOVE_FOLDER_TO_SUBTREE.ToString(), DavStatus.FORBIDDEN);

            // The "_temp" path is used only for a rename of this folder onto itself that differs
            // in letter case.
            string destFolderPath = Path.Combine(destPDMFolder.FolderStorage.FullPath, destName + "_temp");
            string destFolderPathRead = Path.Combine(destPDMFolder.FolderStorage.FullPath, destName);
            string destHrefEncoded = destPDMFolder.Path + EncodeUtil.EncodeUrlPart(destName);

            try
            {
                // Example: moving "C:\repo\docs" to "Docs" matches here ignoring case, so the
                // folder moves to "Docs_temp" and then to "Docs". On a case-insensitive file
                // system a direct move would target the same directory.
                if (folderInfo.FullName.Equals(destFolderPathRead, StringComparison.InvariantCultureIgnoreCase))
                {
                    folderInfo.MoveTo(destFolderPath);
                    DirectoryInfo dirInfo = new DirectoryInfo(destFolderPath);
                    dirInfo.MoveTo(destFolderPathRead);
                }
                else
                {
                    folderInfo.MoveTo(destFolderPathRead);
                }
            }
            catch (DavException ex)
            {
                multistatus.AddInnerException(destHrefEncoded, ex);
            }
        }


        public async Task DeleteAsync(MultistatusException multistatus)
        {
            await DeleteAsync();
        }

        public async Task DeleteAsync()
        {
            try
            {
                if (folderInfo.Exists)
                    folderInfo.Delete();
            }
            catch (Exception ex)
            {
                // DirectoryInfo.Delete without the recursive flag fails on a non-empty directory,
                // and that IOException is wrapped here with the unable-to-delete code.
                DavException davException = new DavException(PDMErrors.ZENSANOR_E_UNABLE_TO_DELETE.ToString(), ex);
                throw davException;
            }
        }

        #region IResourceUpload Members

        public DateTime LastChunkSaved
        {
            get
            {
                // A missing directory reports DateTime.MinValue instead of a real time.
                if (!folderInfo.Exists)
                    return DateTime.MinValue;
                else
                    return folderInfo.LastWriteTimeUtc;
            }
        }


        public long BytesUploaded
        {
            // Mirrors ContentLength, so a folder always reports zero bytes.
            get { return ContentLength; }
        }

        public long TotalContentLength { get; private set; }

        #endregion

        public DirectoryInfo FolderInfo { get { return folderInfo; } }

        public async Task SetFileStorageAttributesAsync(FileAttributes value)
        {
            if (folderInfo.Exists)
                folderInfo.Attributes = value;
        }

        /// <summary>
        /// Example: with this folder at "/docs/", a destination of "/docs/sub/" starts with it and
        /// is treated as a move into its own subtree.
        /// </summary>
        private bool IsRecursive(PDMFolder destFolder) => destFolder.Path.StartsWith(PDMFolder.Path);

        internal static bool ContainsDownloadParam(string url)
        {
            var paramsIndex = url.IndexOf('?');
            // The bounds skip a '?' at index 0 and a '?' that ends the URL. Example:
            // "/f/a.txt?x=1&download=true" yields "x=1&download=true", and the second part starts
            // with "download", so the result is true.
            if(paramsIndex > 0 && paramsIndex < url.Length-1)
            {
                var paramsStr = url[(paramsIndex + 1)..];
                var urlParams = paramsStr.Split('&');
                return urlParams.Any(p => p.StartsWith("download"));
            }
            return false;
        }
    }
}
