/*
 * Represents a file item that is backed by a database row and a file on disk. Reads and writes go
 * through a PDMFileStorage mapped from the item path, while flags such as RvrVersion, IsDelete and
 * AutoCheckedOut are read from the row on each access. Check-in adds a numbered Version row,
 * copies property values and the comment, then snapshots the content into a per-item versions
 * directory. Deleting moves the item into a holder folder in the Recycle Bin and records its
 * former parent, which restore uses to move it back; deleting an item already in the bin purges
 * rows, content and version copies. Most changes notify clients through the socket service.
 */
using ITHit.WebDAV.Server;
using ITHit.WebDAV.Server.Class1;
using ITHit.WebDAV.Server.DeltaV;
using WelviZa.Exception;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace ZensaNor
{
    /// <summary>
    /// File item: a row of the Item table (file category) with its content in the safe's
    /// repository. Versions are rows of the Version table with a copy of the content under
    /// .system/.versions/&lt;ItemId&gt;/&lt;VersionNumber&gt;.
    /// </summary>
    public class PDMFile : PDMItem, IFileAsync
    {
        /// <summary>
        /// Relative to the safe id; versionStorage, PurgeAsync and
        /// PDMFileStorage.putUnderRevisionDirectory all build the per-item version directory from
        /// it, so the snapshots and their cleanup agree on one location.
        /// </summary>
        internal const string VERSIONS_PATH = ".system/.versions";

        public PDMFileStorage FileStorage { get; private set; }

        public PDMFile(PDMContext context, long itemId, long parentId, string name, string path, DateTime created, DateTime modified, FileAttributes fileAttributes, Guid guid, long templateId)
            : base(context, itemId, parentId, name, path, created, modified, fileAttributes, guid, templateId)
        {
            // The live content gets serial number 0; versionStorage passes the version number
            // instead.
            FileStorage = new PDMFileStorage(context, this, path, 0);
            FileSystemItem = FileStorage;
        }

        private object column(string name)
        {
            // The column name is put into the command text by string.Format, while the item id is
            // passed as a parameter; each call is a synchronous round trip to the database.
            return Context.ExecuteScalar<object>(string.Format(Context.DBContext.GetColumnValueByItemId(), name), "@ItemId", ItemId);
        }

        public virtual long ContentLength
        {
            // When no file exists on disk, the length is 0 rather than an error.
            get { return FileStorage.fileInfo.Exists ? FileStorage.fileInfo.Length : 0; }
        }

        public virtual string ContentType
        {
            // GetExtension keeps the dot, so "part.STEP" gives ".STEP", which maps to
            // application/step; an unknown or missing extension falls back to
            // application/octet-stream.
            get { return MimeType.GetMimeType(System.IO.Path.GetExtension(Name)) ?? "application/octet-stream"; }
        }

        public long RvrVersion
        {
            // A null or DBNull result counts as version 0.
            get { object v = column("RvrVersion"); return v == null || v is DBNull ? 0 : Convert.ToInt64(v); }
        }

        public bool IsDelete
        {
            // A null result reads as false.
            get { return Convert.ToBoolean(column("IsDelete") ?? false); }
        }

        public bool IsCheckedOut
        {
            get { return Convert.ToBoolean(column("AutoCheckedOut") ?? false); }
        }

        public VersionHistory VersionHistory
        {
            // A new VersionHistory is built on each access, addressed as the file path with a
            // "?history" query.
            get { return new VersionHistory(Context, ItemId, Path + "?history"); }
        }

        public virtual async Task ReadAsync(Stream output, long startIndex, long count)
        {
            await FileStorage.ReadAsync(output, startIndex, count);
        }

        /// <summary>
        /// Writes (a piece of) the content. A lock held by another client refuses the write.
        /// </summary>
        public virtual async Task<bool> WriteAsync(Stream content, string contentType, long startIndex, long totalFileSize)
        {
            // The lock check comes before any byte is written, so a refused write leaves both the
            // content and the row untouched.
            if (!await ClientHasTokenAsync())
            {
                throw new DavException(PDMErrors.ZENSANOR_E_ITEM_LOCKED_EXCEPTION.ToString(), DavStatus.LOCKED);
            }
            // complete is false for a middle piece of a chunked upload; the row below is still
            // updated with the announced total size after each piece.
            bool complete = await FileStorage.WriteAsync(content, contentType, startIndex, totalFileSize);
            await Context.ExecuteNonQueryAsync(Context.DBContext.SetItemContent(), "@TotalContentLength", totalFileSize, "@ContentType", contentType ?? string.Empty,
                                               "@ResetContent", 0, "@ItemId", ItemId);
            await Context.socketService.NotifyUpdatedAsync(Path);
            return complete;
        }

        public async Task CheckOutAsync(bool autoCheckout)
        {
            // The flag is set to true whatever autoCheckout says.
            await SetDbFieldAsync("AutoCheckedOut", true);
            await Context.socketService.NotifyUpdatedAsync(Path);
        }

        public async Task UnCheckOutAsync()
        {
            await SetDbFieldAsync("AutoCheckedOut", false);
            await Context.socketService.NotifyUpdatedAsync(Path);
        }

        /// <summary>
        /// Makes version 0 (under version control, never checked in) when the file has no version yet.
        /// </summary>
        public async Task PutUnderVersionControlAsync(bool enable)
        {
            // Counting first makes repeated calls harmless: a file that already has any Version
            // row gets nothing new, and enable false does nothing at all.
            long count = await Context.ExecuteScalarAsync<long>("SELECT COUNT(*) FROM Version WHERE ItemId = @ItemId", "@ItemId", ItemId);
            if (enable && count == 0)
            {
                await Context.ExecuteNonQueryAsync(Context.DBContext.AddVersionByItem(), "@ItemId", ItemId, "@CreatorDisplayName", CurrentUserName ?? string.Empty);
            }
        }

        /// <summary>
        /// Stores the current content as the next version and returns that version's path.
        /// </summary>
        public async Task<string> CheckInAsync()
        {
            // One past the highest number: a file with only version 0 gets 1, one with versions 0
            // to 3 gets 4, and with no Version rows IFNULL gives 1.
            long number = await Context.ExecuteScalarAsync<long>("SELECT IFNULL(MAX(VersionNumber), 0) + 1 FROM Version WHERE ItemId = @ItemId", "@ItemId", ItemId);
            // RvrVersion is counted apart from VersionNumber; it is read from the row and written
            // back one higher.
            await SetDbFieldAsync("RvrVersion", RvrVersion + 1);
            await Context.ExecuteNonQueryAsync(Context.DBContext.CreateItemVersion(), "@ItemId", ItemId, "@VersionNumber", number, "@CreatorDisplayName", CurrentUserName);
            // Read right after the insert so that it is the new Version row's id, which the
            // property copy below is keyed on.
            long versionId = Context.ExecuteScalar<long>(Context.DBContext.GetLastInsertedRowId());
            await Context.ExecuteNonQueryAsync(Context.DBContext.CopyVersionProperty(), "@VersionId", versionId, "@ItemId", ItemId);
            await Context.ExecuteNonQueryAsync(Context.DBContext.UpdateItemComment(), "@ItemId", ItemId);
            // The snapshot goes to .system/.versions/<ItemId>/<number> under the safe; when the
            // live file is missing, CopyToFileAsync leaves an empty snapshot.
            await FileStorage.CopyToFileAsync(versionStorage(number).fileInfo.FullName);
            // Check-in always ends the checkout flag.
            await SetDbFieldAsync("AutoCheckedOut", false);
            await Context.socketService.NotifyUpdatedAsync(Path);
            // The result addresses the new version, as the file path followed by "?version=4" for
            // version 4.
            return Path + "?version=" + number;
        }

        internal PDMFileStorage versionStorage(long versionNumber)
        {
            // The location is built from the safe id, item id and version number, not from the
            // item path, so renaming the file does not change where its versions are kept.
            return new PDMFileStorage(Context, this, Context.PDMSafe.SafeId + "/" + VERSIONS_PATH + "/" + ItemId + "/" + versionNumber, versionNumber);
        }

        /// <summary>
        /// Makes the given version's content current (as a new version).
        /// </summary>
        public async Task UpdateToVersionAsync(Version version)
        {
            if (version == null)
            {
                // A null version is refused with Conflict before anything changes.
                throw new DavException(PDMErrors.ZENSANOR_E_INAVLID_ITEM_FOR_VERSION.ToString(), DavStatus.CONFLICT);
            }
            // Order matters: the content is copied back first, the row then takes that version's
            // content fields, and CheckInAsync snapshots the restored content as a new highest
            // version, so older versions stay as they were.
            await CopyFileStorageFromVersionAsync(version);
            await Context.ExecuteNonQueryAsync(Context.DBContext.UpdateItemContentByVersion(), "@VersionId", version.VersionId, "@ItemId", ItemId);
            await CheckInAsync();
        }

        public async Task<int> getCurrentVersionAsync()
        {
            Version current = await VersionHistory.GetCurrentVersionAsync() as Version;
            // When there is no current version, the result is 0.
            return current == null ? 0 : current.VersionNumber;
        }

        public async Task<string> GetItemOriginalPathAsync()
        {
            return await OriginalPathAsync(Context, ItemId);
        }

        public async Task DeleteStorageFileAsync()
        {
            await FileStorage.DeleteAsync();
        }

        public async Task CopyFileStorageFromVersionAsync(IVersionAsync version)
        {
            // The cast needs this project's Version type; any other IVersionAsync throws
            // InvalidCastException.
            Version v = (Version)version;
            // When the version has no stored content, the live file is left as it was.
            if (v.FileStorage.fileInfo.Exists)
            {
                await v.FileStorage.CopyToFileAsync(FileStorage.fileInfo.FullName);
            }
        }

        public override async Task CopyToAsync(IItemCollectionAsync destFolder, string destName, bool deep, MultistatusException multistatus)
        {
            await base.CopyToAsync(destFolder, destName, deep, multistatus);
            // The copy is found by name after the base call; when no file by that name turns up,
            // the changes below are skipped.
            PDMFile copy = await ((PDMFolder)destFolder).FindChildAsync(destName) as PDMFile;
            if (copy != null)
            {
                // The copy gets its own GUID and, when it has no Version row yet, version 0.
                await Context.ExecuteNonQueryAsync(string.Format(Context.DBContext.UpdateItemDBField(), "ItemGuid"), "@value", Guid.NewGuid().ToString().ToUpper(), "@ItemId", copy.ItemId);
                await copy.PutUnderVersionControlAsync(true);
            }
        }

        /// <summary>
        /// Moves the file into its own holder folder under the Recycle Bin; a file already in the
        /// bin is purged.
        /// </summary>
        public override async Task DeleteAsync(MultistatusException multistatus)
        {
            // IsDelete is set only on items moved into the bin, so deleting such an item a second
            // time removes it for good.
            if (IsDelete)
            {
                // The holder is fetched before the purge so that it is still known once this row
                // is gone.
                PDMFolder binHolder = await GetParentAsync();
                await PurgeAsync();
                await RemoveBinHolderAsync(Context, binHolder);
                return;
            }
            // Locked by another client: nothing is moved.
            if (!await ClientHasTokenAsync())
            {
                throw new DavException(PDMErrors.ZENSANOR_E_ITEM_LOCKED_EXCEPTION.ToString(), DavStatus.LOCKED);
            }
            // Saved before the move, because clients are told about the address the item had.
            string oldPath = Path;
            PDMFolder parent = await GetParentAsync();
            // The holder is named after the item plus its id, such as "a.txt 42", so two deleted
            // files both called a.txt land in separate holders.
            PDMFolder holder = await CreateBinHolderAsync(Context, Name, ItemId);
            await MoveThisItemAsync(holder, Name, parent);
            await MarkThisItemAsDelete(true);
            // The former parent id is what RestoreItemAsync and OriginalPathAsync later use to
            // find the way back.
            await SetPreDeleteParentItemId(parent.ItemId);
            await Context.socketService.NotifyDeletedAsync(oldPath);
        }

        public override async Task<(bool, Dictionary<string, string>)> RestoreAsync()
        {
            return await RestoreItemAsync(Context, this);
        }

        public override async Task<bool> PurgeAsync()
        {
            // Property values and versions are removed before the item row; the content on disk
            // and the whole version directory follow.
            await Context.ExecuteNonQueryAsync(Context.DBContext.DeleteItemPropertyValue(), "@ItemId", ItemId);
            await Context.ExecuteNonQueryAsync(Context.DBContext.DeleteVersion(), "@ItemId", ItemId);
            await Context.ExecuteNonQueryAsync(Context.DBContext.DeleteItem(), "@ItemID", ItemId);
            await FileStorage.DeleteAsync();
            // Mapped from the same safe-relative path that versionStorage uses, here with a
            // leading slash.
            string versions = Context.MapPath("/" + Context.PDMSafe.SafeId + "/" + VERSIONS_PATH + "/" + ItemId);
            if (Directory.Exists(versions))
            {
                Directory.Delete(versions, true);
            }
            await Context.socketService.NotifyDeletedAsync(Path);
            return true;
        }

        #region Recycle Bin

        /// <summary>
        /// Makes the folder "&lt;name&gt; &lt;id&gt;" in the Recycle Bin that holds one deleted item.
        /// </summary>
        internal static async Task<PDMFolder> CreateBinHolderAsync(PDMContext context, string name, long itemId)
        {
            // The bin path is URL-encoded before lookup; when it does not resolve to a folder, the
            // call throws Conflict.
            PDMFolder bin = await context.GetHierarchyItemAsync(EncodeUtil.EncodeUrlPart(PDMContext.BIN_FOLDER_PATH)) as PDMFolder;
            if (bin == null)
            {
                throw new DavException(PDMErrors.ZENSANOR_E_TARGET_FOLDER_DOESNT_EXIST.ToString(), DavStatus.CONFLICT);
            }
            string holderName = name + " " + itemId.ToString();
            // An existing holder with that name is reused rather than created again.
            PDMFolder holder = await bin.FindChildAsync(holderName) as PDMFolder;
            if (holder == null)
            {
                // CreateFolderAsync returns nothing, so the holder is looked up again; that call
                // also checks the bin's lock token and notifies clients.
                await bin.CreateFolderAsync(holderName);
                holder = await bin.FindChildAsync(holderName) as PDMFolder;
            }
            return holder;
        }

        /// <summary>
        /// Removes the holder folder of a purged item (never the Recycle Bin itself).
        /// </summary>
        internal static async Task RemoveBinHolderAsync(PDMContext context, PDMFolder holder)
        {
            // Nothing happens for a null holder, for the bin folder itself, or for a folder whose
            // decoded path lies outside the bin path; otherwise the row and the directory are both
            // deleted.
            if (holder != null && holder.Name != PDMContext.BIN_FOLDER && EncodeUtil.DecodeUrlPart(holder.Path).Contains(PDMContext.BIN_FOLDER_PATH))
            {
                await context.ExecuteNonQueryAsync(context.DBContext.DeleteItem(), "@ItemID", holder.ItemId);
                await holder.FolderStorage.DeleteAsync();
            }
        }

        /// <summary>
        /// Path of the folder an item was deleted from joined with its name, relative to the safe.
        /// </summary>
        internal static async Task<string> OriginalPathAsync(PDMContext context, long itemId)
        {
            object parent = await context.ExecuteScalarAsync<object>(string.Format(context.DBContext.GetColumnValueByItemId(), "PreDeleteParentItemId"), "@ItemId", itemId);
            // No recorded former parent means the item is not in the bin, or has been restored,
            // and the result is null.
            if (parent == null || parent is DBNull)
            {
                return null;
            }
            string name = await context.ExecuteScalarAsync<string>(string.Format(context.DBContext.GetColumnValueByItemId(), "Name"), "@ItemId", itemId);
            string parentPath = await context.calculateItemPathAsync(Convert.ToInt64(parent));
            // Outer slashes are dropped: a parent path of "/docs" with the name "a.txt" gives
            // "docs/a.txt".
            return (parentPath + "/" + name).TrimStart('/');
        }

        /// <summary>
        /// Moves a deleted item back to the folder it came from.
        /// </summary>
        internal static async Task<(bool, Dictionary<string, string>)> RestoreItemAsync(PDMContext context, PDMItem item)
        {
            // restoredParents is returned empty on every path through this method.
            Dictionary<string, string> restoredParents = new Dictionary<string, string>();
            object parentId = await context.ExecuteScalarAsync<object>(string.Format(context.DBContext.GetColumnValueByItemId(), "PreDeleteParentItemId"), "@ItemId", item.ItemId);
            // Restore fails softly, returning false, when no former parent is recorded.
            if (parentId == null || parentId is DBNull)
            {
                return (false, restoredParents);
            }
            string parentPath = (await context.calculateItemPathAsync(Convert.ToInt64(parentId))).TrimStart('/');
            PDMFolder target = await context.GetHierarchyItemAsync(parentPath) as PDMFolder;
            PDMFolder holder = await item.GetParentAsync();
            // Also returns false when the original folder or the holder cannot be found; nothing
            // has been changed at that point.
            if (target == null || holder == null)
            {
                return (false, restoredParents);
            }
            string oldPath = item.Path;
            // Moves from the holder into the original folder; the now empty holder stays in the
            // bin.
            await item.MoveThisItemAsync(target, item.Name, holder);
            await item.MarkThisItemAsDelete(false);
            // Clearing the recorded parent makes OriginalPathAsync return null for this item
            // afterwards.
            await context.ExecuteNonQueryAsync(string.Format(context.DBContext.UpdateItemDBField(), "PreDeleteParentItemId"), "@value", DBNull.Value, "@ItemId", item.ItemId);
            // The new address is the target folder's path with the encoded name appended directly.
            await context.socketService.NotifyMovedAsync(oldPath, target.Path + EncodeUtil.EncodeUrlPart(item.Name));
            return (true, restoredParents);
        }

        #endregion
    }
}
