/*
 * Answers the client's requests against one safe: folder indexes, item-instance thumbnails,
 * constituent lists, zip packages of chosen file versions, version restores, checkouts and safe
 * deactivation. Client paths may arrive with a leading slash and the safe id as their first
 * segment. Each method strips these before resolving the item, and an emptied folder path resolves
 * to the root folder. Folder indexing loads the property values of all children in one query, then
 * merges and serializes them per child through getSerializedProperties and
 * createSerializedPropertiesForItem. Lock owners are split into a user and a source by
 * parseLockOwner wherever lock details are reported.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Linq;
using System.Threading.Tasks;
using System.Security.Principal;
using System.Text.Json;
using ZensaNor.Data;

using Microsoft.Extensions.Options;
using Microsoft.Data.Sqlite;

using ITHit.Server;
using ITHit.WebDAV.Server;
using ITHit.WebDAV.Server.DeltaV;
using ITHit.WebDAV.Server.Paging;
using ITHit.WebDAV.Server.Class2;
using Microsoft.AspNetCore.WebUtilities;
using ICSharpCode.SharpZipLib.Core;
using ICSharpCode.SharpZipLib.Zip;

using WelviZa.Data;
using WelviZa.Database;

using com.renvonix.pdm;

namespace ZensaNor
{
    public partial class PDMContext : ContextCoreAsync<IHierarchyItemAsync>, IAsyncDisposable
    {
        /// <summary>
        /// Returns one thumbnail per child of the item at path, or an empty list when that item is
        /// not an ItemInstances container. getProperties is passed straight through to each
        /// instance's GetPropertiesAsync, and every returned value is copied into the thumbnail's
        /// Profile under its decoded name.
        /// </summary>
        internal async Task<List<ItemInstanceThumbnail>> getItemInstancesByPath(string path, bool getProperties)
        {
            List<ItemInstanceThumbnail> thumbnails = new List<ItemInstanceThumbnail>();
            var item = await GetHierarchyItemAsync(path);

            if (item is ItemInstances)
            {
                ItemInstances itmInstances = item as ItemInstances;
                var children = (await itmInstances.GetChildrenAsync(new PropertyName[0], null, null, null)).Page;
                foreach (ItemInstance instance in children)
                {
                    ItemInstanceThumbnail itmInstanceThumbnail = new ItemInstanceThumbnail(instance.Name);
                    itmInstanceThumbnail.Name = instance.DisplayName;
                    itmInstanceThumbnail.ActualInstancePath = instance.ActualInstancePath;
                    itmInstanceThumbnail.ItemInstanceGuid = instance.Guid.ToString();
                    var propValues = await instance.GetPropertiesAsync(new PropertyName[0], getProperties);
                    setPropertiesInThumbnail(itmInstanceThumbnail, propValues);
                    // Fallback for instances without a DisplayName: look for the display-name
                    // property among the values already fetched rather than making another
                    // request.
                    if (string.IsNullOrEmpty(itmInstanceThumbnail.Name))
                    {
                        // Property names arrive with '~' replaced by
                        // PROP_TILDE_ALTERNATE_DELIMITER, so the lookup key is encoded the same
                        // way before it is compared with the raw names.
                        string dispNamePropDecoded = "PDM_DisplayName~1~DisplayName".Replace("~", PROP_TILDE_ALTERNATE_DELIMITER);
                        PropertyValue dispNameProp = propValues.Where(x => x.QualifiedName.Name.Equals(dispNamePropDecoded)).FirstOrDefault();
                        if (dispNameProp != null)
                            itmInstanceThumbnail.Name = dispNameProp.Value;
                    }
                    thumbnails.Add(itmInstanceThumbnail);
                }
            }
            return thumbnails;
        }
  
        /// <summary>
        /// Stores each property value in the thumbnail's Profile under its decoded local name. The
        /// namespace is read but is not part of the stored key.
        /// </summary>
        private void setPropertiesInThumbnail(MetadataThumbnail metadataThumbnail, IEnumerable<PropertyValue> propertyValues)
        {
            foreach(PropertyValue prop in propertyValues)
            {
                var propName = prop.QualifiedName.Name;
                var decPropName = getDecodedPropertyName(propName);
                var propNameSpace = prop.QualifiedName.Namespace;
                var propValue = prop.Value;

                metadataThumbnail.Profile.setValue(decPropName, propValue);
            }
        }

        /// <summary>
        /// Reverses the name encoding: the whitespace delimiter becomes a space and the tilde
        /// delimiter becomes '~', in that order.
        /// </summary>
        private string getDecodedPropertyName(string propertyName)
        {
            string decPropName = propertyName.Replace(PROP_WHITESPACE_ALTERNATE_DELIMITER, " ");
            decPropName = decPropName.Replace(PROP_TILDE_ALTERNATE_DELIMITER, "~");
            return decPropName;
        }

        /// <summary>
        /// For each (path, rvrVersion) pair, reads the constituents of that item version and
        /// returns them paired with the path exactly as it was passed in, keeping the input order.
        /// An item whose constituents cannot be read, or that has none, still gets an entry with an
        /// empty array.
        /// </summary>
        internal async Task<ItemsConstituentsInfo> getItemsConstituentsAsync(List<KeyValuePair<string, long>> relPathToVersionList)
        {
            List<KeyValuePair<string, ConstituentInfo[]>> itemToConstituentsPair = new List<KeyValuePair<string, ConstituentInfo[]>>();
            foreach (var item in relPathToVersionList)
            {
                List<ConstituentInfo> constituentInfos = new List<ConstituentInfo>();
                var relPath = item.Key;
                // Removes the safe id segment so the item parameter is relative to the active
                // volume.
                var activeVolumePath = relPath.Replace(pdmSafe.SafeId + "/", string.Empty);
                var rvrVersion = item.Value;
                // Builds a query path of the form CONSTITUENTS_PATH?item=dir/a.prt&rvrversion=3,
                // so that getConstituentsAsync selects a single version of the item.
                var relConstituentsPath = Constituents.CONSTITUENTS_PATH + "?item=" + activeVolumePath + "&rvrversion=" + rvrVersion.ToString();
                var constituents = await getConstituentsAsync(relConstituentsPath);
                if (constituents is Constituents)
                {
                    Constituents constituentsOut = constituents as Constituents;
                    var childItems = (await constituentsOut.GetChildrenAsync(new PropertyName[0], null, null, null)).Page;
                    foreach (var childItem in childItems)
                    {
                        if (childItem is Constituent)
                        {
                            Constituent constituent = childItem as Constituent;
                            var properties = await constituent.GetPropertiesAsync(new PropertyName[0], true);
                            if (properties != null)
                            {
                                var propValues = properties.ToArray<PropertyValue>();
                                // Each of the four fields is taken from the first property with
                                // that exact name. A property that is absent yields null, and the
                                // constituent is still added.
                                var constituentReference = propValues.Where(x => x.QualifiedName.Name.Equals("ConstituentReference")).Select(x => x.Value).FirstOrDefault();
                                var constituentOriginalRef = propValues.Where(x => x.QualifiedName.Name.Equals("OriginalReference")).Select(x => x.Value).FirstOrDefault();
                                var constituentItemRef = propValues.Where(x => x.QualifiedName.Name.Equals("ItemReference")).Select(x => x.Value).FirstOrDefault();
                                var constituentRelPath = propValues.Where(x => x.QualifiedName.Name.Equals("RelativePath")).Select(x => x.Value).FirstOrDefault();
                                ConstituentInfo newConstituentInfo = new ConstituentInfo(constituentReference, constituentOriginalRef, constituentItemRef, constituentRelPath);
                                constituentInfos.Add(newConstituentInfo);
                            }
                        }
                    }
                }
                KeyValuePair<string, ConstituentInfo[]> pair = new KeyValuePair<string, ConstituentInfo[]>(relPath, constituentInfos.ToArray());
                itemToConstituentsPair.Add(pair);
            }
            var itemsConsInfo = new ItemsConstituentsInfo();
            itemsConsInfo.ItemsConstituents = itemToConstituentsPair.ToArray();
            return itemsConsInfo;
        }

        /// <summary>
        /// Returns a JSON string holding the child's own property values plus the matching common
        /// ones, or null when the map is empty, the item is not a PDMItem, or nothing qualifies.
        /// </summary>
        private async Task<string> getSerializedProperties(Dictionary<long, IList<object>> propertyValuesMap, IHierarchyItemAsync item)
        {
            string serializedProperties = null;
            if (propertyValuesMap == null || propertyValuesMap.Count == 0)
            {
                return serializedProperties;
            }
            if (item is PDMItem)
            {
                var pdmItem = item as PDMItem;
                List<PropertyValue> propertyValues = new List<PropertyValue>();
                // The map is keyed by item id, and key 0 holds the shared entries. Both keys must
                // be present, otherwise no properties are collected and the method returns null.
                if (propertyValuesMap.TryGetValue(pdmItem.ItemId, out IList<object> ownProperties)
                    && propertyValuesMap.TryGetValue(0, out IList<object> commonProperties))
                {
                    // This loop expects the entries stored under the item's id to be PropertyValue
                    // objects.
                    foreach (PropertyValue value in ownProperties)
                    {
                        propertyValues.Add(value);
                    }
                    // Entries under key 0 are (item definition id, value) tuples. A value is added
                    // only when it belongs to this item's definition and no value with the same
                    // qualified name is already present, so the item's own values win. For
                    // example, with ItemId 42 and definition 7, own {A} and common {(7,A'), (7,B),
                    // (9,C)} give A and B.
                    foreach (Tuple<long, PropertyValue> pair in commonProperties)
                    {
                        long itemDefId = pair.Item1;
                        PropertyValue propVal = pair.Item2;
                        if (itemDefId == (pdmItem as PDMItem).Definition.ItemDefinitionId && propertyValues.Find(x => x.QualifiedName.Equals(propVal.QualifiedName)) == null)
                        {
                            propertyValues.Add(propVal);
                        }
                    }
                }
                if (propertyValues != null && propertyValues.Count > 0)
                {
                    var serializedItemProperties = await createSerializedPropertiesForItem(propertyValues);
                    serializedProperties = serializedItemProperties;
                }
            }
            return serializedProperties;
        }

        /// <summary>
        /// Builds the sync index for one folder: entries for its direct child files and subfolders,
        /// the folder itself, and a last-checked time. When the path resolves to something other
        /// than a PDMFolder, a fresh index is returned without Files, Folders or ThisFolder being
        /// set.
        /// </summary>
        internal async Task<PdmFolderIndex> getFolderIndex(string folderPath)
        {
            PdmFolderIndex pdmFolderIndexResult = new PdmFolderIndex();
            List<PdmIndexFileInfo> files = new List<PdmIndexFileInfo>();
            List<PdmIndexFolderInfo> folders = new List<PdmIndexFolderInfo>();
            PdmItemLocks itemLockList = new PdmItemLocks();
            string folderPathOut = getPathWithoutSafeId(folderPath);
            // A path that is empty after stripping, such as "/" or "/{SafeId}/", means the root
            // folder.
            IHierarchyItemAsync item = folderPathOut.Equals(string.Empty) ? await getRootFolderAsync() : await this.getItemByPathAsync(folderPathOut);
            if (item is PDMFolder)
            {
                PDMFolder folderIn = item as PDMFolder;
                var children = (await folderIn.GetChildrenAsync(new PropertyName[0], null, null, null)).Page;
                // Loads the property values for every child of this folder with one query keyed by
                // ParentId, instead of asking each child separately.
                Dictionary<long, IList<object>> allItemProperties = await ExecuteItemPropertyValuesAsync(DBContext.GetAllItemPropertiesForFolderContents(), new object[] { "@ParentId", folderIn.ItemId });
                foreach (var nextChild in children)
                {
                    var serializedProperties = await getSerializedProperties(allItemProperties, nextChild);

                    if (nextChild is PDMFile)
                    {
                        PDMFile childFile = (PDMFile)nextChild;
                        // The stored path is URL-encoded, so it is decoded and given a leading
                        // slash to form the file's Reference.
                        string itemPath = "/" + EncodeUtil.DecodeUrlPart(childFile.Path);
                        // Stays at 1 when the file has no version history.
                        int currentVersion = 1;
                        if (childFile.VersionHistory != null)
                        {
                            Version version = (Version)await childFile.VersionHistory.GetCurrentVersionAsync();
                            currentVersion = version.VersionNumber;
                        }
                        var locks = await childFile.GetActiveLocksAsync();
                        // Only the first active lock is reported. With no lock, the owner is null
                        // and both lock fields come out null.
                        LockInfo lockInfo = locks.Count() > 0 ? locks.First<LockInfo>() : null;
                        string lockOwner = lockInfo?.Owner;
                        (string lockedById, string lockedFrom) = parseLockOwner(lockOwner);
                        string originalPath = string.Empty;
                        // An original path is looked up only for deleted items inside the bin
                        // folder, since only these have one to restore to.
                        if (itemPath.Contains(BIN_FOLDER_PATH) && childFile.IsDelete)
                        {
                            originalPath = await childFile.GetItemOriginalPathAsync();
                        }
                        files.Add(new PdmIndexFileInfo { 
                            Name = childFile.Name, 
                            Guid = childFile.Guid.ToString(), 
                            LockUser = lockedById, 
                            LockTimestamp = DateTime.Now,
                            LockedFrom = lockedFrom, 
                            CurrentVersion = currentVersion, 
                            Reference = itemPath, 
                            Cached = true,
                            RvrVersion = (int)childFile.RvrVersion, 
                            CachedVersion = 1, 
                            LocallyModified =  false, 
                            ModifiedTime = childFile.Modified, 
                            NewFile = false, 
                            PropertiesSyncedWithWorkingCopy = false,
                            FileSize = childFile.ContentLength,
                            Properties = string.Empty, 
                            RawProperties = serializedProperties,  
                            OriginalItemPath = originalPath 
                        });
                    }
                    else if (nextChild is PDMFolder folder)
                    {
                        string originalPath = string.Empty;
                        if (folder.Path.Contains(BIN_FOLDER_PATH) && folder.IsDelete)
                        {
                            originalPath = await folder.GetItemOriginalPathAsync();
                        }
                        folders.Add(new PdmIndexFolderInfo 
                        { 
                            Name = folder.Name, 
                            ModifiedTime = folder.Modified, 
                            Reference = EncodeUtil.DecodeUrlPart(folder.Path), 
                            Properties = string.Empty, 
                            RawProperties = serializedProperties,
                            RepositoryIdentifier = string.Empty, 
                            FolderId = folder.ItemId, 
                            OriginalItemPath = originalPath 
                        });
                    }
                }
                // An empty property-name list is passed together with true, so the folder's
                // property set is requested whole rather than by name.
                IList<PropertyName> propertiesIn = new List<PropertyName>();
                var propertyValues = await folderIn.GetPropertiesAsync(propertiesIn, true);
                string serializedFolderProperties = await createSerializedPropertiesForItem(propertyValues);
                string originalFolderPath = string.Empty;
                if (folderPath.Contains(BIN_FOLDER_PATH) && folderIn.IsDelete)
                {
                    var originalItemPath = await folderIn.GetItemOriginalPathAsync();
                    originalFolderPath = originalItemPath;
                }
                pdmFolderIndexResult.Files = files.ToArray();
                pdmFolderIndexResult.Folders = folders.ToArray();
                // Unlike the children, ThisFolder keeps the folderPath exactly as the caller sent
                // it, safe id included.
                pdmFolderIndexResult.ThisFolder = new PdmIndexFolderInfo { Name = folderIn.Name, Reference = folderPath, 
                                                                                    Properties = string.Empty, RawProperties = serializedFolderProperties, 
                                                                                    ModifiedTime = folderIn.Modified, FolderId = folderIn.ItemId, OriginalItemPath = originalFolderPath };              
                // The folder's modified time is formatted as yyyy-MM-dd HH:mm:ss.fff, which is the
                // string form getModifiedTimeSince receives.
                var lastCheckTimeLocal = pdmFolderIndexResult.ThisFolder.ModifiedTime.ToString("yyyy-MM-dd HH\\:mm\\:ss.fff");
                DateTime? lastCheckedTime = await folderIn.getModifiedTimeSince(lastCheckTimeLocal);
                // If no later modification time is found, the folder's own modified time is used
                // instead.
                pdmFolderIndexResult.LastCheckedTime = (lastCheckedTime != null) ? lastCheckedTime.GetValueOrDefault() : pdmFolderIndexResult.ThisFolder.ModifiedTime;
            }
            return pdmFolderIndexResult;
        }

        /// <summary>
        /// Serializes the values as a JSON array of key/value pairs whose keys have the form
        /// "Namespace~Name". A null sequence serializes as an empty array, not null.
        /// </summary>
        private async Task<string> createSerializedPropertiesForItem(IEnumerable<PropertyValue> propertyValues)
        {
            IList<ProfileKeyValuePair<string, object>> profileList = new List<ProfileKeyValuePair<string, object>>();
            if (propertyValues != null)
            {
                foreach (var prop in propertyValues)
                {
                    string key = prop.QualifiedName.Namespace + "~" + prop.QualifiedName.Name;
                    profileList.Add(new ProfileKeyValuePair<string, object>(key, prop.Value));
                }
            }
            var serializedProps = JsonSerializer.Serialize(profileList.ToArray());
            return serializedProps;
        }

        /// <summary>
        /// Reports whether the folder changed since sinceTime. A path that does not resolve to a
        /// PDMFolder, null included, gives false.
        /// </summary>
        internal async Task<bool> isFolderUpdatedSince(string folderPath, string sinceTime)
        {
            var folderPathOut = getPathWithoutSafeId(folderPath);
            IHierarchyItemAsync item = folderPathOut.Equals(string.Empty) ? await getRootFolderAsync() : await this.getItemByPathAsync(folderPathOut);
            if (item is PDMFolder)
            {
                PDMFolder folderIn = item as PDMFolder;
                return await folderIn.isModifiedSince(sinceTime);
            }
            return false;
        }

        /// <summary>
        /// Returns the folder's modification time later than sinceTime as reported by the folder. A
        /// missing item returns sinceTime itself, parsed by DateTime.Parse, which throws
        /// FormatException on text it cannot parse. An item that is not a folder returns null.
        /// </summary>
        internal async Task<DateTime?> getFolderUpdatedTimeSince(string folderPath, string sinceTime)
        {
            var folderPathOut = getPathWithoutSafeId(folderPath);
            IHierarchyItemAsync item = folderPathOut.Equals(string.Empty) ? await getRootFolderAsync() : await this.getItemByPathAsync(folderPathOut);
            if (item == null)
            {
                return DateTime.Parse(sinceTime);
            }
            if (item is PDMFolder)
            {
                PDMFolder folderIn = item as PDMFolder;
                return await folderIn.getModifiedTimeSince(sinceTime);
            }
            return null;
        }

        /// <summary>
        /// Splits an owner string of the form user@source at '@'. For example "user1@pc7" gives
        /// ("user1", "pc7"), "user1" gives ("user1", null), and "a@b@c" gives ("a", "b") with the
        /// rest ignored. A null or empty owner gives (null, null).
        /// </summary>
        internal (string lockedBy, string lockedFrom) parseLockOwner(string lockOwner)
        {
            if(string.IsNullOrEmpty(lockOwner))
            {
                return (null, null);
            }
            var lockTokens = lockOwner.Split('@');
            string lockBy = null;
            string lockedFrom = null;
            if (lockTokens.Length >= 1)
                lockBy = lockTokens[0];
            if (lockTokens.Length >= 2)
                lockedFrom = lockTokens[1];
          
            return (lockBy, lockedFrom);
        }

        /// <summary>
        /// Checks out each listed file. Paths that do not resolve to a PDMFile, and files that are
        /// already checked out, are skipped without any error.
        /// </summary>
        internal async Task checkoutItems(string[] itemPaths)
        {
            foreach (var path in itemPaths)
            {
                // Both leading and trailing spaces and slashes are trimmed, and then the safe id
                // segment is removed, so "/S1/dir/a.prt/" becomes "dir/a.prt".
                var rPath = path.Trim(' ', '/');
                rPath = rPath.Replace(pdmSafe.SafeId + "/", "");
                var item = await this.getItemByPathAsync(rPath);
                PDMFile pdmItem = item as PDMFile;
                if (pdmItem != null && !pdmItem.IsCheckedOut)
                {
                    await pdmItem.CheckOutAsync(false);
                }
            }
        }

        /// <summary>
        /// Writes the requested file versions into one zip under the safe's Tmp folder and returns
        /// that package path. The path is returned relative to the safe, not as a full disk path,
        /// and null is returned on any failure. Paths that do not resolve to a file are left out of
        /// the zip without notice.
        /// </summary>
        internal async Task<string> bulkDownloadFiles(IList<Tuple<string, int>> itemPaths, bool useRvrVersions = true)
        {
            // Each call gets its own package file under the vault's Tmp folder, so downloads
            // running at once on one vault write to separate zips.
            var packageFilePath = this.PDMSafe.Guid + "/Tmp/ad_" + System.Guid.NewGuid().ToString("N") + ".AD_PKG";
            // The storage object is only used to turn the package path into a location on disk; no
            // PDMFile backs it.
            var zipFile = new PDMFileStorage(this, (PDMFile)null, packageFilePath, 0);
            var fileInfo = zipFile.fileInfo;

            ZipOutputStream zipOutputStream = null;
            try
            {
                // ZipStrings.CodePage is a static SharpZipLib setting, so this changes the
                // encoding of entry names for every zip the process writes afterwards, not just
                // this one.
                ZipStrings.CodePage = 1200;

                // A leftover file at this path is deleted. Otherwise the Tmp directory is created,
                // so that File.Create below has a directory to write into.
                if (fileInfo.Exists)
                {
                    fileInfo.Delete();
                }
                else
                {
                    Directory.CreateDirectory(fileInfo.DirectoryName);
                }

                zipOutputStream = new ZipOutputStream(File.Create(fileInfo.FullName));
                // Level 9 is the strongest Deflate compression.
                zipOutputStream.SetLevel(9);

                byte[] buffer = new byte[4096];
                foreach (Tuple<string, int> pathVersionTuple in itemPaths)
                {
                    var relativePath = pathVersionTuple.Item1;
                    var rvrVersion = pathVersionTuple.Item2;
                    relativePath = relativePath.Trim(' ', '/');
                    relativePath = relativePath.Replace(pdmSafe.SafeId + "/", "");
                    var item = await this.getItemByPathAsync(relativePath);
                    PDMFile pdmItem = item as PDMFile;
                    if (pdmItem != null)
                    {
                        PDMFileStorage fileStorage = pdmItem.FileStorage;
                        // In rvr mode, a 0 or any number at or above the file's current RvrVersion
                        // means the current content. For example, with RvrVersion 5, a request for
                        // 7 reads the current file, while a request for 3 reads
                        // "dir/a.prt?rvrversion=3".
                        if (useRvrVersions)
                        {
                            if (rvrVersion == 0 || rvrVersion >= pdmItem.RvrVersion) //requested version is current
                            {
                                fileStorage = pdmItem.FileStorage;
                            }
                            else
                            {
                                string ParamName = "?rvrversion=";
                                string path = relativePath + ParamName + rvrVersion.ToString();
                                fileStorage = ((Version)await readVersionAsync(path, true)).FileStorage;
                            }
                        }
                        else
                        {
                            // In plain version mode, only 0 means the current content. Any other
                            // number is read as "?version=N", with no check against the current
                            // version.
                            if (rvrVersion == 0)
                            {
                                fileStorage = pdmItem.FileStorage;
                            }
                            else
                            {
                                string ParamName = "?version=";
                                string path = relativePath + ParamName + rvrVersion.ToString();
                                fileStorage = ((Version)await readVersionAsync(path, false)).FileStorage;
                            }
                        }

                        var fileReadStream = File.OpenRead(fileStorage.fileInfo.FullName);
                        // Entries are named by the safe-relative path, so the zip keeps the folder
                        // layout.
                        var entry = new ZipEntry(relativePath) { DateTime = System.DateTime.Now };
                        // The size is set before PutNextEntry so that the entry header carries it.
                        entry.Size = fileReadStream.Length;
                        zipOutputStream.PutNextEntry(entry);

                        StreamUtils.Copy(fileReadStream, zipOutputStream, buffer);
                        fileReadStream.Close();
                    }

                }
            }
            catch (Exception)
            {
                packageFilePath = null;
                return packageFilePath;
            }
            finally
            {
                // Finishing writes the zip's central directory. If that step fails, the method
                // returns null even though all entries were written.
                try
                {
                    if (zipOutputStream != null)
                    {
                        zipOutputStream.Finish();
                        zipOutputStream.Close();
                    }
                }
                catch (Exception)
                {
                    packageFilePath = null;
                }
            }
            return packageFilePath;
        }

        /// <summary>
        /// Makes the requested version of each file its current content, then reports each file's
        /// new state as a lock entry. The Item3 flag of each tuple selects rvr numbering or plain
        /// version numbering.
        /// </summary>
        internal async Task<PdmServerUpdateInfo> restoreVersionsToCurrentAsync(IList<Tuple<string, int, bool>> itemPaths)
        {
            PdmServerUpdateInfo result = new PdmServerUpdateInfo(true);
            PdmItemLocks itemLockList = new PdmItemLocks();
            List<PdmItemLock> itemLocks = new List<PdmItemLock>();
            foreach (var pathVersionTuple in itemPaths)
            {
                var relativePathIn = pathVersionTuple.Item1;
                var versionNum = pathVersionTuple.Item2;
                bool useRvrVersion = pathVersionTuple.Item3;
                var relativePath = relativePathIn.Trim(' ', '/');
                relativePath = relativePath.Replace(pdmSafe.SafeId + "/", "");

                // The resolved item is used as a PDMFile without a type check.
                var item = await this.getItemByPathAsync(relativePath);
                PDMFile file = item as PDMFile;
                var ParamName = useRvrVersion ? "?rvrVersion=" : "?version=";
                var path = relativePath + ParamName + versionNum.ToString();
                var version = (Version)await readVersionAsync(path, false);
                await file.UpdateToVersionAsync(version);
                // The version number is read back after the update, so the report shows the
                // version the file ended up with.
                var currentVersion = await file.getCurrentVersionAsync();
                string lockUser = null;
                var locks = await file.GetActiveLocksAsync();
                if (locks != null && locks.Count() > 0)
                {
                    lockUser = locks.First().Owner;
                }
                (string lockedById, string lockedFrom) = parseLockOwner(lockUser);
                // Reference keeps the path exactly as the caller sent it, while ItemPath below
                // holds the stripped path. ModifiedTime is the moment of the restore.
                PdmIndexFileInfo indexFileInfo = new PdmIndexFileInfo { Name = file.Name, Guid = file.Guid.ToString(), LockUser = lockedById, LockTimestamp = DateTime.Now,
                                                                        LockedFrom = lockedFrom, CurrentVersion = currentVersion, Reference = relativePathIn, Cached = true,
                                                                        RvrVersion = (int)file.RvrVersion, CachedVersion = 1, LocallyModified = false, ModifiedTime = DateTime.Now, NewFile = false,
                                                                        PropertiesSyncedWithWorkingCopy = false, FileSize = file.ContentLength};
                // An empty LockToken is recorded, and no lock is taken here.
                PdmItemLock itemLock = new PdmItemLock { ItemPath = relativePath, LockToken = "", ItemInfo = indexFileInfo };
                itemLocks.Add(itemLock);

                lockUser = null;
            }
            itemLockList.ItemLocks = itemLocks.ToArray();
            result.Locks = itemLockList;
            return result;
        }

        /// <summary>
        /// Deactivates this context's safe through the server-wide singleton. The outcome is
        /// returned as an object with Result and ErrorMsg, and any exception is turned into an
        /// "Error" result carrying its message.
        /// </summary>
        internal async Task<dynamic> deleteCurrentSafe()
        {
            dynamic result = null;
            try
            {
                PDMServerContext.Singleton.deactivateSafe(this.PDMSafe.Guid);
                result = new { Result = "Success", ErrorMsg = "Safe deleted successfully" };
            }
            catch (Exception ex)
            {
                result = new { Result = "Error", ErrorMsg = ex.Message };
                return result;
            }
            return result;
        }

        /// <summary>
        /// Trims only leading spaces and slashes, then removes each occurrence of "{SafeId}/". For
        /// example "/S1/docs/a" gives "docs/a", and "/S1/" gives "", which callers treat as the
        /// root folder.
        /// </summary>
        private string getPathWithoutSafeId(string relPath)
        {
            string relPathOut = relPath.TrimStart(' ', '/');
            relPathOut = relPathOut.Replace(pdmSafe.SafeId + "/", "");
            return relPathOut;
        }
    }
}
