/*
 * Checks and applies zip packages of files being checked in, resolves request paths to hierarchy
 * items within the current safe, and turns database query rows into file, folder and item objects.
 * A package is first scanned by validateFilesCheckin, and only if that passes does
 * updateAndCheckinFiles walk it again. That second pass creates missing folders and files, writes
 * content, and checks each file in and back out. A failure during that pass sets Exception, which
 * makes BeforeResponseAsync roll back the database transaction instead of committing it.
 * GetHierarchyItemAsync strips the id of pdmSafe (chosen by setCurrentSafe from the request path)
 * from incoming paths, and prependSafeNameToItem puts it back onto returned items.
 */
namespace ZensaNor
{
    using com.renvonix.pdm;

    using ICSharpCode.SharpZipLib.Zip;
    using ITHit.Server;
    using ITHit.WebDAV.Server;
    using ITHit.WebDAV.Server.Class1;
    using ITHit.WebDAV.Server.Class2;
    using ITHit.WebDAV.Server.DeltaV;
    using ITHit.WebDAV.Server.Paging;
    using Microsoft.AspNetCore.Http;
    using Microsoft.Data.Sqlite;

    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.IO;
    using System.Linq;
    using System.Security.Principal;
    using System.Threading.Tasks;

    using WelviZa.Data;
    using WelviZa.Database;
    using WelviZa.Exception;

    public partial class PDMContext : ContextCoreAsync<IHierarchyItemAsync>, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Scans a check-in package without changing anything and reports whether it may be
        /// applied. An existing file flagged in its extra data as already present is listed under
        /// the cannot-overwrite error. A project reference outside the first entry's project or
        /// library is listed under the destination error. An existing file whose client lacks its
        /// token goes to the unauthorized list. Any of these sets Success to false, but scanning
        /// continues so every problem is reported.
        /// </summary>
        internal async Task<PdmServerUpdateInfo> validateFilesCheckin(string packageFile)
        {
            PdmServerUpdateInfo updateResult = new PdmServerUpdateInfo(true);
            List<PdmItemInfo> result = new List<PdmItemInfo>();

            ZipInputStream zipInputStream = null;
            IList<string> unauthorizedFiles = new List<string>();

            try
            {
                String firstItemPath = null;
                Dictionary<string, IList<string>> failedItems = updateResult.Failed;
                // Set before the stream is opened so entry names are decoded with this code page;
                // ZipStrings is static, so the setting applies library-wide.
                ZipStrings.CodePage = 1200;
                zipInputStream = new ZipInputStream(File.OpenRead(packageFile));
                for (ZipEntry theEntry; (theEntry = zipInputStream.GetNextEntry()) != null;)
                {
                    long contentSize = theEntry.Size;
                    // Entry names can carry null characters, which are stripped before the name is
                    // used as a hierarchy path.
                    string relativePath = theEntry.Name.Replace("\0", string.Empty);
                    IHierarchyItemAsync found_item = await getItemByPathAsync(relativePath);
                    // Only entries that already exist as files get the overwrite and token checks;
                    // new paths pass both.
                    PDMFile nextFile = found_item as PDMFile;
                    if (nextFile != null)
                    {
                        ZipExtraData zipExtraData = new ZipExtraData(theEntry.ExtraData);
                        int fileExists = 0;
                        // Tag 100 holds a one-byte flag; when the tag is absent fileExists stays 0
                        // and the entry is not treated as a conflict.
                        if (zipExtraData.Find(100))
                        {
                            Stream stream = zipExtraData.GetStreamForTag(100);
                            fileExists = stream.ReadByte();
                        }
                        if (fileExists == 1)
                        {
                            updateResult.Success = false;
                            // Failures are grouped by error code, one list of paths per code,
                            // created the first time that code is hit.
                            if (!failedItems.TryGetValue(PDMErrors.ZENSANOR_E_CANNOT_OVERWRITE_FILE.ToString(), out IList<string> overWriteFile))
                            {
                                overWriteFile = new List<string>();
                                failedItems.Add(PDMErrors.ZENSANOR_E_CANNOT_OVERWRITE_FILE.ToString(), overWriteFile);
                            }
                            overWriteFile.Add(relativePath);
                        }
                    }
                    // The first entry fixes the project or library that later project-reference
                    // entries must share; the first entry itself is never checked this way.
                    if (firstItemPath == null)
                    {
                        firstItemPath = relativePath;
                    }
                    else
                    {
                        bool projectReference = PDMHelper.IsProjectReference (relativePath);
                        if (projectReference && !isSameProjectOrLibrary(firstItemPath, relativePath))
                        {
                            updateResult.Success = false;
                            if (!failedItems.TryGetValue(PDMErrors.ZENSANOR_E_DESTINATION_FOLDER_DOESNT_EXIST.ToString(), out IList<string> destinationDoesntExist))
                            {
                                destinationDoesntExist = new List<string>();
                                failedItems.Add(PDMErrors.ZENSANOR_E_DESTINATION_FOLDER_DOESNT_EXIST.ToString(), destinationDoesntExist);
                            }
                            destinationDoesntExist.Add(relativePath);
                        }
                    }
                    // Folders and new paths are skipped here, since nextFile is null for them.
                    if (nextFile != null && !await nextFile.ClientHasTokenAsync())
                    {
                        updateResult.Success = false;
                        unauthorizedFiles.Add(relativePath);
                    }
                }
            }
            finally
            {
                // Unauthorized is filled only on failure, so a successful result carries no
                // unauthorized list.
                if (!updateResult.Success)
                {
                    updateResult.Unauthorized = unauthorizedFiles.ToArray();
                }
                // Closed in finally so the package file is released even when a lookup throws,
                // before updateAndCheckinFiles opens or deletes it.
                if (zipInputStream != null)
                {
                    zipInputStream.Close();
                }
            }
            return updateResult;
        }

        /// <summary>
        /// Applies a package after validateFilesCheckin accepts it, handling entries in zip order.
        /// New files are created under their folders, put under version control and locked for the
        /// user. Each file then has its content written, is checked in and checked out again, and
        /// has its version and lock data added to Updated. If any step throws, files already
        /// written are restored and Success is false. The package file is deleted both when
        /// validation fails and, through finally, after the main pass.
        /// </summary>
        internal async Task<PdmServerUpdateInfo> updateAndCheckinFiles(string packageFile, string targetRoot,
            string user, string clientName)
        {
            PdmServerUpdateInfo updateResult = await validateFilesCheckin(packageFile);
            if (!updateResult.Success)
            {
                File.Delete(packageFile);
                return updateResult;
            }
            List<PdmItemInfo> result = new List<PdmItemInfo>();

            ZipInputStream zipInputStream = null;
            // Pairs each touched file with its version before this check-in, so a later failure
            // can restore every earlier file.
            IList<(PDMFile, IVersionAsync)> checkedInFilePreviousVersionMap = new List<(PDMFile, IVersionAsync)>();
            try
            {
                ZipStrings.CodePage = 1200;
                zipInputStream = new ZipInputStream(File.OpenRead(packageFile));
                for (ZipEntry theEntry; (theEntry = zipInputStream.GetNextEntry()) != null;)
                {
                    string lockToken = null;
                    string lockedBy = null;
                    string lockedFrom = null;
                    long contentSize = theEntry.Size;
                    string relativePath = theEntry.Name.Replace ("\0", string.Empty);
                    // Example: for 'a/b/c.txt', fileName is 'c.txt' and targetDir is targetRoot
                    // joined with the entry's directory plus a trailing separator.
                    string parentPath = Path.GetDirectoryName(relativePath) + Path.DirectorySeparatorChar;
                    string fileName = Path.GetFileName(relativePath);
                    string targetDir = Path.Combine (targetRoot, parentPath);
                    // Rejects entries that resolve outside targetRoot, such as ones holding '../';
                    // throwing here triggers the rollback below for files already processed.
                    if (!isInsideFolder(targetRoot, relativePath))
                    {
                        throw new DavException("Invalid item path in package: " + relativePath);
                    }
                    IHierarchyItemAsync item = await getItemByPathAsync (relativePath);
                    PDMFile nextFile = item as PDMFile;
                    if (nextFile == null)
                    {
                        // GetDirectoryName may return backslashes, so they become '/' before the
                        // hierarchy lookup and before createFolderForPath splits on '/'.
                        string parentItemPath = Path.GetDirectoryName (relativePath).Replace ('\\', '/');
                        IHierarchyItemAsync parentItem = await getItemByPathAsync(parentItemPath);
                        PDMFolder parentFolder = parentItem as PDMFolder;
                        if (parentFolder == null)
                        {
                            // A missing parent is built folder by folder from the root.
                            parentFolder = await createFolderForPath(parentItemPath);
                        }
                        IFileAsync checkInFile = await parentFolder.CreateFileAsync(fileName);
                        nextFile = checkInFile as PDMFile;
                        await nextFile.PutUnderVersionControlAsync (true);
                        // New files are locked exclusively for five days to this user and client,
                        // and the token goes back to the client in the result.
                        LockResult lockResult = await nextFile.LockAsync(LockLevel.Exclusive, false, TimeSpan.FromDays(5.0), user, clientName);
                        lockToken = lockResult.Token;
                        lockedBy = user;
                        lockedFrom = clientName;
                        // The token is added to this request's If header so later operations on
                        // the new file in the same request carry it.
                        addLockTokenToRequest(lockToken);
                    }
                    else
                    {
                        // if the item is already locked, pass back the owner's info
                        IEnumerable<LockInfo> locks = await nextFile.GetActiveLocksAsync();
                        if (locks != null && locks.Count() > 0)
                        {
                            // Only the first active lock is reported; lockToken stays null for
                            // existing files, so the client gets owner details but no token.
                            LockInfo lockInfo = locks.First();
                            String lockOwner = lockInfo.Owner;
                            (lockedBy, lockedFrom) = parseLockOwner(lockOwner);
                        }
                    }
                    // Recorded before any content is written, so rollback has a version to return
                    // to.
                    IVersionAsync currVersion = await nextFile.VersionHistory.GetCurrentVersionAsync ();
                    checkedInFilePreviousVersionMap.Add((nextFile, currVersion));

                    // Creates the matching directory under targetRoot on disk; an existing
                    // directory is left as it is.
                    Directory.CreateDirectory (targetDir);
                    // The zip stream is positioned at this entry's data by GetNextEntry, and the
                    // entry's size is passed as the length.
                    await nextFile.WriteAsync (zipInputStream, "", 0, contentSize);
                    string versionPath = await nextFile.CheckInAsync ();
                    // The version number is parsed from the path CheckInAsync returns.
                    int versionNum = Version.getVersionFromPath (versionPath);
                    // Read again because the check-in made a new current version; the earlier
                    // value stays in the rollback list.
                    currVersion = await nextFile.VersionHistory.GetCurrentVersionAsync ();
                    IList<PropertyName> propName = new List<PropertyName>
                    {
                        new PropertyName("Version_Comment", "PartProperties")
                    };
                    // The comment comes from the file's Version_Comment property in the
                    // PartProperties namespace; without it no comment is set here.
                    IEnumerable<PropertyValue> versionCommentProperties = await nextFile.GetPropertiesAsync(propName, false);
                    // if the checkin comment is there use that
                    if (versionCommentProperties.Count() > 0)
                    {
                        PropertyValue versionComment = versionCommentProperties.ElementAt(0);
                        await currVersion.SetCommentAsync(versionComment.Value);
                    }
                    // checkout the file after we check it in
                    await nextFile.CheckOutAsync (false);

                    // pass back version & lock info with the file
                    result.Add(new PdmItemInfo(relativePath, versionNum, lockToken, lockedBy, lockedFrom));
                    // clear the lock info for the next loop
                    lockToken = null;
                    lockedBy = null;
                    lockedFrom = null;
                }
            }
            catch (System.Exception ex)
            {
                Exception = ex;  // an exception is thrown, we need to roll back already checked in files to previous versions.
                foreach ((PDMFile, IVersionAsync) filePreviousPair in checkedInFilePreviousVersionMap)
                {
                    var file = filePreviousPair.Item1;
                    var previousVer = filePreviousPair.Item2;
                    // Files are restored in the order they were processed; a previous version that
                    // is not a Version is skipped.
                    Version version = previousVer as Version;
                    if (version != null)
                    {
                        if (version.VersionNumber == 0)
                        {
                            // the file has never been checked in, so deletes it from storage
                            await file.DeleteStorageFileAsync();
                        }
                        else
                        {
                            // otherwise roll back the file version in storage
                            await file.CopyFileStorageFromVersionAsync(previousVer);
                        }
                    }
                }
                // The exception is not rethrown: the caller sees only Success false and no Updated
                // list, while Exception makes BeforeResponseAsync roll back the transaction.
                updateResult.Success = false;
            }
            finally
            {
                if (updateResult.Success)
                {
                    updateResult.Updated = result.ToArray();
                }
                if (zipInputStream != null)
                {
                    zipInputStream.Close();
                }
                // The package is deleted whether the pass succeeded or failed.
                File.Delete(packageFile);
            }
            return updateResult;
        }

        /// <summary>
        /// Resolves relativePath against baseFolder and reports whether the result stays inside it.
        /// The base gets exactly one trailing separator, so a sibling with a longer name fails:
        /// with base '/data', 'x/y' gives '/data/x/y' and passes, while '../datax/y' gives
        /// '/datax/y' and fails. A rooted relativePath replaces the base in Path.Combine and fails
        /// unless it lies inside. An empty or null base means the current directory; the comparison
        /// is ordinal, so case must match.
        /// </summary>
        private static bool isInsideFolder(string baseFolder, string relativePath)
        {
            string basePath = Path.GetFullPath(string.IsNullOrEmpty(baseFolder) ? "." : baseFolder)
                .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string fullPath = Path.GetFullPath(Path.Combine(basePath, relativePath));
            return fullPath.StartsWith(basePath, StringComparison.Ordinal);
        }

        /// <summary>
        /// Walks parentPath segment by segment from the root folder, creating each missing folder
        /// and looking it up again to get its object, and returns the deepest folder. Example:
        /// 'a/b' with only 'a' present finds 'a', creates 'b' inside it and returns 'b'.
        /// </summary>
        private async Task<PDMFolder> createFolderForPath(string parentPath)
        {
            PDMFolder root = await getRootFolderAsync() as PDMFolder;
            string[] paths = parentPath.Split ('/');
            PDMFolder parentFolder = root;
            PDMFolder nextFolder = null;
            foreach (string folderName in paths)
            {
                PDMHierarchyItem item = await parentFolder.FindChildAsync(folderName);
                nextFolder = item as PDMFolder;
                if (nextFolder == null)
                {
                    await parentFolder.CreateFolderAsync(folderName);
                    item = await parentFolder.FindChildAsync(folderName);
                    nextFolder = item as PDMFolder;
                }
                parentFolder = nextFolder;
            }
            return nextFolder;
        }

        private void addLockTokenToRequest(string lockenToken)
        {
            String ifHeader = null;
            // The token is appended to an existing If header, even an empty one. Without the
            // header, a new one holding only the token is added. Tagged lists are joined with
            // commas, for example "(<a>),(<b>)".
            if (Request.Headers.TryGetValue("If", out ifHeader) || ifHeader == null)
            {
                string lockInfo = "(<"+lockenToken+">)";
                if (String.IsNullOrEmpty(ifHeader))
                {
                    ifHeader += lockInfo;
                }
                else
                {
                    ifHeader += ","+lockInfo;
                }
                // Remove then Add replaces the value; Add alone on an existing key would throw.
                Request.Headers.Remove("If");
                Request.Headers.Add("If", ifHeader);
            }
        }

        /// <summary>
        /// Chooses pdmSafe from the first non-empty segment of the request path, so
        /// '/abc/folder/file' selects the safe named 'abc'. The root path '/' is first rewritten to
        /// the default safe's Guid, or to the default name itself when the manifest lacks that
        /// safe. A path with no usable segment leaves pdmSafe unchanged.
        /// </summary>
        private void setCurrentSafe(IHttpContextAccessor httpContextAccessor)
        {
            string relativePath = (string)httpContextAccessor.HttpContext.Request.Path;
            // A request for the root selects the default safe, looked up by its name.
            if (relativePath.Equals("/"))
            {
                // Safes may be null, in which case defaultSafe is null and the plain name is used.
                var defaultSafe = PDMServerContext.Singleton.Manifest.Safes?.FirstOrDefault(s => s.Name == "Renvonix Safe");
                relativePath = (defaultSafe != null ? defaultSafe.Guid : "Renvonix Safe") + "/";
            }
            if (relativePath != null && relativePath != "")
            {
                var backSlashToForwardSlash = relativePath;
                var splitString = backSlashToForwardSlash.Split('/', StringSplitOptions.RemoveEmptyEntries);
                if (splitString.Length != 0 && !string.IsNullOrWhiteSpace(splitString[0]))
                {
                    var safeName = splitString[0];
                    this.pdmSafe = PDMServerContext.Singleton.getSafe(safeName);
                }
            }
        }


        /// <summary>
        /// Logged-in user. May be null if current call is anonymous.
        /// </summary>
        public IPrincipal User { get { return currentUser; } }

        public DBContext DBContext { get { return dbContext; } }

        /// <summary>
        /// Gets a hierarchy item by its' relative path.
        /// </summary>
        /// <param name="path">Item's URL. Example: /item_name.</param>
        public override async Task<IHierarchyItemAsync> GetHierarchyItemAsync(string path)
        {
            // Resolves a path in a fixed order: metadata items, data items, version and history
            // queries, command paths, then plain hierarchy paths. The first match wins, so a path
            // that could fit two kinds is resolved by the earlier one.
            path = EncodeUtil.DecodeUrlPart(path);
            // Every occurrence of the safe id followed by '/' is removed, ignoring case, so
            // lookups work on safe-relative paths; prependSafeNameToItem adds it back.
            path = path.Replace(pdmSafe.SafeId + "/", "", StringComparison.OrdinalIgnoreCase);
            // Trimming spaces and slashes at both ends makes '/a/b/' and 'a/b' equal, and a root
            // request becomes the empty string.
            path = path.Trim(new[] { ' ', '/' });

            IHierarchyItemAsync metadata_item = await getMetadataItemFromPathAsync(path);
            if (metadata_item != null)
            {
                this.prependSafeNameToItem (metadata_item, path);
                return metadata_item;
            }
            IHierarchyItemAsync file_item = await getDataItemFromPathAsync (path);
            if (file_item != null)
            {
                this.prependSafeNameToItem (file_item, path);
                return file_item;
            }
            // Version checks run on the whole path, query included; the flag tells
            // readVersionAsync which of the two query names was used.
            if (path.Contains("?version="))
            {
                IVersionAsync v = await readVersionAsync(path, false);
                // The item name is encoded before the safe id is prepended, so the version's Path
                // holds the encoded name.
                path = encodeItemNameInPath (path);
                this.prependSafeNameToItem (v, path);
                return v;
            }
            if (path.Contains("?rvrVersion="))
            {
                IVersionAsync v = await readVersionAsync(path, true);
                path = encodeItemNameInPath (path);
                this.prependSafeNameToItem (v, path);
                return v;
            }
            if (path.Contains("?history"))
            {
                VersionHistory history = await readVersionHistoryAsync(path);
                this.prependSafeNameToItem (history, path);
                return history;
            }
            if (path.Contains (PDMCommands.COMMANDS_PATH))
            {
                IHierarchyItemAsync command_item = await getCommandItemFromPath (path);
                this.prependSafeNameToItem (command_item, path);
                return command_item;
            }

            // Any other query string is dropped before the plain lookup; items returned from here
            // on do not get the safe id prepended.
            int argIndex = path.IndexOf('?');
            if (argIndex > -1)
            {
                path = path.Remove(argIndex);
            }
            if (path == "")
            {
                return await getRootFolderAsync();
            }
            IHierarchyItemAsync item = await getItemByPathAsync(path);
            return item;


        }

        /// <summary>
        /// Encodes the last path segment and keeps any query string unchanged; when the part before
        /// '?' ends with '/', the segment before that slash is encoded instead. Example: 'dir/my
        /// file?version=3' encodes only 'my file' and reattaches '?version=3'. Both callers pass
        /// paths that contain '?'.
        /// </summary>
        private string encodeItemNameInPath (string path)
        {
            int argIndex = path.IndexOf('?');
            string additional_args = argIndex > -1 ? path.Substring(argIndex) : string.Empty;

            string newPath = path.Remove (path.IndexOf('?'));
            string[] toks = newPath.Split('/');
            if (toks.Length > 0) {
                if (!string.IsNullOrEmpty (toks [toks.Length - 1])) {
                    toks [toks.Length - 1] = EncodeUtil.EncodeUrlPart (toks [toks.Length - 1]);
                }
                else if (toks.Length > 1) {
                    toks[toks.Length-2] = EncodeUtil.EncodeUrlPart(toks[toks.Length-2]);
                }
            }
            newPath = string.Join ('/', toks) + additional_args;
            return newPath;
        }

        /// <summary>
        /// Sets Path to the safe id, a slash and path on whichever known item type is passed,
        /// testing each type in turn and setting the first match. Example: id 'S1' with 'a/b' gives
        /// 'S1/a/b'. Any other type, including null, throws DavException.
        /// </summary>
        private void prependSafeNameToItem(IHierarchyItemAsync item, string path)
        {
            String fullpath = pdmSafe.SafeId + "/" + path;
            if (item is PDMCollection)
            {
                ((PDMCollection)item).Path = fullpath;
                return;
            }
            if (item is PDMHierarchyItem)
            {
                ((PDMHierarchyItem)item).Path = fullpath;
                return;
            }
            if (item is PDMLevel)
            {
                ((PDMLevel)item).Path = fullpath;
                return;
            }
            if (item is PDMRevision)
            {
                ((PDMRevision)item).Path = fullpath;
                return;
            }
            if (item is PDMRevisions)
            {
                ((PDMRevisions)item).Path = fullpath;
                return;
            }
            if (item is PDMTemplate)
            {
                ((PDMTemplate)item).Path = fullpath;
                return;
            }
            if (item is PDMTemplates)
            {
                ((PDMTemplates)item).Path = fullpath;
                return;
            }
            if (item is VersionHistory)
            {
                ((VersionHistory)item).Path = fullpath;
                return;
            }
            if (item is Version)
            {
                ((Version)item).Path = fullpath;
                return;
            }
            if (item is ZensaNor.Data.Constituent)
            {
                ((ZensaNor.Data.Constituent)item).Path = fullpath;
                return;
            }
            if (item is ItemInstance)
            {
                ((ItemInstance)item).Path = fullpath;
                return;
            }
            if (item is ItemCategory)
            {
                ((ItemCategory)item).Path = fullpath;
                return;
            }
            if (item is ItemDefinition)
            {
                ((ItemDefinition)item).Path = fullpath;
                return;
            }
            if (item is PDMProperty)
            {
                ((PDMProperty)item).Path = fullpath;
                return;
            }
            if (item is PropertyValueType)
            {
                ((PropertyValueType)item).Path = fullpath;
                return;
            }
            if (item is WelviZa.Data.PDMSafe)
            {
                ((WelviZa.Data.PDMSafe)item).Path = fullpath;
                return;
            }
            if (item is PDMCommand)
            {
                ((PDMCommand)item).Path = fullpath;
                return;
            }
            if (item is ZensaNor.Data.PropertyIcon)
            {
                ((ZensaNor.Data.PropertyIcon)item).Path = fullpath;
                return;
            }
            if (item is ZensaNor.Data.ItemDefinitionIcon)
            {
                ((ZensaNor.Data.ItemDefinitionIcon)item).Path = fullpath;
                return;
            }
            throw new DavException("Type cast needed...");
        }

        /// <summary>
        /// Called at the end of the response pipeline, just before the response is sent to the client.
        /// </summary>
        /// <returns>Task.</returns>
        public override async Task BeforeResponseAsync()
        {
            // Exception is set by failing work such as updateAndCheckinFiles, so a failed request
            // rolls back the transaction and any other ends in commit.
            if (Exception != null)
            {
                await RollBackTransactionAsync();
            }
            else
            {
                await CommitTransactionAsync();
            }
        }

       #region IDisposable, IAsyncDisposable

        /// <summary>
        /// Releases connection to the database.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            await CloseConnectionAsync();
        }

        /// <summary>
        /// Releases connection to the database.
        /// </summary>
        public void Dispose()
        {
            CloseConnection();
        }
        #endregion

        #region Database

        public async Task CommitTransactionAsync()
        {
            // Commits only when a transaction exists and still has a connection; otherwise nothing
            // happens.
            if (transaction != null && transaction.Connection != null)
            {
                await transaction.CommitAsync();
            }
        }

        public async Task RollBackTransactionAsync()
        {
            // Rollback needs only a transaction; the connection is not checked here.
            if (transaction != null)
            {
                await transaction.RollbackAsync();
            }
        }

        public void CloseConnection()
        {
            // Skipped when there is no connection or it is already closed, so repeat calls do
            // nothing.
            if (connection != null && connection.State != System.Data.ConnectionState.Closed)
            {
                connection.Close();
            }
        }

        public async Task CloseConnectionAsync()
        {
            if (connection != null && connection.State != System.Data.ConnectionState.Closed)
            {
                await connection.CloseAsync();
            }
        }

        #endregion

        #region Execute

        /// <summary>
        /// Runs a query and turns each row into a child object under parentPath, choosing the class
        /// by the ItemCategoryId column. Values 2 and 51 give files, 3 and 52 give folders, 4 and 5
        /// are skipped, and any other value gives a generic PDMItem. Every object built gets an
        /// ItemDefinition made from the same row. The reader is disposed even when a row fails to
        /// convert.
        /// </summary>
        public async Task<IList<T>> ExecuteItemAsync<T>(string parentPath, string command, params Object[] prms)
            where T: class, IHierarchyItemAsync
        {
            IList<T> children = new List<T>();

            var reader = await (prepareCommand(command, prms)).ExecuteReaderAsync();
            try
            {
                while (await reader.ReadAsync())
                {
                    long ID = (long)reader["ItemID"];
                    long parentItemID = (long)reader["ParentItemID"];
                    long itemDefinitionId = (long)reader["ItemDefinitionId"];
                    long itemCategoryId = (long)reader["ItemCategoryId"];
                    ItemType nItemType = (ItemType)itemCategoryId;

                    string name = reader.GetString(reader.GetOrdinal("Name"));
                    string title = name;
                    DateTime created = reader.GetDateTime(reader.GetOrdinal("Created"));
                    DateTime modified = reader.GetDateTime(reader.GetOrdinal("Modified"));
                    // Null ItemGuid maps to Guid.Empty and null TemplateId to 0; the other columns
                    // are read without null checks.
                    Guid itemGuid = (reader["ItemGuid"] is DBNull) ? Guid.Empty : reader.GetGuid("ItemGuid");
                    long itemTemplateId = (reader["TemplateId"] is DBNull) ? 0 : (long) reader["TemplateId"];
                    FileAttributes fileAttributes = (FileAttributes)reader.GetInt32(reader.GetOrdinal("FileAttributes"));

                    //First initialize definition
                    ItemDefinition definition = new ItemDefinition (this, itemDefinitionId , title, parentPath, itemCategoryId, System.Array.Empty<byte> (), created, modified);

                   switch (itemCategoryId)
                    {
                        case 2:
                        case 51:
                            {
                                // File paths are parentPath followed by the URL-encoded name, with
                                // no trailing slash.
                                var fileItem = new PDMFile(this, ID, parentItemID, name, parentPath + EncodeUtil.EncodeUrlPart(name), created, modified, fileAttributes, itemGuid, itemTemplateId);
                                fileItem.Definition = definition;
                                children.Add(fileItem as T);
                                break;
                            }
                        case 3:
                        case 52:
                            {
                                // Folder paths end with '/' and lose any leading '/', so an empty
                                // parentPath and name 'Docs' give 'Docs/'.
                                var folder = new PDMFolder(this, ID, parentItemID, name, (parentPath + EncodeUtil.EncodeUrlPart(name) + "/").TrimStart('/'), created, modified, fileAttributes, itemGuid, itemTemplateId);
                                folder.Definition = definition;
                                children.Add(folder as T);
                                break;
                            }
                        case 4:
                        case 5:
                            break;
                        default:
                            PDMItem item = new PDMItem(this, ID, parentItemID, name, parentPath + EncodeUtil.EncodeUrlPart(name), created, modified, fileAttributes, itemGuid, itemTemplateId);
                            item.Definition = definition;
                            children.Add(item as T);
                            break;
                    }
                }
            }
            finally
            {
                if (reader != null)
                {
                    await reader.DisposeAsync();
                }
            }
            return children;
        }

        /// <summary>
        /// Builds files and folders from a query that returns each item's RelativePath and a total
        /// count, then pages the list in memory. All rows are read before Skip and Take apply, so
        /// the query itself is not limited. The total comes from the first row and stays null when
        /// there are no rows. Example: offset 20 and nResults 10 over 35 rows return items 21 to
        /// 30. Rows whose ItemType is neither File nor Folder are dropped.
        /// </summary>
        public async Task<PageResults> ExecuteItemPagedHierarchyAsync(string parentPath, string command, long? offset, long? nResults, params Object[] prms)
        {
            long? totalRowsCount = default(long?);
            IList<IHierarchyItemAsync> children = new List<IHierarchyItemAsync>();

            var reader = await (prepareCommand(command, prms)).ExecuteReaderAsync();
            try
            {
                while (await reader.ReadAsync())
                {
                    long ID = (long)reader["ItemID"];
                    long parentItemID = (long)reader["ParentItemID"];

                    ItemType nItemType = (ItemType)reader.GetInt32(reader.GetOrdinal("ItemType"));

                    string name = reader.GetString(reader.GetOrdinal("Name"));
                    DateTime created = reader.GetDateTime(reader.GetOrdinal("Created"));
                    DateTime modified = reader.GetDateTime(reader.GetOrdinal("Modified"));
                    Guid itemGuid = (reader["ItemGuid"] is DBNull) ? Guid.Empty : reader.GetGuid("ItemGuid");
                    // Items built here carry template id -1, unlike ExecuteItemAsync, which reads
                    // TemplateId.
                    int templateId = -1;
                    FileAttributes fileAttributes = (FileAttributes)reader.GetInt32(reader.GetOrdinal("FileAttributes"));
                    string relativePath = reader.GetString(reader.GetOrdinal("RelativePath"));

                    // Each segment of RelativePath is encoded on its own and rejoined with '/', so
                    // the separators survive encoding.
                    string theURL = string.Join("/", relativePath.Split('/').Select(EncodeUtil.EncodeUrlPart));

                    if (!totalRowsCount.HasValue)
                    {
                        totalRowsCount = reader.GetInt32(reader.GetOrdinal("TotalRowsCount"));
                    }

                    switch (nItemType)
                    {
                        case (ItemType.File):
                            children.Add(new PDMFile(this, ID, parentItemID, name, parentPath + theURL, created, modified, fileAttributes, itemGuid, templateId));
                            break;
                        case (ItemType.Folder):
                            children.Add(new PDMFolder(this, ID, parentItemID, name, (parentPath + theURL + "/").TrimStart('/'), created, modified, fileAttributes, itemGuid, templateId));
                            break;
                    }
                }
            }
            finally
            {
                if (reader != null)
                {
                    await reader.DisposeAsync();
                }
            }
            // With neither offset nor nResults, the full list is returned unpaged.
            if (!offset.HasValue && !nResults.HasValue)
            {
                return new PageResults(children, totalRowsCount);
            }
            else
            {
                IEnumerable<IHierarchyItemAsync> pageResults = children.AsEnumerable();
                if (offset.HasValue)
                {
                    pageResults = pageResults.Skip((int)offset);
                }

                if (nResults.HasValue)
                {
                    pageResults = pageResults.Take((int)nResults);
                }
                return new PageResults(pageResults, totalRowsCount);
            }
        }
        #endregion
    }
}
