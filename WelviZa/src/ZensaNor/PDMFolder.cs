/*
 * Represents a folder item that is backed by a database row and a directory. Children come from a
 * query on the parent id, and a new child gets an Item row, a fresh GUID and a disk entry through
 * PDMFolderStorage. Deleting uses the Recycle Bin helpers on PDMFile, moving the folder into a
 * holder, or purging it recursively when it is already in the bin. Copying walks the tree and
 * records failures of single children in the multistatus instead of stopping. It also reports
 * whether anything beneath it changed after a given time, and lists every file below it.
 */
using ITHit.WebDAV.Server;
using ITHit.WebDAV.Server.Class1;
using ITHit.WebDAV.Server.Paging;
using WelviZa.Exception;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace ZensaNor
{
    /// <summary>
    /// Folder item: a row of the Item table (folder category) with a directory under the safe's repository.
    /// </summary>
    public class PDMFolder : PDMItem, IFolderAsync
    {
        /// <summary>
        /// Item definition given to new folders and files (ids 3 and 2 of the sample data).
        /// </summary>
        internal const long FOLDER_DEFINITION_ID = 3;
        internal const long FILE_DEFINITION_ID = 2;

        public PDMFolderStorage FolderStorage { get; private set; }

        public PDMFolder(PDMContext context, long itemId, long parentId, string name, string path, DateTime created, DateTime modified, FileAttributes fileAttributes, Guid guid, long templateId)
            : base(context, itemId, parentId, name, path, created, modified, fileAttributes, guid, templateId)
        {
            FolderStorage = new PDMFolderStorage(context, this, path, 0);
            FileSystemItem = FolderStorage;
        }

        public bool IsDelete
        {
            // Read from the row on each access; a null result reads as false.
            get { return Convert.ToBoolean(Context.ExecuteScalar<object>(string.Format(Context.DBContext.GetColumnValueByItemId(), "IsDelete"), "@ItemId", ItemId) ?? false); }
        }

        public virtual async Task<PageResults> GetChildrenAsync(IList<PropertyName> propNames, long? offset, long? nResults, IList<OrderProperty> orderProps)
        {
            // Children are built from the rows under this folder's id; any null entries are
            // dropped before counting.
            IList<IHierarchyItemAsync> children = await Context.ExecuteItemAsync<IHierarchyItemAsync>(Path, Context.DBContext.GetPDMFolderItems(), "@Parent", ItemId);
            IEnumerable<IHierarchyItemAsync> page = children.Where(c => c != null);
            // total is counted before paging: 25 children with offset 20 and nResults 10 give a
            // page of 5 and a total of 25.
            long total = page.Count();
            if (offset.HasValue) page = page.Skip((int)offset.Value);
            if (nResults.HasValue) page = page.Take((int)nResults.Value);
            return new PageResults(page.ToList(), total);
        }

        public async Task<PDMHierarchyItem> FindChildAsync(string name)
        {
            IList<PDMHierarchyItem> items = await Context.ExecuteItemAsync<PDMHierarchyItem>(Path, Context.DBContext.GetChildItemByName(), "@Parent", ItemId, "@Name", name);
            // null when no child has that name.
            return items.FirstOrDefault();
        }

        public virtual async Task<IFileAsync> CreateFileAsync(string name)
        {
            // The lock check comes before anything is created.
            await RequireHasTokenAsync();
            PDMFile file = (PDMFile)await createChildAsync(name, ItemType.File);
            // Files made here are under version control from the start (version 0, never checked in).
            await file.PutUnderVersionControlAsync(true);
            await Context.socketService.NotifyCreatedAsync(file.Path);
            return file;
        }

        public virtual async Task CreateFolderAsync(string name)
        {
            // A folder can only be made by a client that holds this folder's lock token, when
            // there is one.
            await RequireHasTokenAsync();
            PDMHierarchyItem folder = await createChildAsync(name, ItemType.Folder);
            await Context.socketService.NotifyCreatedAsync(folder.Path);
        }

        /// <summary>
        /// Adds the Item row and the file or directory on disk, and returns the new item.
        /// </summary>
        protected async Task<PDMHierarchyItem> createChildAsync(string name, ItemType itemType)
        {
            // A name clash with either a file or a folder fails with Not Allowed rather than
            // overwriting.
            if (await FindChildAsync(name) != null)
            {
                throw new DavException(PDMErrors.ZENSANOR_E_CANNOT_OVERWRITE_FILE.ToString(), DavStatus.NOT_ALLOWED);
            }
            // Folders and files get different definitions and attributes: Directory for a folder,
            // Normal for a file.
            long definitionId = itemType == ItemType.Folder ? FOLDER_DEFINITION_ID : FILE_DEFINITION_ID;
            FileAttributes attributes = itemType == ItemType.Folder ? FileAttributes.Directory : FileAttributes.Normal;
            await Context.ExecuteNonQueryAsync(Context.DBContext.AddNewItem(), "@ItemDefinition", definitionId, "@Name", name, "@Parent", ItemId,
                                               "@CreatorDisplayName", CurrentUserName ?? string.Empty, "@FileAttributes", (int)attributes);
            // Read straight after the insert so that it is the new row's id.
            long newId = Context.ExecuteScalar<long>(Context.DBContext.GetLastInsertedRowId());
            // The GUID is set by a separate update after the insert.
            await SetItemGuidAsync(newId);
            await FolderStorage.CreateChildItem(name, itemType);
            // Adding a child counts as a change to this folder.
            await UpdateModifiedAsync();
            // The new item is looked up again, so the caller gets one built from the stored row.
            return await FindChildAsync(name);
        }

        private async Task SetItemGuidAsync(long itemId)
        {
            string commandText = string.Format(Context.DBContext.UpdateItemDBField(), "ItemGuid");
            await Context.ExecuteNonQueryAsync(commandText, "@value", Guid.NewGuid().ToString().ToUpper(), "@ItemId", itemId);
        }

        public override async Task CopyToAsync(IItemCollectionAsync destFolder, string destName, bool deep, MultistatusException multistatus)
        {
            PDMFolder destDavFolder = destFolder as PDMFolder;
            if (destDavFolder == null)
            {
                throw new DavException(PDMErrors.ZENSANOR_E_DESTINATION_FOLDER_DOESNT_EXIST.ToString(), DavStatus.CONFLICT);
            }
            // Ordinal prefix test on the paths: copying "/a/" into "/a/b/" is refused, and so is
            // copying it onto itself.
            if (destDavFolder.Path.StartsWith(Path, StringComparison.Ordinal))
            {
                throw new DavException(PDMErrors.ZENSANOR_E_CANNOT_COPY_FOLDER_TO_SUBTREE.ToString(), DavStatus.FORBIDDEN);
            }
            // Only the destination folder's lock token is checked here.
            if (!await destDavFolder.ClientHasTokenAsync())
            {
                throw new DavException(PDMErrors.ZENSANOR_E_NO_TOKEN_FOR_DESTINATION_FOLDER.ToString(), DavStatus.LOCKED);
            }
            PDMHierarchyItem existing = await destDavFolder.FindChildAsync(destName);
            PDMFolder copy = existing as PDMFolder;
            // A file with the target name is deleted first; an existing folder with that name is
            // reused and copied into.
            if (existing != null && copy == null)
            {
                await existing.DeleteAsync(multistatus);
                existing = null;
            }
            if (copy == null)
            {
                // Copies this row into the destination, then finds the copy by name and gives it a
                // new GUID.
                await CopyThisItemAsync(destDavFolder, null, destName);
                copy = await destDavFolder.FindChildAsync(destName) as PDMFolder;
                await Context.ExecuteNonQueryAsync(string.Format(Context.DBContext.UpdateItemDBField(), "ItemGuid"), "@value", Guid.NewGuid().ToString().ToUpper(), "@ItemId", copy.ItemId);
            }
            // Without deep, only the folder itself is copied.
            if (deep)
            {
                PageResults children = await GetChildrenAsync(new List<PropertyName>(), null, null, null);
                foreach (IHierarchyItemAsync child in children.Page)
                {
                    try
                    {
                        // Children are copied with deep true, so files go through
                        // PDMFile.CopyToAsync and subfolders through this method.
                        await child.CopyToAsync(copy, child.Name, true, multistatus);
                    }
                    catch (DavException ex)
                    {
                        // A failing child is recorded under its path and the loop goes on with the
                        // rest.
                        multistatus.AddInnerException(child.Path, ex);
                    }
                }
            }
            await Context.socketService.NotifyCreatedAsync(copy.Path);
        }

        /// <summary>
        /// Moves the folder into its own holder folder under the Recycle Bin; a folder already in
        /// the bin is purged.
        /// </summary>
        public override async Task DeleteAsync(MultistatusException multistatus)
        {
            // A folder already in the bin is removed for good, together with its holder.
            if (IsDelete)
            {
                PDMFolder binHolder = await GetParentAsync();
                await PurgeAsync();
                await PDMFile.RemoveBinHolderAsync(Context, binHolder);
                return;
            }
            await RequireHasTokenAsync();
            string oldPath = Path;
            PDMFolder parent = await GetParentAsync();
            // The holder is named after the folder plus its id, the same scheme as for files.
            PDMFolder holder = await PDMFile.CreateBinHolderAsync(Context, Name, ItemId);
            await MoveThisItemAsync(holder, Name, parent);
            await MarkThisItemAsDelete(true);
            await SetPreDeleteParentItemId(parent.ItemId);
            await Context.socketService.NotifyDeletedAsync(oldPath);
        }

        public override async Task<(bool, Dictionary<string, string>)> RestoreAsync()
        {
            return await PDMFile.RestoreItemAsync(Context, this);
        }

        public override async Task<bool> PurgeAsync()
        {
            // Children are purged depth first before this row goes, so no child row is left
            // pointing at a removed parent.
            PageResults children = await GetChildrenAsync(new List<PropertyName>(), null, null, null);
            foreach (IHierarchyItemAsync child in children.Page)
            {
                if (child is PDMFile file) await file.PurgeAsync();
                else if (child is PDMFolder folder) await folder.PurgeAsync();
            }
            await Context.ExecuteNonQueryAsync(Context.DBContext.DeleteItem(), "@ItemID", ItemId);
            // Whatever is still on disk below the folder is deleted with it.
            if (Directory.Exists(FolderStorage.FullPath))
            {
                Directory.Delete(FolderStorage.FullPath, true);
            }
            await Context.socketService.NotifyDeletedAsync(Path);
            return true;
        }

        public async Task<string> GetItemOriginalPathAsync()
        {
            return await PDMFile.OriginalPathAsync(Context, ItemId);
        }

        /// <summary>
        /// Latest Modified time of this folder and everything below it after the given time, or null.
        /// </summary>
        public async Task<DateTime?> getModifiedTimeSince(string sinceTime)
        {
            // A recursive query gathers this item and every descendant through ParentItemId; each
            // row's time is the later of Modified and LockUnlockedTime, and the result is the
            // largest such time after @Since.
            string command = @"WITH ITM AS (SELECT ItemId, Modified, LockUnlockedTime FROM Item WHERE ItemId = @ItemId
                                 UNION ALL SELECT c.ItemId, c.Modified, c.LockUnlockedTime FROM Item c INNER JOIN ITM ON c.ParentItemId = ITM.ItemId)
                               SELECT MAX(MAX(Modified, IFNULL(LockUnlockedTime, Modified))) FROM ITM WHERE MAX(Modified, IFNULL(LockUnlockedTime, Modified)) > @Since";
            object value = await Context.ExecuteScalarAsync<object>(command, "@ItemId", ItemId, "@Since", sinceTime);
            // Null or DBNull means nothing below changed after sinceTime.
            if (value == null || value is DBNull) return null;
            // Parsed with the invariant culture, so the stored text format, not the server's
            // locale, decides.
            return DateTime.Parse(value.ToString(), System.Globalization.CultureInfo.InvariantCulture);
        }

        public async Task<bool> isModifiedSince(string sinceTime)
        {
            // True exactly when getModifiedTimeSince finds a time, such as any child modified
            // after sinceTime.
            return (await getModifiedTimeSince(sinceTime)).HasValue;
        }

        /// <summary>
        /// All files below this folder, with paths relative to the safe (no encoding).
        /// </summary>
        public async Task<IList<PDMFile>> GetChildItemsRecursiveAsync()
        {
            List<PDMFile> files = new List<PDMFile>();
            PageResults children = await GetChildrenAsync(new List<PropertyName>(), null, null, null);
            foreach (IHierarchyItemAsync child in children.Page)
            {
                if (child is PDMFile file)
                {
                    // The file's own Path is rewritten in place, so "/docs/a%20b.txt" becomes
                    // "docs/a b.txt"; the returned objects no longer carry URL paths.
                    file.Path = EncodeUtil.DecodeUrlPart(file.Path).Trim('/');
                    files.Add(file);
                }
                else if (child is PDMFolder folder)
                {
                    // Recursion flattens the subfolders into one list; the folders themselves are
                    // not included.
                    files.AddRange(await folder.GetChildItemsRecursiveAsync());
                }
            }
            return files;
        }
    }
}
