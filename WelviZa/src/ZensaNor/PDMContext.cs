/*
 * Handles one HTTP request's PDM operations on a WebDAV hierarchy, built on the ContextCoreAsync
 * base. The constructor stores configuration, the current user, the socket service and the
 * environment. It then hands this context to the shared PDMServerContext singleton and prepares
 * the safe and the schema. Unlock, restore, purge and original-path lookup share one shape: each
 * request path loses its outer slashes, spaces and safe id, is resolved to a PDMFile or PDMFolder,
 * and the per-item results are gathered into a PdmServerUpdateInfo of PdmItemLock entries and
 * PdmIndexFileInfo snapshots. Restore and purge also collect the folders their items leave, and
 * delete the empty ones only after every item is processed. A static map from property value types
 * to columns is built on first use and shared by all instances.
 */
using ZensaNor;
using ZensaNor.Configuration;
using WelviZa.Data;
using WelviZa.Database;
using com.renvonix.pdm;
using com.objectspace.jgl;
using ITHit.Server;
using ITHit.WebDAV.Server;
using ITHit.WebDAV.Server.Class2;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.WebUtilities;
using Microsoft.Data.Sqlite;
using Microsoft.Extensions.Options;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.WebSockets;
using System.Security.Principal;
using System.Text.Encodings.Web;
using System.Threading.Tasks;
using Array = System.Array;

namespace ZensaNor
{
    public partial class PDMContext : ContextCoreAsync<IHierarchyItemAsync>
    {
        #region Folders, Delimiters and Constants

        protected internal const string CURRENT_FOLDER = "Current";
        protected internal const string BIN_FOLDER = "Recycle Bin";
        /// <summary>
        /// Built at compile time from the two folder names, giving "Current/Recycle Bin"; renaming
        /// CURRENT_FOLDER or BIN_FOLDER changes this path as well.
        /// </summary>
        protected internal const string BIN_FOLDER_PATH = CURRENT_FOLDER + "/" + BIN_FOLDER;
        protected internal const string LIBRARIES_FOLDER = "Libraries";
        protected internal const string PROJECTS_FOLDER = "Projects";
        protected internal const string TEMP_FOLDER = "Tmp";

        protected internal const char PROP_TILDE_DELIMITER = '~';
        protected internal const char PROP_COLON_DELIMITER = ':';
        protected internal const string PROP_WHITESPACE_DELIMITER = " ";
        protected internal const string PROP_WHITESPACE_ALTERNATE_DELIMITER = "l_0_0_l";
        protected internal const string PROP_TILDE_ALTERNATE_DELIMITER = "l_0_1_l";

        protected internal const string CUSTOM_PDM_SAFE_PROP_ID_PREFIX = "PDM_";

        #endregion

        #region HashMap of Type to SQL Columns/Members

        /// <summary>
        /// Static, so one map is shared by every PDMContext instance and outlives single requests;
        /// it stays null until the first call to getPropertyValueTypeToColumnMap.
        /// </summary>
        private static HashMap propertyValueTypeToColumnMap;

        #region HashMaps

        /// <summary>
        /// Builds the shared map lazily: while the static field is null, the caller awaits the
        /// creation step; once it is non-null, callers skip creation and get the cached field. The
        /// return value is whatever the field holds after that step.
        /// </summary>
        protected internal async Task<HashMap> getPropertyValueTypeToColumnMap()
        {
            if (propertyValueTypeToColumnMap == null)
            {
                await createPropertyValueTypeToColumnMapping();
            }

            return propertyValueTypeToColumnMap;
        }
        // the type that we see from the client is here, but these are converted
        // to property types in the DB.
        public static long GetPDMPropertyTypeFromADType(string adValueType)
        {
            // -1 is returned for any input this table does not cover, so callers can test for it.
            long result = -1;
            // Non-numeric input such as "abc" fails int.TryParse and returns -1 at once, before
            // the switch is reached.
            bool success = int.TryParse(adValueType, out int adTypeInt);
            if (!success)
            {
                return result;
            }

            // Fixed lookup from the client's numeric type code to the database property type code.
            // Example: "13" parses to 13 and yields 7, "4" yields 1, while "3" or "99" match no
            // case, fall through to default and return -1.
            switch (adTypeInt)
            {
                case 1:
                    result = 3;
                    break;
                case 13:
                    result = 7;
                    break;
                case 4:
                    result = 1;
                    break;
                case 5:
                    result = 2;
                    break;
                case 2:
                    result = 4;
                    break;
                case 15:
                    result = 5;
                    break;
                case 16:
                    result = 6;
                    break;
                default:
                    break;
            }
            return result;
        }

        #endregion

        #endregion

        /// <summary>
        /// Read-only view of the options value taken in the constructor; it is the same object the
        /// private contextConfig field holds.
        /// </summary>
        public ZensaNor.Configuration.DavContextConfig ContextConfig => contextConfig;

        #region Contextual Data

        private readonly DavContextConfig contextConfig;
        public WebSocketsService socketService { get; private set; }

        /// <summary>
        /// Reads through the PDMSafe property on each access, so it follows whichever safe object
        /// pdmSafe refers to at call time.
        /// </summary>
        public string RepositoryPath { get => PDMSafe.RepositoryPath; }
        /// <summary>
        /// Comes from configuration rather than from the safe, so it does not change when the
        /// current safe changes.
        /// </summary>
        public string ManifestFilePath { get => contextConfig.ManifestFilePath; }
        public PDMSafe PDMSafe { get => pdmSafe; }
        public IWebHostEnvironment Environment { get; private set; }

        /// <summary>
        /// Taken once from HttpContext.User in the constructor; here it is used for the login log
        /// line.
        /// </summary>
        private readonly IPrincipal currentUser;

        /// <summary>
        /// Per-context database and server handles; of these, only dbContext is assigned in the
        /// constructor.
        /// </summary>
        SqliteConnection connection;
        SqliteTransaction transaction;
        DBContext dbContext;
        PDMServerContext serverContext;
        PDMSafe pdmSafe;

        private readonly long rootId = 1;
        private readonly long currentId = 2;

        public string ServerVersion = "1,0,0,10030";
        public string LeastClientVersion = "28,0,0,28030";
        public long SchemaVersion = 3;

        #endregion
        // Constructor, establishes connection with the DB and sets the leading server configuration for properties.
        public PDMContext(IHttpContextAccessor httpContextAccessor, IOptions<DavContextConfig> config, WebSocketsService socketService,
            IWebHostEnvironment env) : base(httpContextAccessor.HttpContext)
        {
            // These fields are set before PDMServerContext.initializeClass receives this instance,
            // so configuration, user, socket service and environment are in place when the
            // singleton gets the context.
            contextConfig = config.Value;
            currentUser = httpContextAccessor.HttpContext.User;
            this.socketService = socketService;
            Environment = env;

            // The remaining steps run in a fixed order: the singleton is initialised with this
            // context, a default safe is created, manifest versions are updated, setCurrentSafe
            // receives the request accessor, and the schema upgrade runs last with this context.
            dbContext = new DBContext();
            PDMServerContext.initializeClass(this);
            PDMServerContext.Singleton.createDefaultSafe();
            PDMServerContext.Singleton.updateVersionsInManifest();

            // Writes the authenticated name and the server's local time to the console on every
            // construction of a context.
            Console.WriteLine("Logged-in User: " + currentUser.Identity.Name);
            Console.WriteLine("Logged-in Time:" + DateTime.Now.ToString());

            setCurrentSafe(httpContextAccessor);
            PDMServerContext.Singleton.UpgradeDBSchema(this);
        }


        /// <summary>
        /// Locks a set of files for the caller and returns one PdmItemLock per processed item.
        /// ValidateLockAsync decides which items are processed. The ownership check uses the user
        /// parsed from the request, while new locks and the returned snapshot record the lockUser
        /// argument.
        /// </summary>
        internal async Task<PdmServerUpdateInfo> lockItems(IList<String> itemPaths, bool andCheckout, String lockUser, String clientName)
        {
            String lockUserFromRequest = getLockUserFromRequest();
            // Starts as a success result; ValidateLockAsync receives it and returns the object
            // used from here on.
            var result = new PdmServerUpdateInfo(true);
            result = await ValidateLockAsync(itemPaths.ToArray(), lockUserFromRequest, result);
            // On validation failure the validation result is returned as is, with no Locks set and
            // nothing locked or checked out by this method.
            if (!result.Success)
            {
                return result;
            }

            var itemLockList = new PdmItemLocks();
            // The array is sized to ProcessedItems and index advances once per item, so every slot
            // is filled in order.
            int size = result.ProcessedItems.Length;
            itemLockList.ItemLocks = new PdmItemLock[size];
            int index = 0;

            // Declared outside the loop but assigned in both branches on each pass, so no token
            // carries over from the previous item.
            String lockToken;

            // The foreach casts each processed item to PDMFile; an item of any other type in
            // ProcessedItems would throw InvalidCastException.
            foreach (PDMFile item in result.ProcessedItems)
            {
                Boolean isNewLockToken = false;

                // ProcessedItems are PDMFiles, convert to path 
                String itemPath = "/" + EncodeUtil.DecodeUrlPart(item.Path);

                (string user, string guid) lockInfo = parseLockOwner(lockUserFromRequest);
                // Only the user part of the parsed owner is used. If that user already holds a
                // lock, its token is reused with IsNewToken false, and no checkout or new lock
                // happens.
                LockInfo existingLockTokenInfo = await item.isLockedBy(lockInfo.user);

                if (existingLockTokenInfo != null)
                {
                    lockToken = existingLockTokenInfo.Token;
                    isNewLockToken = false;
                }
                else
                {
                    // Checkout precedes locking and happens only for items with no existing lock
                    // by this user, so repeating the call does not check the item out again.
                    if (andCheckout)
                    {
                        await item.CheckOutAsync(false);
                    }
                    // New locks are exclusive and expire after five days; the returned token is
                    // what the client receives.
                    var lockResult = await item.LockAsync(LockLevel.Exclusive, false, TimeSpan.FromDays(5), lockUser, clientName);
                    lockToken = lockResult.Token;
                    isNewLockToken = true;
                }

                // The version is read after any checkout and lock, so CurrentVersion reports the
                // version at the moment the response is built.
                var version = (Version)(await item.VersionHistory.GetCurrentVersionAsync());
                int lockVersion = version.VersionNumber;

                // Index snapshot for the client: lock owner, client name and local lock time, the
                // decoded absolute path as Reference, and the file's size and modification time.
                var itemInfo = new PdmIndexFileInfo
                {
                    Name = item.Name,
                    Guid = item.Guid.ToString(),
                    LockUser = lockUser,
                    LockTimestamp = DateTime.Now,
                    LockedFrom = clientName,
                    CurrentVersion = lockVersion,
                    Reference = itemPath,
                    Cached = true,
                    RvrVersion = (int)item.RvrVersion,
                    CachedVersion = 1,
                    LocallyModified = false,
                    ModifiedTime = item.Modified,
                    NewFile = false,
                    PropertiesSyncedWithWorkingCopy = false,
                    FileSize = item.ContentLength
                };

                var pdmItemLock = new PdmItemLock()
                {
                    ItemPath = itemPath,
                    LockToken = lockToken,
                    IsNewToken = isNewLockToken, // service will coordinate locktokens and existing tokens
                    ItemInfo = itemInfo,

                };
                itemLockList.ItemLocks[index++] = pdmItemLock;
            }

            result.Locks = itemLockList;

            return result;
        }

        /// <summary>
        /// Unlocks files in two passes. First every path is resolved, and unknown paths or
        /// non-files are dropped without error. Then each kept file is unlocked with its token and
        /// un-checked-out. The response lists only resolved files, so it can be shorter than the
        /// input.
        /// </summary>
        internal async Task<PdmServerUpdateInfo> unlockItems(IList<Tuple<String, String>> itemPaths)
        {
            var result = new PdmServerUpdateInfo(true);

            // A list is used because the count is known only after paths are resolved; it is
            // copied to an array at the end.
            var itemLockList = new PdmItemLocks();
            var itemLocks = new List<PdmItemLock>();
            foreach (Tuple<String, String> tuple in itemPaths)
            {
                String pathWithSafeId = tuple.Item1;
                String lockToken = tuple.Item2;
                // Example: "/S1/Current/a.txt " with safe id S1 trims to "S1/Current/a.txt" and
                // becomes "Current/a.txt". Replace removes every occurrence of the safe id
                // followed by a slash, not only a leading one.
                String itemPath = pathWithSafeId.Trim('/', ' ');
                itemPath = itemPath.Replace(pdmSafe.SafeId + "/", "");
                IHierarchyItemAsync hierarchyItem = await getItemByPathAsync(itemPath);
                if (hierarchyItem != null && hierarchyItem is PDMFile)
                {
                    // ItemPath keeps the request's form, safe id included, so each response entry
                    // matches the string the client sent.
                    var pdmItemLock = new PdmItemLock()
                    {
                        ItemPath = pathWithSafeId,
                        LockToken = lockToken,
                        ItemInfo = null,
                        File = (PDMFile)hierarchyItem
                    };
                    itemLocks.Add(pdmItemLock);
                }
            }

            foreach (PdmItemLock itemLock in itemLocks)
            {
                PDMFile item = itemLock.File;

                // call unlock and get some of the info for the return info
                await item.UnlockAsync(itemLock.LockToken);
                await item.UnCheckOutAsync();    // Add may have done a check-out
                // Read after unlock and un-checkout, so CurrentVersion reports the state those
                // calls left behind.
                var version = (Version)(await item.VersionHistory.GetCurrentVersionAsync());
                int currentVersion = version.VersionNumber;

                // With LockUser, LockTimestamp and LockedFrom null, the entry carries no lock
                // owner for the client's index.
                PdmIndexFileInfo itemInfo = new PdmIndexFileInfo
                {
                    Name = item.Name,
                    Guid = item.Guid.ToString(),
                    LockUser = null,
                    LockTimestamp = null,
                    LockedFrom = null,
                    CurrentVersion = currentVersion,
                    Reference = itemLock.ItemPath,
                    Cached = true,
                    RvrVersion = (int)item.RvrVersion,
                    CachedVersion = 1,
                    LocallyModified = false,
                    ModifiedTime = item.Modified,
                    NewFile = false,
                    PropertiesSyncedWithWorkingCopy = false,
                    FileSize = item.ContentLength
                };
                itemLock.ItemInfo = itemInfo;   // add the item info to each item
            }
            itemLockList.ItemLocks = itemLocks.ToArray();
            result.Locks = itemLockList;
            return result;

        }

        /// <summary>
        /// Restores files and folders, resolving paths as unlockItems does. Files become lock
        /// entries and folders go to a separate list, and all files are restored before any folder.
        /// A file whose restore fails still appears in Locks, but its ItemInfo is null.
        /// </summary>
        internal async Task<PdmServerUpdateInfo> restoreItems(IList<Tuple<String, String>> itemPaths, String user, String clientName)
        {
            var result = new PdmServerUpdateInfo(true);
            var itemLockList = new PdmItemLocks();
            List<PdmItemLock> itemLocks = new List<PdmItemLock>();
            List<PDMFolder> itemFolders = new List<PDMFolder>();
            List<PdmFolderInfo> folderInfos = new List<PdmFolderInfo>();
            IList<PDMFolder> parentFolders = new List<PDMFolder>();
            foreach (Tuple<String, String> tuple in itemPaths)
            {
                String pathWithSafeId = tuple.Item1;
                String lockToken = tuple.Item2;
                String currentPath = pathWithSafeId.Trim('/', ' ');
                currentPath = currentPath.Replace(pdmSafe.SafeId + "/", "");

                IHierarchyItemAsync hierarchyItem = await getItemByPathAsync(currentPath);
                if (hierarchyItem != null && hierarchyItem is PDMFile)
                {
                    var pdmItemLock = new PdmItemLock()
                    {
                        ItemPath = pathWithSafeId,
                        LockToken = lockToken,
                        ItemInfo = null,
                        File = (PDMFile)hierarchyItem
                    };
                    itemLocks.Add(pdmItemLock);
                    continue;
                }

                if (hierarchyItem != null && hierarchyItem is PDMFolder)
                {
                    itemFolders.Add((PDMFolder)hierarchyItem);
                }
            }
            foreach (PdmItemLock itemLock in itemLocks)
            {
                PDMFile item = itemLock.File;
                // Original path and size are read before RestoreAsync, so both come from the item
                // as it was before the restore; the path gets a leading "/" to make it absolute.
                var orignalPath = await item.GetItemOriginalPathAsync();
                orignalPath = "/" + orignalPath;
                long fileSize = item.ContentLength;
                // RestoreAsync returns a success flag and a map of parent folders; on success each
                // key is URL-decoded and paired with its value in a PdmFolderInfo.
                var (success, restoredParents) = await item.RestoreAsync();
                if (success)
                {
                    var version = (Version)(await item.VersionHistory.GetCurrentVersionAsync());
                    int currentVersion = version.VersionNumber;

                    // ModifiedTime is stamped with the server's local now rather than the file's
                    // Modified, and all lock fields are cleared.
                    var itemInfo = new PdmIndexFileInfo
                    {
                        Name = item.Name,
                        Guid = item.Guid.ToString(),
                        LockUser = null,
                        LockTimestamp = null,
                        LockedFrom = null,
                        CurrentVersion = currentVersion,
                        Reference = orignalPath,
                        Cached = true,
                        RvrVersion = (int)item.RvrVersion,
                        CachedVersion = 1,
                        LocallyModified = false,
                        ModifiedTime = DateTime.Now,
                        NewFile = false,
                        PropertiesSyncedWithWorkingCopy = false,
                        FileSize = fileSize
                    };
                    itemLock.ItemInfo = itemInfo;   // add the item info to each item

                    // The restore does not update ParentId, so this is the bin holder the file
                    // left. List.Contains stops the same folder instance from being added
                    // twice.
                    PDMFolder newParent = await item.GetParentAsync();
                    if (!parentFolders.Contains(newParent))
                    {
                        parentFolders.Add(newParent);
                    }
                    foreach (KeyValuePair<string, string> restoreInfo in restoredParents)
                    {
                        var folderInfo = new PdmFolderInfo(EncodeUtil.DecodeUrlPart(restoreInfo.Key), restoreInfo.Value);
                        folderInfos.Add(folderInfo);
                    }

                }
            }

            PDMFolder folderItem;
            foreach (PDMFolder folder in itemFolders)
            {
                folderItem = folder;
                // Folders are restored only after every file, with the same success check; a
                // failed folder restore adds nothing to the response.
                var (success, restoredParents) = await folderItem.RestoreAsync();
                if (success)
                {
                    PDMFolder newParent = await folderItem.GetParentAsync();
                    if (!parentFolders.Contains(newParent))
                    {
                        parentFolders.Add(newParent);
                    }
                    foreach (KeyValuePair<string, string> restoreInfo in restoredParents)
                    {
                        var folderInfo = new PdmFolderInfo(EncodeUtil.DecodeUrlPart(restoreInfo.Key), restoreInfo.Value);
                        folderInfos.Add(folderInfo);
                    }
                }
            }
            // Every collected parent (the bin holder the item left) that is left empty has its
            // database row and its folder storage deleted once all restores are done.
            foreach (PDMFolder parent in parentFolders)
            {
                if (await isFolderEmptyAsync(parent))
                {
                    await PDMFile.RemoveBinHolderAsync(this, parent);
                }
            }
            // Locks holds every resolved file, restored or not; ProcessedFolders holds only
            // entries from successful restores.
            itemLockList.ItemLocks = itemLocks.ToArray();
            result.Locks = itemLockList;
            result.ProcessedFolders = folderInfos.ToArray();
            return result;

        }

        /// <summary>
        /// Purges files and folders in the same order as restoreItems: resolve paths, purge files,
        /// purge folders, then remove holders left empty.
        /// </summary>
        internal async Task<PdmServerUpdateInfo> purgeItems(IList<Tuple<String, String>> itemPaths, String user, String clientName)
        {
            var result = new PdmServerUpdateInfo(true);
            var itemLockList = new PdmItemLocks();
            List<PdmItemLock> itemLocks = new List<PdmItemLock>();
            List<PDMFolder> itemFolders = new List<PDMFolder>();
            IList<PDMFolder> parentFolders = new List<PDMFolder>();
            foreach (Tuple<String, String> tuple in itemPaths)
            {
                String pathWithSafeId = tuple.Item1;
                String lockToken = tuple.Item2;
                String currentPath = pathWithSafeId.Trim('/', ' ');
                currentPath = currentPath.Replace(pdmSafe.SafeId + "/", "");

                IHierarchyItemAsync hierarchyItem = await getItemByPathAsync(currentPath);
                if (hierarchyItem != null && hierarchyItem is PDMFile)
                {
                    var pdmItemLock = new PdmItemLock()
                    {
                        ItemPath = pathWithSafeId,
                        LockToken = lockToken,
                        ItemInfo = null,
                        File = (PDMFile)hierarchyItem
                    };
                    itemLocks.Add(pdmItemLock);
                    continue;
                }
                if (hierarchyItem != null && hierarchyItem is PDMFolder)
                {
                    itemFolders.Add((PDMFolder)hierarchyItem);
                }
            }
            foreach (PdmItemLock itemLock in itemLocks)
            {
                PDMFile item = itemLock.File;
                // Falls back to version 0 when the file has no version history, so no current
                // version is requested from a null history.
                int version = 0;
                if (item.VersionHistory != null)
                {
                    var current = (Version)(await item.VersionHistory.GetCurrentVersionAsync());
                    version = current.VersionNumber;
                }

                // The snapshot is built before PurgeAsync, so its values come from the item before
                // the purge; it is attached only if the purge succeeds.
                var itemInfo = new PdmIndexFileInfo
                {
                    Name = item.Name,
                    Guid = item.Guid.ToString(),
                    LockUser = null,
                    LockTimestamp = null,
                    LockedFrom = null,
                    CurrentVersion = version,
                    Reference = itemLock.ItemPath,
                    Cached = true,
                    RvrVersion = (int)item.RvrVersion,
                    CachedVersion = 1,
                    LocallyModified = false,
                    ModifiedTime = DateTime.Now,
                    NewFile = false,
                    PropertiesSyncedWithWorkingCopy = false,
                    FileSize = item.ContentLength
                };
                bool success = await item.PurgeAsync();
                if (success)
                {
                    itemLock.ItemInfo = itemInfo;   // add the item info to each item
                    // The parent is fetched after the purge and queued once for the emptiness
                    // check at the end.
                    PDMFolder newParent = await item.GetParentAsync();
                    if (!parentFolders.Contains(newParent))
                    {
                        parentFolders.Add(newParent);
                    }

                }
            }

            List<PdmFolderInfo> folderInfos = new List<PdmFolderInfo>();
            PDMFolder folderItem;
            foreach (PDMFolder folder in itemFolders)
            {
                folderItem = folder;
                // Both PdmFolderInfo arguments are the folder's raw Path, taken before the purge;
                // unlike restore, the path is not URL-decoded or made absolute.
                var folderInfo = new PdmFolderInfo(folderItem.Path, folderItem.Path);
                bool success = await folderItem.PurgeAsync();
                if (success)
                {
                    folderInfos.Add(folderInfo);
                    PDMFolder newParent = await folderItem.GetParentAsync();
                    if (!parentFolders.Contains(newParent))
                    {
                        parentFolders.Add(newParent);
                    }
                }
            }
            // As in restore, each bin holder of a purged item that is left empty loses its
            // database row and storage after all purges are done.
            foreach (PDMFolder parent in parentFolders)
            {
                if (await isFolderEmptyAsync(parent))
                {
                    await PDMFile.RemoveBinHolderAsync(this, parent);
                }
            }
            // As in restore, Locks lists every resolved file, and entries whose purge failed have
            // a null ItemInfo.
            itemLockList.ItemLocks = itemLocks.ToArray();
            result.Locks = itemLockList;
            result.ProcessedFolders = folderInfos.ToArray();

            return result;

        }

        /// <summary>
        /// Requests the children with no property names and null for the remaining arguments; the
        /// folder counts as empty when the returned page has no items.
        /// </summary>
        private async Task<bool> isFolderEmptyAsync(PDMFolder folder)
        {
            var children = await folder.GetChildrenAsync(Array.Empty<PropertyName>(), null, null, null);
            return !children.Page.Any();
        }

        /// <summary>
        /// Reports original paths without moving anything. A file with a non-empty original path
        /// gets an index snapshot, and its ItemPath is replaced by that original path. A file
        /// without one keeps the request path and a null ItemInfo.
        /// </summary>
        internal async Task<PdmServerUpdateInfo> getItemOriginalPath(IList<Tuple<String, String>> itemPaths, String user, String clientName)
        {
            var result = new PdmServerUpdateInfo(true);
            var itemLockList = new PdmItemLocks();
            List<PdmItemLock> itemLocks = new List<PdmItemLock>();
            List<PDMFolder> itemFolders = new List<PDMFolder>();
            foreach (Tuple<String, String> tuple in itemPaths)
            {
                String pathWithSafeId = tuple.Item1;
                String lockToken = tuple.Item2;
                String currentPath = pathWithSafeId.Trim('/', ' ');
                currentPath = currentPath.Replace(pdmSafe.SafeId + "/", "");

                IHierarchyItemAsync hierarchyItem = await getItemByPathAsync(currentPath);
                // Unresolved paths are skipped, so the response can have fewer entries than the
                // request.
                if (hierarchyItem != null)
                {
                    if (hierarchyItem is PDMFile)
                    {
                        var pdmItemLock = new PdmItemLock()
                        {
                            ItemPath = pathWithSafeId,
                            LockToken = lockToken,
                            ItemInfo = null,
                            File = (PDMFile)hierarchyItem
                        };
                        itemLocks.Add(pdmItemLock);
                    }
                    else if (hierarchyItem is PDMFolder)
                    {
                        itemFolders.Add((PDMFolder)hierarchyItem);
                    }
                }
            }
            foreach (PdmItemLock itemLock in itemLocks)
            {
                PDMFile item = itemLock.File;
                var original = await item.GetItemOriginalPathAsync();
                if (!string.IsNullOrEmpty(original))
                {
                    var version = (Version)(await item.VersionHistory.GetCurrentVersionAsync());
                    int currentVersion = version.VersionNumber;

                    var itemInfo = new PdmIndexFileInfo
                    {
                        Name = item.Name,
                        Guid = item.Guid.ToString(),
                        LockUser = null,
                        LockTimestamp = null,
                        CurrentVersion = currentVersion,
                        Reference = itemLock.ItemPath,
                        Cached = true,
                        RvrVersion = (int)item.RvrVersion,
                        CachedVersion = 1,
                        LocallyModified = false,
                        ModifiedTime = item.Modified,
                        NewFile = false,
                        PropertiesSyncedWithWorkingCopy = false,
                        FileSize = item.ContentLength
                    };
                    itemLock.ItemInfo = itemInfo;   // add the item info to each item
                    itemLock.ItemPath = original;   // Return the original path here.
                }
            }
            List<PdmFolderInfo> folderInfos = new List<PdmFolderInfo>();
            foreach (PDMFolder folderItem in itemFolders)
            {
                var original = await folderItem.GetItemOriginalPathAsync();
                var children = await folderItem.GetChildrenAsync(Array.Empty<PropertyName>(), null, null, null);
                foreach (var child in children.Page)
                {
                    if (child is PDMFile)
                    {
                        var file = (PDMFile)child;
                        var fileOriginal = await file.GetItemOriginalPathAsync();

                    }
                    else if (child is PDMFolder)
                    {
                        var childFolder = (PDMFolder)child;
                        var fileOriginal = await childFolder.GetItemOriginalPathAsync();

                    }

                }

                // Example: a Path of "Current/x" becomes "/Current/x" before decoding; the
                // original path is passed on as returned, without decoding.
                String folderPath = folderItem.Path;
                if (!folderPath.StartsWith('/'))
                {
                    folderPath = '/' + folderPath;  // needs to be an absolute path
                }
                PdmFolderInfo info = new PdmFolderInfo(EncodeUtil.DecodeUrlPart(folderPath), original);
                folderInfos.Add(info);

            }

            itemLockList.ItemLocks = itemLocks.ToArray();
            result.Locks = itemLockList;
            result.ProcessedFolders = folderInfos.ToArray();
            return result;
        }

        /// <summary>
        /// Lists the children of a property value type collection at path as thumbnails holding
        /// name, int id and properties. If path resolves to anything other than a
        /// PropertyValueTypes item, or to nothing, the list is empty.
        /// </summary>
        internal async Task<List<com.renvonix.pdm.PropertyValueTypeThumbnail>> getPropertyValueTypesByPath(string path, bool getProperties)
        {
            List<com.renvonix.pdm.PropertyValueTypeThumbnail> thumbnails = new List<com.renvonix.pdm.PropertyValueTypeThumbnail>();
            var hierarchyItem = await GetHierarchyItemAsync(path);
            if (hierarchyItem is PropertyValueTypes)
            {

                var children = await ((PropertyValueTypes)hierarchyItem).GetChildrenAsync(Array.Empty<PropertyName>(), null, null, null);
                IEnumerable<IHierarchyItemAsync> page = children.Page;
                // The foreach casts every child to PropertyValueType, so a child of another type
                // would throw InvalidCastException; the id is cast to int for the thumbnail.
                foreach (PropertyValueType valueType in page)
                {
                    com.renvonix.pdm.PropertyValueTypeThumbnail valueTypeThumb = new PropertyValueTypeThumbnail(valueType.Name, (int)valueType.PropertyValueTypeId);
                    // getProperties is passed to GetPropertiesAsync with an empty name list;
                    // setPropertiesInThumbnail copies the result into the thumbnail before it is
                    // added.
                    IEnumerable<PropertyValue> props = await valueType.GetPropertiesAsync(Array.Empty<PropertyName>(), getProperties);
                    setPropertiesInThumbnail(valueTypeThumb, props);
                    thumbnails.Add(valueTypeThumb);

                }

            }
            return thumbnails;
        }


        /// <summary>
        /// Same pattern for PDMProperties: each child PDMProperty becomes a
        /// PropertyDefinitionThumbnail with its name, PropertyId cast to int and its properties;
        /// any other item at path gives an empty list.
        /// </summary>
        internal async Task<List<com.renvonix.pdm.PropertyDefinitionThumbnail>> getPropertiesByPath(string path, bool getProperties)
        {
            List<com.renvonix.pdm.PropertyDefinitionThumbnail> thumbnails = new List<com.renvonix.pdm.PropertyDefinitionThumbnail>();
            var hierarchyItem = await GetHierarchyItemAsync(path);
            if (hierarchyItem is PDMProperties)
            {

                var children = await ((PDMProperties)hierarchyItem).GetChildrenAsync(Array.Empty<PropertyName>(), null, null, null);
                IEnumerable<IHierarchyItemAsync> page = children.Page;
                foreach (PDMProperty propertyDef in page)
                {
                    com.renvonix.pdm.PropertyDefinitionThumbnail propDefThumb = new PropertyDefinitionThumbnail(propertyDef.Name, (int)propertyDef.PropertyId);
                    IEnumerable<PropertyValue> props = await propertyDef.GetPropertiesAsync(Array.Empty<PropertyName>(), getProperties);
                    setPropertiesInThumbnail(propDefThumb, props);
                    thumbnails.Add(propDefThumb);

                }

            }
            return thumbnails;
        }


        /// <summary>
        /// Same pattern for ItemDefinitions: each child becomes an ItemDefinitionThumbnail with
        /// ItemDefinitionId cast to int; any other item at path gives an empty list.
        /// </summary>
        internal async Task<List<com.renvonix.pdm.ItemDefinitionThumbnail>> getItemDefinitionsByPath(string path, bool getProperties)
        {
            List<com.renvonix.pdm.ItemDefinitionThumbnail> thumbnails = new List<com.renvonix.pdm.ItemDefinitionThumbnail>();
            var hierarchyItem = await GetHierarchyItemAsync(path);
            if (hierarchyItem is ItemDefinitions)
            {

                var children = await ((ItemDefinitions)hierarchyItem).GetChildrenAsync(Array.Empty<PropertyName>(), null, null, null);
                IEnumerable<IHierarchyItemAsync> page = children.Page;
                // As in the two readers above, the foreach cast requires every child to be an
                // ItemDefinition, or it throws InvalidCastException.
                foreach (ItemDefinition itemDef in page)
                {
                    com.renvonix.pdm.ItemDefinitionThumbnail itemDefThumb = new ItemDefinitionThumbnail(itemDef.Name, (int)itemDef.ItemDefinitionId);
                    IEnumerable<PropertyValue> props = await itemDef.GetPropertiesAsync(Array.Empty<PropertyName>(), getProperties);
                    setPropertiesInThumbnail(itemDefThumb, props);
                    thumbnails.Add(itemDefThumb);

                }

            }
            return thumbnails;
        }
    }
}
