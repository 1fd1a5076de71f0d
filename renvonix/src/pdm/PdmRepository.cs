/*
 * Declares two client-side contracts for a PDM server. The first is IPdmRepository, whose blocking
 * calls connect, read items, versions, thumbnails and properties, check items in and out, and
 * manage local data, working and project folders. The second is IRepositoryAsync, which extends
 * IRemoteObservable and returns Tasks for many of the same operations, plus folder-index timestamp
 * bookkeeping. Most item calls take a UserContext first and identify items by RepositoryReference
 * or RepositoryVersionReference. Guid resolves to com.renvonix.utils.Guid through the using alias,
 * not System.Guid.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;

using com.renvonix.admin;
using com.renvonix.engineering;
using com.renvonix.net;
using com.renvonix.repository;
using com.renvonix.utils;
using com.objectspace.jgl;
using Guid = com.renvonix.utils.Guid;

namespace com.renvonix.pdm
{
    public interface IPdmRepository
    {
        /// <summary>
        /// Takes the same url, username, password and dom strings as connectToServer, and
        /// IRepositoryAsync declares a Task-returning twin of each.
        /// </summary>
        PdmSafeInfo[] getSafeInfoListFromServer(string url, string username, string password, string dom);
        /// <summary>
        /// Beyond the four connection strings it takes a newLogin flag and an Action&lt;object&gt;
        /// for progress, and reports its outcome as a bool.
        /// </summary>
        bool connectToServer(string url, string username, string password, string dom, bool newLogin, Action<object> statusUpdater);
        /// <summary>
        /// ServerOnline and ServerMissing are separate read-only flags, and nothing in the contract
        /// makes them mutually exclusive.
        /// </summary>
        bool ServerOnline { get; }
        bool ServerMissing { get; }
        RepositoryReference RecycleBinFolderReference { get; }

        /// <summary>
        /// The two thumbnail getters differ in how the image is pinned: this one by the item's
        /// last-modified time, the next by an explicit version number.
        /// </summary>
        Image getThumbnailImage(UserContext userContext, RepositoryReference repoReference, DateTime itemLastModifiedTime);
        Image getThumbnailImageForVersion(UserContext userContext, RepositoryReference repoReference, int version);
        /// <summary>
        /// Returns void, so whatever it fetches can reach the caller only through the Thumbnail
        /// passed in or other state; getItemVersions has the same shape.
        /// </summary>
        void getItemProperties(UserContext userContext, Thumbnail thumbnail);
        /// <summary>
        /// Keyed by a workspace rather than a reference, and returns a jgl Pair whose two parts the
        /// contract does not name.
        /// </summary>
        Pair getVersionItemProperties(UserContext userContext, IEngineeringWorkspace workspace);
        bool isViewingOlderVersionOfFile(UserContext userContext, IEngineeringWorkspace workspace);
        void getItemVersions(UserContext userContext, Thumbnail thumbnail);
        Pair getItemVersionWorkspaceReadOnly(UserContext userContext, RepositoryReference repoReference, int versionNumber);
        /// <summary>
        /// The extension selects the file wanted, and the version variant below adds an int
        /// version; forUpdate and includeHistory recur across the document getters.
        /// </summary>
        System.IO.FileInfo getItemCurrentDocument(UserContext userContext, RepositoryReference repoReference, string extension, bool forUpdate, bool includeHistory);
        System.IO.FileInfo getItemVersionDocument(UserContext userContext, RepositoryReference repoReference, string extension, int version, bool forUpdate, bool includeHistory);
        ISerializedWorkspace getItemCurrentSerializedWorkspace(UserContext userContext, RepositoryReference repoReference);
        PdmServerConnection GetServerConnection();
        /// <summary>
        /// Properties to add or update and properties to delete arrive as separate arrays, keyed by
        /// a string reference; updateFolderProperties mirrors this for folders.
        /// </summary>
        void updateDocumentProperties(string reference, MetadataProperty[] propertiesToAddOrUpdate, MetadataProperty[] propertiesToDelete);
        void updateFolderProperties(string reference, MetadataProperty[] propertiesToAddOrUpdate, MetadataProperty[] propertiesToDelete);
        Profile getPDMFolderProperties(UserContext userContext, string folderReference);
        /// <summary>
        /// Unlike the other batch calls it takes a jgl Sequence of references rather than an array,
        /// and returns nothing.
        /// </summary>
        void checkOutItems(Sequence repoReferences, UserContext userContext, bool reportConflict);
        ItemThumbnail checkinItem(UserContext userContext, RepositoryReference repoReference);
        /// <summary>
        /// Batch check-in returns a CancellationTokenSource to the caller, and statusUpdater
        /// defaults to null.
        /// </summary>
        CancellationTokenSource checkinItem(UserContext userContext, RepositoryReference[] repoReferences, Action<object> statusUpdater = null);
        ItemThumbnail[] revertItems(UserContext userContext, RepositoryReference[] repoReferences);
        Thumbnail[] purgeItems(UserContext userContext, RepositoryReference[] repoReferences);
        Thumbnail[] deleteItems(UserContext userContext, RepositoryReference[] repoReferences);

        BoundUser hasLock(UserContext userContext, RepositoryReference repoReference);
        /// <summary>
        /// Takes no argument, while toggleOfflineMode at the end takes an explicit bool.
        /// </summary>
        void makeOffline();
        void checkConnection();
        string deleteServer(UserContext userContext);
        /// <summary>
        /// Maps a reference to a working-file path string without a UserContext.
        /// </summary>
        string workingFilePathFromRvr(RepositoryReference rvr);
        string DataFolder { get; }
        string WorkingFolder { get; }
        string ProjectsFolder { get; }
        /// <summary>
        /// Returns a ConstituentMap, where IRepository.whereUsed with the same parameters returns a
        /// Sequence.
        /// </summary>
        ConstituentMap whereUsed(UserContext userContext, RepositoryVersionReference inputRvr, int externalAppID, bool currentVersionOnly, bool handleNatively);
        ConstituentMap getConstituentMap(UserContext userContext, RepositoryVersionReference reference);
        /// <summary>
        /// Returns void for the list it is given; the clear call below takes only the user context.
        /// </summary>
        void getItemsConstituents(UserContext userContext, List<RepositoryVersionReference> references);
        void clearItemsConstituentsCache(UserContext userContext);
        /// <summary>
        /// Both take a sinceTime cutoff and return an array of Thumbnails.
        /// </summary>
        Thumbnail[] getUpdatedItems(UserContext userContext, DateTime sinceTime);
        Thumbnail[] updateWorkingFolders(UserContext userContext, DateTime sinceTime);
        /// <summary>
        /// Copy and move take a reference array and a target path array side by side, with
        /// keepCheckedOut defaulting to true.
        /// </summary>
        Thumbnail[] copyItems(UserContext uc, RepositoryReference[] repoReferences, string[] targetPaths, bool keepCheckedOut = true);
        Thumbnail[] moveItems(UserContext uc, RepositoryReference[] repoReferences, string[] targetPaths, bool keepCheckedOut = true);

        ItemThumbnail checkItemInWorkingFolder(UserContext userContext, RepositoryReference repoReference, bool forUpdate, bool includeHistory);
        ItemThumbnail setItemPropertiesInWorkingFile(UserContext userContext, ItemThumbnail itemIn, Profile properties);
        Sequence getConstituentsFromWorkingCopy(UserContext userContext, RepositoryVersionReference currentRvr);
        /// <summary>
        /// Each entry is a value tuple pairing a version reference with an int.
        /// </summary>
        void cacheItemsCurrent(UserContext userContext, (RepositoryVersionReference, int)[] repoVersionReferences);
        FolderThumbnail getFolderFromIndex(UserContext userContext, string folderReference);
        /// <summary>
        /// Settable delegate that resolves an identifier plus a com.renvonix.utils.Guid (not
        /// System.Guid) to a version reference.
        /// </summary>
        Func<RepositoryIdentifier, Guid, RepositoryVersionReference> GuidItemLookup { get; set; }
        /// <summary>
        /// Manual lock and unlock take no reportConflict flag, unlike lockItemAsync and
        /// unlockItemAsync.
        /// </summary>
        ItemThumbnail[] lockItemManual(UserContext userContext, RepositoryReference[] repoReferences);
        ItemThumbnail[] unlockItemManual(UserContext userContext, RepositoryReference[] repoReferences);
        ItemThumbnail getDocumentItemThumbnail(UserContext userContext, string workingCopy);
        ItemThumbnail[] createDocumentsLocal(UserContext userContext, string[] wfsFilePaths, string targetFolderReference);
        /// <summary>
        /// Shelve and unshelve share a shelve file path; unshelve also takes PdmShelveInfo and
        /// target version references.
        /// </summary>
        Thumbnail[] shelveItems(UserContext userContext, RepositoryReference[] repoReferences, string shelveFilePath, Action<object> statusUpdater);
        Thumbnail[] unshelveItems(UserContext userContext, string shelveFilePath, PdmShelveInfo shelveInfo, RepositoryVersionReference[] targetItems, Action<object> statusUpdater);
        Thumbnail[] restoreVersionsToCurrent(UserContext userContext, RepositoryVersionReference[] versions);
        /// <summary>
        /// Its HashMap result has the same type that unDeleteItems takes as originalPaths.
        /// </summary>
        HashMap getItemOriginalPath(UserContext userContext, RepositoryReference[] repoReferences);
        Thumbnail[] unDeleteItems(UserContext userContext, Guid browserID, string[] folderReferences, RepositoryReference[] itemReferences, HashMap originalPaths);
        Thumbnail[] purgeOneItem(UserContext userContext, Guid browserID, RepositoryReference[] itemReferences);
        /// <summary>
        /// The bool form answers yes or no, while the DateTime? form can return null, which callers
        /// must handle before using the time.
        /// </summary>
        bool getIsFolderModifiedSince(UserContext userContext, RepositoryReference folderReference, DateTime sinceTime);
        DateTime? getFolderModifiedTimeSince(UserContext userContext, RepositoryReference folderReference, DateTime sinceTime);
        void checkAndUpdateRvrVersionNumber(PdmItemThumbnail item);
        void setSafeItemsCached(UserContext userContext, PdmItemThumbnail[] newItems);
        /// <summary>
        /// itemThumbnail is optional and defaults to null, and no UserContext is taken.
        /// </summary>
        string getItemDeleteTargetPath(RepositoryReference rr, ItemThumbnail itemThumbnail = null);

        void toggleOfflineMode(bool value);
    }

    /// <summary>
    /// Extends IRemoteObservable; the folder-index and timestamp members near the end are
    /// synchronous despite the interface name.
    /// </summary>
    public interface IRepositoryAsync : IRemoteObservable
    {
        Task startObservingServer(Func<object, bool> onServerUpdated);

        Task<PdmSafeInfo[]> getSafeInfoListFromServerAsync(string url, string username, string password, string dom);
        Task<bool> connectToServerAsync(string url, string username, string password, string dom, bool newLogin, Action<object> statusUpdater);
        Task<FolderThumbnail> getFolderAsync(UserContext context, string folderReference);
        Task<ItemThumbnail> getItemAsync(UserContext context, RepositoryReference folderReference);
        Task<ItemThumbnail[]> lockItemAsync(UserContext uc, RepositoryReference[] repoReferences, bool reportConflict);
        Task<ItemThumbnail[]> unlockItemAsync(UserContext userContext, RepositoryReference[] repoReferences, bool reportConflict);
        Task<ISerializedWorkspace> getItemCurrentSerializedWorkspaceAsync(UserContext userContext, RepositoryReference repoReference);
        /// <summary>
        /// Has no IPdmRepository twin, but matches IRepository.getItemCurrentWorkspace in
        /// parameters and Pair result.
        /// </summary>
        Task<Pair> getItemCurrentWorkspaceAsync(UserContext userContext, RepositoryReference repoReference, bool forUpdate, bool includeHistory);
        Task<Image> getThumbnailImageAsync(UserContext userContext, RepositoryReference repoReference, DateTime dateTime);
        Task<Image> getThumbnailImageForVersionAsync(UserContext userContext, RepositoryReference repoReference, int version);
        Task getItemsConstituentsAsync(UserContext userContext, List<RepositoryVersionReference> references);
        Task<ConstituentMap> getConstituentMapAsync(UserContext userContext, RepositoryVersionReference reference);
        Task getItemPropertiesAsync(UserContext userContext, Thumbnail thumbnail);
        Task<Pair> getVersionItemPropertiesAsync(UserContext userContext, IEngineeringWorkspace workspace);
        Task getItemVersionsAsync(UserContext userContext, Thumbnail thumbnail);
        Task<ConstituentMap> whereUsedAsync(UserContext userContext, RepositoryVersionReference inputRvr, int externalAppID, bool currentVersionOnly, bool handleNatively);
        Task<FileInfo> getItemCurrentDocumentAsync(UserContext userContext, RepositoryReference repoReference, string extension, bool forUpdate, bool includeHistory);
        Task updateDocumentPropertiesAsync(string reference, MetadataProperty[] propertiesToAddOrUpdate, MetadataProperty[] propertiesToDelete);
        Task updateFolderPropertiesAsync(string reference, MetadataProperty[] propertiesToAddOrUpdate, MetadataProperty[] propertiesToDelete);
        Task<Profile> getPDMFolderPropertiesAsync(UserContext userContext, string folderReference);
        Task<ItemThumbnail> checkinItemAsync(UserContext userContext, RepositoryReference repoReference);
        /// <summary>
        /// Takes a CancellationToken, where the synchronous batch checkinItem instead returns a
        /// CancellationTokenSource.
        /// </summary>
        Task<Thumbnail[]> checkinItemAsync(UserContext userContext, RepositoryReference[] repoReferences, CancellationToken token, Action<object> statusUpdater);
        Task<BoundUser> hasLockAsync(UserContext userContext, RepositoryReference repoReference);
        Task<string> deleteServerAsync(UserContext userContext);
        Task<ItemThumbnail> checkItemInWorkingFolderAsync(UserContext userContext, RepositoryReference repoReference, bool forUpdate, bool includeHistory);
        Task<ItemThumbnail> setItemPropertiesInWorkingFileAsync(UserContext userContext, ItemThumbnail itemIn, Profile properties);
        /// <summary>
        /// Unlike getConstituentsFromWorkingCopy, it also takes constituentsFromServer.
        /// </summary>
        Task<Sequence> getConstituentsFromWorkingCopyAsync(UserContext userContext, Sequence constituentsFromServer, RepositoryVersionReference currentRvr);
        /// <summary>
        /// Index update times can be read for the whole index or for one folder, and per-folder
        /// last-checked times are read and written with explicit timestamps.
        /// </summary>
        void clearFolderIndex(string folderReference);
        void updateRootFolderTimestamp(DateTime timestamp);
        DateTime getIndexLastUpdatedTime();
        DateTime getIndexLastUpdatedTime(RepositoryReference folderReference);
        DateTime getLastCheckedTime(FolderThumbnail folder);
        void updateLastCheckedTimestamp(FolderThumbnail folder, DateTime timestamp);
        Task<ItemThumbnail[]> createDocumentsLocalAsync(UserContext userContext, string[] wfsFilePaths, string targetFolderReference);
        Task<HashMap> getItemOriginalPathAsync(UserContext userContext, RepositoryReference[] itemReferences);
        Task<Thumbnail[]> unDeleteItemsAsync(UserContext userContext, Guid browserID, string[] folderReferences, RepositoryReference[] itemReferences, HashMap originalPath);
        void saveFolderIndex(FolderThumbnail folder, DateTime timestamp);
        Task<bool> updateLocallyModifiedDocuments(FolderThumbnail targetFolder);
        /// <summary>
        /// A call that passes only the folder uses recursive true and clearIndex false.
        /// </summary>
        Task clearCachedFilesAsync(FolderThumbnail folder, bool recursive = true, bool clearIndex = false);
    }
}
