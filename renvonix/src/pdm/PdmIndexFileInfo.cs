using com.renvonix.admin;
using com.renvonix.repository;
using System;
using com.renvonix.utils;

namespace com.renvonix.pdm
{
    /// <summary>
    /// Thumbnail item for Files inside Index file.
    /// </summary>
    public class PdmIndexFileInfo : PdmIndexItemInfo
    {
        public PdmIndexFileInfo() : base() { }

        /// <summary>
        /// The item's Profile and RepositoryReference must be non-null, since both are dereferenced
        /// here.
        /// </summary>
        public PdmIndexFileInfo(PdmItemThumbnail item)
        {
            Name = item.Name;
            Guid = item.Guid.ToString();
            // An unlocked file records an empty string, not null, as LockUser.
            LockUser = item.LockUser != null ? item.LockUser.UserName : String.Empty;
            // LockTimestamp stays nullable, so an unlocked file keeps no lock time.
            LockTimestamp = item.LockTimestamp;
            LockedFrom = item.LockedFrom;
            CurrentVersion = item.CurrentVersionID;
            // The reference is stored in its archivable string form so the entry holds only plain
            // values.
            Reference = item.RepositoryReference.toArchivableString();
            Cached = item.Cached;
            RvrVersion = item.RvrVersion;
            Cached = item.Cached;
            CachedVersion = item.CachedVersion;
            LocallyModified = item.LocallyModified;
            ModifiedTime = item.ModifiedTime;
            NewFile = item.NewFile;
            PropertiesSyncedWithWorkingCopy = item.PropertiesSyncedWithWorkingCopy;
            FileSize = item.FileSize;
            // The profile is stored as JSON through GetSerializedProfileString. Leaf "snapshot"
            // values are therefore not kept, and nested profiles become nested pair arrays.
            Properties = PdmIndexItemInfo.GetSerializedProfileString(item.Profile);
            OriginalItemPath = item.OriginalFilePath;
        }

        /// <summary>
        /// Name of the File.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Guid of this file.
        /// </summary>
        public string Guid { get; set; }

        /// <summary>
        /// User who locked the File.
        /// </summary>
        public string LockUser { get; set; }

        /// <summary>
        /// Timestamp of file Lock.
        /// </summary>
        public DateTime? LockTimestamp { get; set; }

        /// <summary>
        /// Client from which File is locked.
        /// </summary>
        public string LockedFrom { get; set; }

        /// <summary>
        /// Current Version of file.
        /// </summary>
        public int CurrentVersion { get; set; }

        /// <summary>
        /// Reference of file.
        /// </summary>
        public string Reference { get; set; }

        /// <summary>
        /// Size of the file.
        /// </summary>
        public long TotalSizeInBytes { get; set; }

        ///<summary>
        ///The approximate number of bytes that will be transferred to download this file. 
        ///If the file is not yet cached, this is the size of the gzipped content.
        ///If the file is cached and has an md5 signature this will be 0.
        ///</summary>
        public long TransferSizeInBytes { get; set; }

        /// <summary>
        /// Is this item currently on disk
        /// </summary>
        public bool Cached { get; set; }

        /// <summary>
        /// The latest version that is currently on disk
        /// </summary>
        public int CachedVersion { get; set; }

        /// <summary>
        /// the item has been modified on disk and is out of sync with the version on the Server
        /// </summary>
        public bool LocallyModified { get; set; }

        /// <summary>
        /// This is the 'Revision' Version and is an increasing number as the file is updated on the server
        /// </summary>
        public int RvrVersion { get; set; }

        /// <summary>
        /// Is this a brand new file??.
        /// </summary>
        public bool NewFile { get; set; }
        /// <summary>
        /// When was this file created.
        /// </summary>
        public DateTime ModifiedTime { get; set; }

        /// <summary>
        /// looks to see if the properties that are stored on the client are the properties that are which were last retrieved/updated from the Server.
        /// </summary>
        public bool PropertiesSyncedWithWorkingCopy { get; set; }
        /// <summary>
        /// How large is this file.
        /// </summary>
        public long FileSize { get; set; }
    }
}
