/*
 * Maps an item path, with any query string removed, to a FileInfo under the repository and does
 * the disk work for an item: ranged reads, chunked writes, copies, moves and deletes. Most methods
 * refresh fileInfo first, and a missing source file makes reads, moves and deletes do nothing.
 * Version snapshots and revision copies use the same class pointed at other paths.
 */
using ITHit.WebDAV.Server;
using WelviZa.Exception;
using System;
using System.IO;
using System.Threading.Tasks;

namespace ZensaNor
{
    /// <summary>
    /// File on disk for a file item (or a version, or a package): the item path mapped into the
    /// safe's repository.
    /// </summary>
    public class PDMFileStorage : IPDMFileSystemItem
    {
        /// <summary>
        /// Size of the read and write buffers and of the stream's own buffer.
        /// </summary>
        const int bufSize = 1048576;   // 1MB

        protected PDMContext Context { get; private set; }
        private PDMFile PDMFile { get; set; }
        /// <summary>
        /// Kept from the constructor: 0 for live content, the version number for a version's
        /// storage.
        /// </summary>
        private long serialNumber;

        public FileInfo fileInfo { get; private set; }

        public PDMFileStorage(PDMContext context, PDMFile pdmFile, string path, long serialNumber)
        {
            Context = context;
            PDMFile = pdmFile;
            this.serialNumber = serialNumber;
            // A query is cut off before mapping, so "a.txt?version=3" maps to the same file as
            // "a.txt".
            int query = path.IndexOf('?');
            fileInfo = new FileInfo(context.MapPath(query >= 0 ? path.Substring(0, query) : path));
        }

        public Task CreateChildItem(string name, ItemType itemType)
        {
            // A file cannot hold children, so this always throws Conflict.
            throw new DavException(PDMErrors.ZENSANOR_E_DEST_ITEM_NOT_FOLDER.ToString(), DavStatus.CONFLICT);
        }

        public async Task ReadAsync(Stream output, long startIndex, long count)
        {
            fileInfo.Refresh();
            if (!fileInfo.Exists)
            {
                return;
            }
            // Sharing ReadWrite and Delete lets a read go on while another request rewrites or
            // deletes the file.
            await using (FileStream stream = new FileStream(fileInfo.FullName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete, bufSize, true))
            {
                stream.Seek(startIndex, SeekOrigin.Begin);
                // The buffer is at most 1 MB and at least 1 byte; with a count of 0 a single byte
                // is allocated and nothing is copied.
                byte[] buffer = new byte[Math.Min(bufSize, Math.Max(count, 1))];
                int read;
                // Stops after count bytes or at the end of the file, whichever comes first; a
                // start past the end copies nothing.
                while (count > 0 && (read = await stream.ReadAsync(buffer, 0, (int)Math.Min(buffer.Length, count))) > 0)
                {
                    await output.WriteAsync(buffer, 0, read);
                    count -= read;
                }
            }
        }

        /// <summary>
        /// Writes the stream from startIndex on; true when the file has reached totalFileSize.
        /// </summary>
        public async Task<bool> WriteAsync(Stream content, string contentType, long startIndex, long totalFileSize)
        {
            Directory.CreateDirectory(fileInfo.DirectoryName);
            // Starting at 0 truncates through FileMode.Create; later pieces open the existing
            // file.
            await using (FileStream stream = new FileStream(fileInfo.FullName, startIndex == 0 ? FileMode.Create : FileMode.OpenOrCreate, FileAccess.Write, FileShare.Read, bufSize, true))
            {
                // A gap is refused: with 100 bytes stored, a piece starting at 200 fails with
                // Precondition Failed, while one starting at 50 succeeds and cuts the file back to
                // 50 bytes first.
                if (stream.Length < startIndex)
                {
                    throw new DavException(PDMErrors.ZENSANOR_E_PREVIOUS_PIECE_OF_FILE_NOTUPLOADED.ToString(), DavStatus.PRECONDITION_FAILED);
                }
                stream.SetLength(startIndex);
                stream.Seek(startIndex, SeekOrigin.Begin);
                // A total of 0 or less means the size is unknown, so the request body is read to
                // its end.
                long remaining = totalFileSize > 0 ? totalFileSize - startIndex : long.MaxValue;
                byte[] buffer = new byte[bufSize];
                int read;
                while (remaining > 0 && (read = await content.ReadAsync(buffer, 0, (int)Math.Min(buffer.Length, remaining))) > 0)
                {
                    await stream.WriteAsync(buffer, 0, read);
                    remaining -= read;
                }
                fileInfo.Refresh();
                // With total 300 and start 200, reading 100 bytes gives length 300 and true; a
                // shorter body gives false, so the client can send the rest as another piece.
                return totalFileSize <= 0 || stream.Length >= totalFileSize;
            }
        }

        /// <summary>
        /// Copies the content to another file (the folder is created when missing).
        /// </summary>
        public async Task CopyToFileAsync(string targetPath)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(targetPath));
            fileInfo.Refresh();
            if (fileInfo.Exists)
            {
                // Any existing file at the target is overwritten.
                File.Copy(fileInfo.FullName, targetPath, true);
            }
            else
            {
                // A missing source leaves an empty target file, so the target exists after either
                // branch.
                await using (File.Create(targetPath)) { }
            }
        }

        public async Task CopyToAsync(IItemCollectionAsync destFolder, string destName, bool deep, MultistatusException multistatus)
        {
            PDMFolder destPDMFolder = (PDMFolder)destFolder;
            await CopyToFileAsync(Path.Combine(destPDMFolder.FolderStorage.FullPath, destName));
        }

        public async Task MoveToAsync(IItemCollectionAsync destFolder, string destName, MultistatusException multistatus)
        {
            PDMFolder destPDMFolder = destFolder as PDMFolder;
            if (destPDMFolder == null)
            {
                throw new DavException(PDMErrors.ZENSANOR_E_TARGET_FOLDER_DOESNT_EXIST.ToString(), DavStatus.CONFLICT);
            }
            string target = Path.Combine(destPDMFolder.FolderStorage.FullPath, destName);
            Directory.CreateDirectory(destPDMFolder.FolderStorage.FullPath);
            fileInfo.Refresh();
            if (fileInfo.Exists)
            {
                // A file already at the target is overwritten; when the source is missing, nothing
                // moves and no error is raised.
                fileInfo.MoveTo(target, true);
            }
        }

        public async Task DeleteAsync()
        {
            fileInfo.Refresh();
            if (fileInfo.Exists)
            {
                fileInfo.Delete();
            }
        }

        /// <summary>
        /// Copies the content of the given version under .system/.revisions/&lt;revision&gt;/&lt;item path&gt;.
        /// </summary>
        public async Task putUnderRevisionDirectory(string itemPath, int versionNumber, string name, long revisionId)
        {
            // The path is decoded, the "<safe id>/" segment removed and outer slashes trimmed;
            // with safe id 7, "/7/docs/sub" becomes "docs/sub".
            string relative = EncodeUtil.DecodeUrlPart(itemPath ?? string.Empty).Replace(Context.PDMSafe.SafeId + "/", "").Trim('/');
            // Reads the owning file's version snapshot, not this storage's own file.
            string source = Context.MapPath("/" + Context.PDMSafe.SafeId + "/" + PDMFile.VERSIONS_PATH + "/" + PDMFile.ItemId + "/" + versionNumber);
            string target = Path.Combine(Context.PDMSafe.RepositoryPath, ".system", ".revisions", revisionId.ToString(), relative.Replace('/', Path.DirectorySeparatorChar), name);
            // When the version has no snapshot, nothing is copied and no error is raised.
            if (File.Exists(source))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(source, target, true);
            }
        }

        public async Task SetFileStorageAttributesAsync(FileAttributes value)
        {
            // Does nothing when no file exists.
            if (fileInfo.Exists)
                fileInfo.Attributes = value;
        }
    }
}
