/*
 * Validates and carries out batches of PDM server instructions (delete, copy, move, purge), stores
 * uploaded package files and updates item properties. updateServer runs executeInstructions first
 * and only then the package check-in, so a failed instruction batch stops the upload step. Each
 * instruction is first checked by a Validate method that fills one shared PdmServerUpdateInfo:
 * checkItemsExists resolves paths and lists the files involved, and checkItemsLocked and
 * where-used lookups add failures under error-code keys in Failed. Only while Success stays true
 * is the operation itself performed, and errors from the WebDAV calls are merged into the same
 * Failed dictionary, keyed by exception message.
 */
using System;
using System.Collections.Generic;
using ITHit.Server;
using ITHit.WebDAV.Server;
using System.Security.Principal;
using System.Security.Claims;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using System.Linq;
using System.IO;
using Microsoft.Data.Sqlite;

using Microsoft.Extensions.Configuration;

using WelviZa.Exception;

namespace ZensaNor
{
    public partial class PDMContext : ContextCoreAsync<IHierarchyItemAsync>
    {

        /// <summary>
        /// Runs the instruction batch and then, if it succeeded and a package path is given, checks
        /// in the package files; the returned info merges both steps.
        /// </summary>
        internal async Task<PdmServerUpdateInfo> updateServer(PdmServerInstruction[] instructions,
            string pkgFilePath, string targetRootPath, string user, string clientName)
        {
            // With no instructions the result starts as a success, so a package-only call goes
            // straight to the check-in.
            PdmServerUpdateInfo updateResult = new PdmServerUpdateInfo( true);

            if (instructions != null && instructions.Length > 0)
            {
                updateResult = await executeInstructions( instructions, user);
            }

            // The package step is skipped when any instruction failed, so no files are checked in
            // after a rejected batch.
            if (updateResult.Success && pkgFilePath != null)
            {
                PdmServerUpdateInfo failed = await updateAndCheckinFiles( pkgFilePath,
                    targetRootPath, user, clientName);
                if (failed.Success)
                {
                    // On success only Updated is taken from the check-in result; instruction
                    // fields such as Deleted and PurgedItems are kept.
                    updateResult.Updated = failed.Updated;
                }
                else
                {
                    // On failure the check-in's Missing, Unauthorized and Failed replace whatever
                    // the instruction step left in those fields.
                    updateResult.Success = false;
                    updateResult.Missing = failed.Missing;
                    updateResult.Unauthorized = failed.Unauthorized;
                    updateResult.Failed = failed.Failed;
                }
            }

            return updateResult;
        }

        /// <summary>
        /// Streams the request body into a file named fileName under the uploads folder and returns
        /// the name, or null when the name is empty, escapes the folder, the copy throws, or the
        /// written size differs from fileSize.
        /// </summary>
        internal async Task<string> uploadFileAsync( string fileName, long fileSize, string user)
        {
            string processedFileName = null;
            string filePath = null;
            try
            {
                if (!String.IsNullOrEmpty(fileName))
                {
                    string uploadsPath = MapPath(" /" + PDMCommands.UPLOADS_PATH);
                    // Path.Combine returns fileName alone when it is rooted and keeps ".."
                    // segments, so the containment check below is what keeps the file under the
                    // uploads folder.
                    filePath = Path.Combine(uploadsPath, fileName);
                    if (!isPathInsideFolder(uploadsPath, filePath))
                    {
                        return null;
                    }



                    // The body is copied in 1 MiB chunks, so a large package is never held in
                    // memory at once.
                    int bufSize = 1024 * 1024;
                    byte[] buffer = new byte[bufSize];
                    // FileMode.Create overwrites an earlier upload with the same name.
                    using (FileStream fStream = new FileStream(filePath, FileMode.Create, FileAccess.Write))
                    {
                        int bytesRead;
                        while ((bytesRead = await this.Request.InputStream.ReadAsync(buffer, 0, bufSize)) > 0)
                        {
                            await fStream.WriteAsync(buffer, 0, bytesRead);
                        }
                    }
                    // Set only after the whole stream is written, so a failure mid-copy leaves it
                    // null and the finally block skips the size check.
                    processedFileName = fileName;
                }

            }
            catch (Exception)
            {
                // Any exception during the copy gives null; a partly written file stays on disk.
                processedFileName = null;
            } finally
            {
                // The size check runs in finally but only when the copy completed. Example:
                // fileSize 500 with 480 bytes received returns null, and the 480-byte file remains
                // in the folder.
                if (processedFileName != null)
                {
                    FileInfo fi = new FileInfo(filePath);
                    if (fi.Length != fileSize)
                    {
                        processedFileName = null;
                    }
                }
            }

            return processedFileName;
        }

        /// <summary>
        /// True when filePath, after resolving ".." and relative parts, lies below folderPath.
        /// Example: folder "/srv/uploads" and file "/srv/uploads/../x" resolve to "/srv/x", which
        /// lacks the prefix "/srv/uploads/", so the result is false.
        /// </summary>
        private static bool isPathInsideFolder(string folderPath, string filePath)
        {
            // An empty or null folder stands for the current directory.
            string fullFolder = Path.GetFullPath(string.IsNullOrEmpty(folderPath) ? "." : folderPath);
            string fullFile = Path.GetFullPath(filePath);
            // The trailing separator stops a sibling such as "/srv/uploads2/a" from matching
            // "/srv/uploads"; the folder path itself also fails, as it lacks the separator.
            string prefix = Path.EndsInDirectorySeparator(fullFolder) ? fullFolder : fullFolder + Path.DirectorySeparatorChar;
            // Ordinal comparison is case-sensitive, so a path differing from the folder only in
            // letter case counts as outside it.
            return fullFile.StartsWith(prefix, StringComparison.Ordinal);
        }



  


        /// <summary>
        /// For each instruction, resolves the item and applies its property changes and deletions
        /// in one UpdatePropertiesAsync call; the returned result is a success value that nothing
        /// here changes.
        /// </summary>
        internal async Task<PdmServerUpdateInfo> updateItemsProperties(com.renvonix.pdm.ItemUpdatePropertiesInstruction[] instructions, string user, string clientName)
        {
            PdmServerUpdateInfo updateResult = new PdmServerUpdateInfo( true);

            if (instructions != null && instructions.Length > 0)
            {

                MultistatusException multistatus = null;

                foreach (com.renvonix.pdm.ItemUpdatePropertiesInstruction instruction in instructions)
                {
                    String itemPath = instruction.ItemPath;
                    IHierarchyItemAsync fileItem = await this.GetHierarchyItemAsync(itemPath);
                    // The lists are fresh for each item, so changes for one item never spill onto
                    // the next.
                    List<PropertyValue> propertiesToSet = new List<PropertyValue>();
                    List<PropertyName> propertiesToDelete = new List<PropertyName>();

                    if (instruction.PropertiesToModify != null)
                    {
                        foreach (com.renvonix.pdm.MetadataProperty pdmProperty in instruction.PropertiesToModify)
                        {
                            // Each property is identified by name plus namespace; the same
                            // MetadataProperty type is used for deletions, where only the name and
                            // namespace are read.
                            PropertyName propName = new PropertyName(pdmProperty.Name, pdmProperty.NamespaceName);
                            PropertyValue propValue = new PropertyValue(propName, pdmProperty.Value);
                            propertiesToSet.Add(propValue);

                        }
                    }

                    if (instruction.PropertiesToDelete != null)
                    {
                        foreach (com.renvonix.pdm.MetadataProperty pdmProperty in instruction.PropertiesToDelete)
                        {
                            PropertyName propName = new PropertyName(pdmProperty.Name, pdmProperty.NamespaceName);
                            propertiesToDelete.Add(propName);
                        }
                    }

                    await fileItem.UpdatePropertiesAsync(propertiesToSet, propertiesToDelete, multistatus);
                }
            }

            return updateResult;
        }

        /// <summary>
        /// Returns the folder that contains itemPath, creating it and any missing ancestors first.
        /// Example: for "p/a/b/f.x" with only "p/a" present, the lookup of "p/a/b" fails,
        /// getFolder("p/a/b") returns the existing "p/a", "b" is created in it, and "p/a/b" is
        /// fetched and returned.
        /// </summary>
        private async Task<PDMFolder> getFolder(string itemPath)
        {
            string targetFolderPath = System.IO.Path.GetDirectoryName(itemPath);
            // GetDirectoryName uses the platform separator, so it is turned back into the forward
            // slashes the item lookup expects.
            targetFolderPath = targetFolderPath.Replace('\\', '/');


            IHierarchyItemAsync hItem = await this.getItemByPathAsync(targetFolderPath);
            PDMFolder destFolder = hItem as PDMFolder;
            if (destFolder == null)
            {
                // Recursing on the folder path itself yields its parent, since GetDirectoryName
                // strips one more segment.
                PDMFolder parentFolder = await getFolder(targetFolderPath);
                if (parentFolder != null)
                {
                    string folderName = Path.GetFileName(targetFolderPath);
                    await parentFolder.CreateFolderAsync(folderName);
                    // The new folder is fetched again by path after creation; if that fetch is not
                    // a PDMFolder, null is returned.
                    IHierarchyItemAsync hItemToConstruct = await this.getItemByPathAsync(targetFolderPath);
                    destFolder = hItemToConstruct as PDMFolder;
                }

            }

            return destFolder;
        }

        /// <summary>
        /// Checks the instruction's ItemPath array through the array overload.
        /// </summary>
        public async Task<PdmServerUpdateInfo> checkItemsExists(PdmServerInstruction instruction, PdmServerUpdateInfo result, bool includeContents = false )
        {
            PdmServerUpdateInfo updateResult = await checkItemsExists(instruction.ItemPath, result, includeContents);
            return updateResult;
        }


        /// <summary>
        /// Resolves each path with its safe id removed and fills result: Missing gets paths not
        /// found (and Success is cleared), ProcessedItems gets found files, plus every file below a
        /// found folder when includeContents is set. Folders themselves never go into
        /// ProcessedItems.
        /// </summary>
        public async Task<PdmServerUpdateInfo> checkItemsExists(String[] itemPaths, PdmServerUpdateInfo result, bool includeContents = false)
        {
            // Failed is created here if absent, so the checks run after this one can add to it
            // without a null check.
            if (result.Failed == null)
            {
                result.Failed = new Dictionary<string, IList<string>>();
            }
            Dictionary<string, IList<string>> failedItems = result.Failed;
            List<string> missingItems = new List<string>();
            IList<PDMFile> existsItemsList = new List<PDMFile>();
            foreach (string itemPathWithId in itemPaths)
            {
                string itemPath = getPathWithoutSafeId(itemPathWithId);
                    IHierarchyItemAsync nextItem = await this.getItemByPathAsync(itemPath);
                if (nextItem == null)
                {
                    result.Success = false;
                    missingItems.Add(itemPath);
                } else
                {
                    PDMFile nextFile = nextItem as PDMFile;
                    if (nextFile != null)
                    {
                        // The file's Path becomes the decoded path without leading or trailing
                        // slashes, the form used as keys in Failed and compared by the later
                        // checks.
                        nextFile.Path = EncodeUtil.DecodeUrlPart(nextItem.Path).Trim('/');
                        existsItemsList.Add(nextFile);
                    } 
                    else
                    {
                        PDMFolder nextFolder = nextItem as PDMFolder;
                        // Without includeContents a found folder is neither missing nor processed,
                        // so it passes without effect.
                        if (nextFolder != null && includeContents)
                        {

                            nextFolder.Path = EncodeUtil.DecodeUrlPart(nextFolder.Path).Trim('/');


                            IList<PDMFile> childItems = await nextFolder.GetChildItemsRecursiveAsync();
                            foreach (PDMFile child in childItems)
                            {
                                existsItemsList.Add(child);
                            }
                        }
                    }

                }
            }
            // Missing and ProcessedItems are replaced, not appended, so they describe only the
            // paths of this call.
            result.Missing = missingItems.ToArray();
            result.ProcessedItems = existsItemsList.ToArray();

            return result;
        }

        /// <summary>
        /// Lists every processed file for which ClientHasTokenAsync returns false in Failed under
        /// the item-locked error code and clears Success. Needs Failed and ProcessedItems already
        /// set, as checkItemsExists does.
        /// </summary>
        public async Task<PdmServerUpdateInfo> checkItemsLocked(PdmServerUpdateInfo result)
        {
            Dictionary<string, IList<string>> failedItems = result.Failed;
            foreach (PDMFile nextFile in result.ProcessedItems)
            {
                bool isLocked = await nextFile.ClientHasTokenAsync();
                if (!isLocked)
                {
                    result.Success = false;
                    IList<string> lockedItems;
                    // The list for an error key is created on first use and then shared by all
                    // files with that error; the same pattern recurs for every error key below.
                    if (!failedItems.TryGetValue(PDMErrors.ZENSANOR_E_ITEM_LOCKED_EXCEPTION.ToString(), out lockedItems))
                    {
                        lockedItems = new List<string>();
                        failedItems.Add(PDMErrors.ZENSANOR_E_ITEM_LOCKED_EXCEPTION.ToString(), lockedItems);
                    }
                    lockedItems.Add(nextFile.Path);
                }
            }
            return result;
        }

        /// <summary>
        /// Resolves the paths and sorts files into processed (unlocked, or locked by the requesting
        /// user), missing, or unauthorised. Missing clears Success, while Unauthorized leaves it as
        /// is, so a caller learns of those only from that array.
        /// </summary>
        public async Task<PdmServerUpdateInfo> ValidateLockAsync(String[] itemPaths, string lockUserFromRequest, PdmServerUpdateInfo result)
        {
            List<string> missingItems = new List<string>();
            List<string> unauthorisedItems = new List<string>();
            IList<PDMFile> existsItemsList = new List<PDMFile>();
            foreach (String itemPathWithId in itemPaths)
            {
                // Paths ending in '/' are skipped entirely and appear in none of the result
                // arrays.
                if (!itemPathWithId.EndsWith('/'))
                {
                    string itemPath = getPathWithoutSafeId(itemPathWithId);
                    IHierarchyItemAsync nextItem = await this.getItemByPathAsync(itemPath);
                    if (nextItem == null)
                    {
                        result.Success = false;
                        missingItems.Add(itemPath);
                    }
                    else
                    {
                        PDMFile nextFile = nextItem as PDMFile;
                        if (nextFile != null)
                        {
                            IEnumerable<ITHit.WebDAV.Server.Class2.LockInfo> activeLocks = await nextFile.GetActiveLocksAsync();
                            // A file with no active locks is accepted whoever asks.
                            if (activeLocks == null || activeLocks.Count() == 0)
                            {
                                nextFile.Path = EncodeUtil.DecodeUrlPart(nextItem.Path).Trim('/');
                                existsItemsList.Add(nextFile);
                            } else
                            {
                                
                                (string extractedUsername, string platformSpecificUsername) = parseLockOwner(lockUserFromRequest);
                                // Only the user part returned by parseLockOwner is compared, for
                                // the request and for each lock owner; one matching lock is
                                // enough.
                                bool isLockedByThisUser = false;
                                foreach (ITHit.WebDAV.Server.Class2.LockInfo lockInfo in activeLocks)
                                {
                                    (string extractedLockUsername, string platformSpecificLockUsername) = parseLockOwner(lockInfo.Owner);
                                    // String.Equals is ordinal, so names differing in letter case
                                    // do not match.
                                    if ( extractedLockUsername.Equals( extractedUsername ) )
                                    {
                                        isLockedByThisUser = true;
                                        break;
                                    }
                                }
                                if (isLockedByThisUser)
                                {
                                    existsItemsList.Add(nextFile);
                                } else
                                {
                                    unauthorisedItems.Add(itemPath);
                                }
                            }
                        }
                    }
                }
            }
            // As in checkItemsExists, these arrays replace earlier values in result.
            result.Missing = missingItems.ToArray();
            result.ProcessedItems = existsItemsList.ToArray();
            result.Unauthorized = unauthorisedItems.ToArray();
            return result;
        }


        /// <summary>
        /// Checks that the purge target exists and that no file under it has a referrer outside the
        /// purge set; each outside referrer's relative path is stored in Failed under the path of
        /// the referred file.
        /// </summary>
        public async Task<PdmServerUpdateInfo> ValidatePurgeAsync(PdmServerInstruction instruction, PdmServerUpdateInfo result)
        {
            // With includeContents, a folder target expands to all its files, so ProcessedItems is
            // the full set being purged.
            result = await this.checkItemsExists(instruction, result, true);
            if (result.Success)
            {
                // Only the first path of the instruction is looked up here.
                string pathWithoutSafeId = getPathWithoutSafeId(instruction.ItemPath[0]);
                IHierarchyItemAsync nextItem = await this.getItemByPathAsync(pathWithoutSafeId);
                Dictionary<string, IList<string>> failedItems = result.Failed;
                IList<PDMFile> filesToDelete = result.ProcessedItems;

                if (nextItem is PDMFolder || nextItem is PDMFile)
                {
                    if (nextItem is PDMFile || nextItem is PDMFolder)
                    {


                        foreach (PDMFile nextFile in filesToDelete)
                        {
                            ZensaNor.Data.WhereUsedCollection whereUsedCollection = new ZensaNor.Data.WhereUsedCollection(this, nextFile, nextFile.RvrVersion);
                            IList<ZensaNor.Data.ConstituentOwner> referringFiles = await whereUsedCollection.getReferringItemsAsync(true, false, true);

                            IList<string> referringFilesOutsideDeleteList; 
                            // An entry, possibly empty, is added for each file being purged, so
                            // after this call the count of Failed is not the number of failures.
                            if (!failedItems.TryGetValue(nextFile.Path, out referringFilesOutsideDeleteList))
                            {
                                referringFilesOutsideDeleteList = new List<string>();
                                failedItems.Add(nextFile.Path, referringFilesOutsideDeleteList);
                            } 
                            foreach (ZensaNor.Data.ConstituentOwner constituentInfo in referringFiles)
                            {
                                // Membership is decided by PDMFileEqualityComparer. Example:
                                // purging A and B where only B refers to A passes; if C also
                                // refers to A, C's path is added under A and Success is cleared.
                                if (!filesToDelete.Contains(constituentInfo.OwnerItem, new PDMFileEqualityComparer()))
                                {
                                    result.Success = false;
                                    referringFilesOutsideDeleteList.Add(constituentInfo.RelativePath);
                                }
                            }
                        }

                    }
    

            }
            }
            return result;
        }


        /// <summary>
        /// Rejects the delete when any file is missing, lacks the client's lock token, or is
        /// referred to by a file outside the delete set; each such referred file goes under the
        /// referred-by-other-design key.
        /// </summary>
        public async Task<PdmServerUpdateInfo> ValidateDeleteAsync(PdmServerInstruction instruction, PdmServerUpdateInfo result)
        {
            // The lock check runs even when files are missing; it only inspects the files that
            // were found.
            result = await this.checkItemsExists(instruction, result, true);
            result = await this.checkItemsLocked(result);
            if (result.Success)
            {
                Dictionary<string, IList<string>> failedItems = result.Failed;
                IList<PDMFile> filesToDelete = result.ProcessedItems;
                foreach (PDMFile nextFile in filesToDelete)
                {
                    bool allReferringFilesToBeDeleted = true;
                    ZensaNor.Data.WhereUsedCollection whereUsedCollection = new ZensaNor.Data.WhereUsedCollection(this, nextFile, nextFile.RvrVersion);


                    IList<ZensaNor.Data.ConstituentOwner> referringFiles = await whereUsedCollection.getReferringItemsAsync(true, false, false);
                    foreach (ZensaNor.Data.ConstituentOwner constituentInfo in referringFiles)
                    {
                        // The first referrer outside the delete set is enough to reject the file,
                        // so the loop stops there.
                        if (!filesToDelete.Contains(constituentInfo.OwnerItem, new PDMFileEqualityComparer()))
                        {
                            allReferringFilesToBeDeleted = false;
                            break;
                        }
                    }
                    if ( !allReferringFilesToBeDeleted)
                    {
                        result.Success = false;
                        IList<string> referredFiles;
                            if (!failedItems.TryGetValue(PDMErrors.ZENSANOR_E_FILE_REFERRED_BY_OTHER_DESIGN.ToString(), out referredFiles))
                            {
                                referredFiles = new List<string>();
                                failedItems.Add(PDMErrors.ZENSANOR_E_FILE_REFERRED_BY_OTHER_DESIGN.ToString(), referredFiles);
                            }
                        // The referred file's path is recorded, not the path of its referrer.
                        referredFiles.Add(nextFile.Path);
                    }
                }
            }
            return result;
        }



        /// <summary>
        /// Fails copies whose target path already holds a file; folders and free targets pass, and
        /// locks are not checked for a copy.
        /// </summary>
        public async Task<PdmServerUpdateInfo> ValidateCopyToAsync(PdmServerInstruction instruction, PdmServerUpdateInfo result)
        {
            // Without includeContents, a folder source is accepted without looking at its files.
            result = await this.checkItemsExists(instruction, result, false);
            if (result.Success)
            {
                Dictionary<string, IList<string>> failedItems = result.Failed;
                // TargetItemPath is read with the same index as ItemPath, so it must have at least
                // as many entries.
                int itemCount = instruction.ItemPath.Length;
                for (int i = 0; i < itemCount; i++)
                {
                    string targetItemPath = instruction.TargetItemPath[i];
                    // The target is looked up as given, without removing a safe id, unlike the
                    // sources.
                    IHierarchyItemAsync destItem = await this.getItemByPathAsync(targetItemPath);
                    if (destItem != null)
                    {
                        if (destItem is PDMFile)
                        {
                            // The failure is filed by source path under the cannot-move-version
                            // key.
                            result.Success = false;
                            string itemPath = instruction.ItemPath[i];
                            IList<string> failedPathList;
                            if (!failedItems.TryGetValue(PDMErrors.ZENSANOR_E_CANNOT_MOVE_VERSION.ToString(), out failedPathList))
                            {
                                failedPathList = new List<string>();
                                failedItems.Add(PDMErrors.ZENSANOR_E_CANNOT_MOVE_VERSION.ToString(), failedPathList);
                            }
                            failedPathList.Add(itemPath);
                        }
                    }
                }
            }
            return result;
        }


        /// <summary>
        /// Validates moves: the target must not be an existing file, and a file leaving its project
        /// or library may move only if every referrer also moves, already sits in the target's
        /// project or library, or is a project file referring into a library target.
        /// </summary>
        public async Task<PdmServerUpdateInfo> ValidateMoveToAsync(PdmServerInstruction instruction, PdmServerUpdateInfo result)
        {
            result = await this.checkItemsExists(instruction, result, false);
            result = await this.checkItemsLocked(result);
            if (result.Success)
            {
                IList<PDMFile> filesToMove = result.ProcessedItems;
                Dictionary<string, IList<string>> failedItems = result.Failed;
                int itemCount = instruction.ItemPath.Length;
                // fileIndex walks ProcessedItems in step with the file entries of ItemPath. It
                // relies on checkItemsExists, called without includeContents, having added one
                // entry per found file path in the same order and none for folders.
                int fileIndex = 0;
                for (int i = 0; i < itemCount; i++)
                {
                    // Non-file sources are skipped and do not advance fileIndex.
                    if (!(await this.getItemByPathAsync(getPathWithoutSafeId(instruction.ItemPath[i])) is PDMFile))
                    {
                        continue;
                    }
                    PDMFile nextFile = filesToMove[fileIndex++];
                    string targetItemPath = instruction.TargetItemPath[i];
                    IHierarchyItemAsync destItem = await this.getItemByPathAsync(targetItemPath);

                    PDMFile destFile = destItem as PDMFile;
                    string sourceFilePath = instruction.ItemPath[i];

                    // restrict move to a file


                    if (destFile != null)
                    {
                        result.Success = false;
                        IList<string> failedPathList;
                        if (!failedItems.TryGetValue(PDMErrors.ZENSANOR_E_CANNOT_MOVE_VERSION.ToString(), out failedPathList))
                        {
                            failedPathList = new List<string>();
                            failedItems.Add(PDMErrors.ZENSANOR_E_CANNOT_MOVE_VERSION.ToString(), failedPathList);
                        }
                        failedPathList.Add(sourceFilePath);
                    }

                    // Compares the fourth path segment of source and target; see
                    // isSameProjectOrLibrary.
                    bool isSameProjectOrLibrary = this.isSameProjectOrLibrary(sourceFilePath, targetItemPath);

                    bool targetIsInLibrary = com.renvonix.pdm.PDMHelper.IsReferenceUnderLibrary(targetItemPath);
                    bool sourceIsInProject = com.renvonix.pdm.PDMHelper.IsReferenceUnderProject(nextFile.Path);
                    // True when the target lies under a library and the source file under a
                    // project; such moves skip the referrer check, as moves within one project or
                    // library do.
                    bool sourceLibToProject = targetIsInLibrary && sourceIsInProject;


                    if (!isSameProjectOrLibrary && !sourceLibToProject)
                    {
                        bool allReferringFilesToBeMoved = true;

                        ZensaNor.Data.WhereUsedCollection whereUsedCollection = new ZensaNor.Data.WhereUsedCollection(this, nextFile, nextFile.RvrVersion);
                        IList<ZensaNor.Data.ConstituentOwner> referringFiles = await whereUsedCollection.getReferringItemsAsync(true, false, false);
                        foreach (ZensaNor.Data.ConstituentOwner constituentInfo in referringFiles)
                        {
                            PDMFile referringFile = constituentInfo.OwnerItem;
                            bool isReferringFileIsFromSameProjectLibrary = this.isSameProjectOrLibrary(referringFile.Path, targetItemPath);
                            bool isFromLibraryToProject = targetIsInLibrary && com.renvonix.pdm.PDMHelper.IsReferenceUnderProject(referringFile.Path);
                            if (!(filesToMove.Contains(constituentInfo.OwnerItem, new PDMFileEqualityComparer()) || isReferringFileIsFromSameProjectLibrary || isFromLibraryToProject))
                            {
                                allReferringFilesToBeMoved = false;
                                break;
                            }
                        }
                        if (!allReferringFilesToBeMoved)
                        {
                            result.Success = false;
                            IList<string> referredFiles;
                            if (!failedItems.TryGetValue(PDMErrors.ZENSANOR_E_FILE_REFERRED_BY_OTHER_DESIGN.ToString(), out referredFiles))
                            {
                                referredFiles = new List<string>();
                                failedItems.Add(PDMErrors.ZENSANOR_E_FILE_REFERRED_BY_OTHER_DESIGN.ToString(), referredFiles);
                            }
                            // A rejection lists the moving file, not the referrer that blocked it.
                            referredFiles.Add(nextFile.Path);
                        }
                    }

                }
            }
            return result;
        }

        /// <summary>
        /// Compares only the fourth '/'-separated segment after trimming outer slashes. Example:
        /// "a/b/c/P1/x" and "/a/b/c/P1/y/" both give "P1", so the result is true. A path with fewer
        /// than four segments makes the indexing throw IndexOutOfRangeException.
        /// </summary>
        private bool isSameProjectOrLibrary( string itemPath1, string itemPath2 )
        {
            String[] sourcePathParts = itemPath1.Trim('/').Split('/');
            String[] targetPathParts = itemPath2.Trim('/').Split('/');

            bool isSameProject = (sourcePathParts[3].Equals(targetPathParts[3]));

            return ( isSameProject );
        }


        /// <summary>
        /// Processes instructions in order with one shared result: each is validated first, and its
        /// operations run only if Success is still true. A failure stops the batch before the
        /// operations of that instruction, and a purge instruction ends the batch in any case.
        /// </summary>
        internal async Task<PdmServerUpdateInfo> executeInstructions(PdmServerInstruction[] instructions, string user)
        {
            PdmServerUpdateInfo result = new PdmServerUpdateInfo(true);
            // Collects deletions across all instructions of the batch.
            List<string> deletedItems = new List<string>();

            foreach (PdmServerInstruction instruction in instructions)
            {
                // Validators receive and return the same result, so failures from earlier
                // instructions stay in Failed.
                switch (instruction.Instruction) { 
                    case PdmServerInstructionCode.Delete:
                        result = await this.ValidateDeleteAsync(instruction, result);
                        break;
                    case PdmServerInstructionCode.CopyTo:
                        result = await this.ValidateCopyToAsync(instruction, result);
                        break;
                    case PdmServerInstructionCode.MoveTo:
                        result = await this.ValidateMoveToAsync(instruction, result);
                        break;
                    // Purge validates and then purges at once and returns from inside the switch,
                    // so instructions after it never run and Deleted is not set on this path.
                    case PdmServerInstructionCode.ValidatePurge:
                        result = await this.ValidatePurgeAsync(instruction, result);
                        if (result.Success)
                        {
                            // Each tuple holds the item path as sent, safe id included, and a lock
                            // token or null.
                            IList<Tuple<string, string>> itemPaths = new List<Tuple<string, string>>();
                            string pathWithoutSafeId = getPathWithoutSafeId(instruction.ItemPath[0]);
                            IHierarchyItemAsync hItem = await this.getItemByPathAsync(pathWithoutSafeId);
                            PDMItem pdmItem = hItem as PDMItem;
                            string clientName = getClientNameFromRequest();

                            // A folder is purged with a null lock token.
                            if (pdmItem is PDMFolder)
                            {
                                IHierarchyItemAsync itemToBeDeleted = await getItemByPathAsync(pathWithoutSafeId);
                                PDMFolder folderToBeDeleted = itemToBeDeleted as PDMFolder;

                                itemPaths.Add(new Tuple<string, string>(instruction.ItemPath[0], null));
                            } else
                            {
                                PDMFile nextFile = pdmItem as PDMFile;
                                if (nextFile != null)
                                {

                                    IHierarchyItemAsync hItemToDelete = await this.getItemByPathAsync(pathWithoutSafeId);
                                    nextFile = hItemToDelete as PDMFile;


                                        string lockToken = null;
                                        // The first active lock's token is passed on; a file with
                                        // no lock gets null.
                                        IEnumerable<ITHit.WebDAV.Server.Class2.LockInfo> activeLocks = await nextFile.GetActiveLocksAsync();
                                        if (activeLocks != null && activeLocks.Count() > 0)
                                        {
                                            ITHit.WebDAV.Server.Class2.LockInfo lockInfo = activeLocks.First();
                                            lockToken = lockInfo.Token;
                                        }

                                        itemPaths.Add(new Tuple<string, string>(instruction.ItemPath[0], lockToken));
                                }
                            }
                            try
                            {
                                // PurgedItems is set only when purgeItems reports no failures, and
                                // then holds the path without its safe id. An exception leaves it
                                // null; neither case changes Success.
                                PdmServerUpdateInfo purgeResult = await this.purgeItems(itemPaths, user, clientName);
                                if (purgeResult.Failed.Count == 0)
                                {
                                    List<string> purgedList = new List<string>();
                                    purgedList.Add(pathWithoutSafeId);
                                    result.PurgedItems = purgedList.ToArray();
                                }

                            } catch (Exception)
                            {
                                result.PurgedItems = null;
                            }
                        }

            
                        return result;
                }


                // Deleted is written before the success check, so a batch stopped by a later
                // failed validation still reports the earlier deletions.
                result.Deleted = deletedItems.ToArray();
                if (!result.Success)
                {
                    return result;
                }

                // A new collector for each instruction gathers per-item errors from the WebDAV
                // calls.
                MultistatusException multistatus = new MultistatusException();
                int index = 0;
                foreach ( string itemPath in instruction.ItemPath)
                {
                    string itemPathWithoutSafeId = getPathWithoutSafeId(itemPath);
                    // The target index advances only when targets exist; with no targets every
                    // item gets a null target and no destination folder.
                    string targetItemPath = instruction.TargetItemPath.Length == 0 ? null : getPathWithoutSafeId(instruction.TargetItemPath[index++]);
                    IHierarchyItemAsync nextItem = await this.getItemByPathAsync(itemPathWithoutSafeId);

                    string lockToken = "";
                    PDMFolder folder = null;
                    // The error count taken before the operation lets Delete tell whether this
                    // item added a failure.
                    int failureCount = multistatus.InnerExceptions.Count;
                    if (nextItem is PDMFile || nextItem is PDMFolder)
                    {

                        if (!string.IsNullOrEmpty(targetItemPath))
                        {
                            if (nextItem is PDMFile)
                            {
                                folder = await this.getFolder(targetItemPath);
                                // For a file, the destination is the folder containing the target
                                // path, created if missing, and the target's last segment is
                                // passed as the new name.
                                lockToken = Path.GetFileName(targetItemPath);
                            } else if (nextItem is PDMFolder)
                            {
                                // Outer slashes are trimmed so the last segment is the folder's
                                // new name; getFolder then returns the target's parent, as for
                                // files.
                                targetItemPath = targetItemPath.Trim('/');
                                string[] parentPathParts = targetItemPath.Split('/');
                                int length = parentPathParts.Length;
                                lockToken = parentPathParts[length - 1];

                                folder = await this.getFolder(targetItemPath);
                            }
                        }
                        switch (instruction.Instruction)
                        {
                            case PdmServerInstructionCode.Delete:
                                await nextItem.DeleteAsync( multistatus);
                                // A deletion is recorded only when no new error was added for this
                                // item.
                                if (multistatus.InnerExceptions.Count == failureCount)
                                    deletedItems.Add(itemPathWithoutSafeId);
                                break;
                            case PdmServerInstructionCode.CopyTo:
                                // Copy and move outcomes are not recorded item by item; their
                                // errors surface only through the loop below.
                                await nextItem.CopyToAsync(folder, lockToken, false, multistatus);
                                break;
                            case PdmServerInstructionCode.MoveTo:
                                await nextItem.MoveToAsync(folder, lockToken, multistatus);
                                break;
                        }
                    }
                    lockToken = null;
                }
                // Items that failed are listed under their error, as the validation does.
                foreach (KeyValuePair<string, DavException> failure in multistatus.InnerExceptions)
                {
                    // Clearing Success here makes the next instruction return at the success check
                    // after its validation, so later instructions are not carried out.
                    result.Success = false;
                    IList<string> failedPathList;
                    // result.Failed was created by checkItemsExists during validation, so it is
                    // not null here.
                    if (!result.Failed.TryGetValue(failure.Value.Message, out failedPathList))
                    {
                        failedPathList = new List<string>();
                        result.Failed.Add(failure.Value.Message, failedPathList);
                    }
                    failedPathList.Add(failure.Key);
                }
              
            }
            // Written again after the loop so the last instruction's deletions are included.
            result.Deleted = deletedItems.ToArray();
            return result;
        }
    }
}
