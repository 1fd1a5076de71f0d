using System;
using com.renvonix.admin;
using com.renvonix.repository;
using com.renvonix.utils;
using System.Linq;

namespace com.renvonix.pdm
{
    /// <summary>
    /// Thumbnail Item for files in the folder.
    /// </summary>
    public class PdmItemThumbnail : ItemThumbnail
    {
        /// <summary>
        /// Sets the values the base constructor does not take: revision, file size and lock client.
        /// Cached, CachedVersion and the flags keep their defaults.
        /// </summary>
        public PdmItemThumbnail(string name, bool isReference, BoundUser lockUser, DateTime? lockTimestamp,
            string lockedFrom, int currentVersionID, int rvrVersion, Profile properties, bool hasNotes,
            RepositoryReference repositoryReference, long totalSizeInBytes, long transferSizeInBytes, long fileSizeInBytes)
            : base(
                name,
                isReference,
                lockUser, lockTimestamp, currentVersionID, properties, hasNotes, repositoryReference, totalSizeInBytes, transferSizeInBytes)
        {
            this.RvrVersion = rvrVersion;
            this.FileSize = fileSizeInBytes;
            this.LockedFrom = lockedFrom;
        }

        /// <summary>
        /// Wraps a plain ItemThumbnail as an uncached item. isReference and hasNotes are forced to
        /// false, and revision and cached version start at 0. LockedFrom and FileSize keep their
        /// defaults.
        /// </summary>
        public PdmItemThumbnail(ItemThumbnail item) : base(
            item.Name,
            false,
            item.LockUser,
            item.LockTimestamp,
            item.CurrentVersionID,
            item.Profile,
            false,
            item.RepositoryReference,
            item.TotalSizeInBytes,
            item.TransferSizeInBytes)
        {
            this.Cached = false;
            this.LocallyModified = false;
            this.RvrVersion = 0;
            this.CachedVersion = 0;
            // ModifiedTime is the local time of wrapping, not a server time.
            this.ModifiedTime = DateTime.Now;
        }

        /// <summary>
        /// Returns the filename of the file along with the extension.
        /// For example { "Drawing1" will return "Drawing1.drwz"}
        /// </summary>
        public string FileName
        {
            get
            {
                // Type 0 returns Name unchanged; any other type appends the extension for that
                // type.
                if (RepositoryReference.ItemType == 0) return Name;
                return Name + RepositoryReference.getFileExtensionFromItemType(RepositoryReference.ItemType);
            }
        }

        public string FullPath
        {
            get
            {
                RepositoryIdentifier repository = repositoryReference.RepositoryIdentifier;
                string repositoryName = repository.name;
                string reference = repositoryReference.RelativeItemReference;
                string[] pathElements = reference.Split('/');
                // Paths with three or more segments lose their first three, so "x/y/z/Parts/Bolt"
                // becomes "Parts/Bolt". A path of exactly three segments becomes empty.
                if (pathElements.Length > 2)
                {
                    var qpath = pathElements.Skip(3);
                    reference = String.Join("/", qpath);
                }
                // Only the last occurrence of Name in the path, the item itself, is replaced.
                int nameIndex = reference.LastIndexOf(Name, StringComparison.Ordinal);
                if (nameIndex >= 0)
                {
                    reference = reference.Substring(0, nameIndex) + FileName + reference.Substring(nameIndex + Name.Length);
                }
                return repositoryName + "://" + reference;
            }
        }

        public void setCurrentVersionId(int newId)
        {
            currentVersionID = newId;
        }

        /// <summary>
        /// When a file has been saved its data will be different still remains the same object
        /// </summary>
        /// <param name="savedItemThumbnail"></param>
        public void updateSaved(PdmItemThumbnail savedItemThumbnail)
        {
            // A null argument leaves this item unchanged. Only revision, modified flag, reference
            // and sizes are taken over, while the cached state, version ID and lock stay as they
            // are.
            if (savedItemThumbnail == null)
            {
                return;
            }
            this.RvrVersion = savedItemThumbnail.RvrVersion;
            this.LocallyModified = savedItemThumbnail.LocallyModified;
            this.repositoryReference = savedItemThumbnail.RepositoryReference;
            this.totalSizeInBytes = savedItemThumbnail.TotalSizeInBytes;
            this.transferSizeInBytes = savedItemThumbnail.TransferSizeInBytes;
        }

        private int getSecureObjectTypeofItemType()
        {
            // Types 1, 2 and 7 all map to Model, and any unlisted code maps to Unknown.
            switch (ItemType)
            {
                case 3:
                    return ( int) PDMSecureObjectType.Appearance;
                case 6:
                    return (int)PDMSecureObjectType.Template;
                case 1:
                case 2:
                case 7:
                    return (int)PDMSecureObjectType.Model;
                case 11:
                    return (int)PDMSecureObjectType.ContentPack;
                default:
                    return (int)PDMSecureObjectType.Unknown;
            }
        }

        public bool isLockedByUser(UserContext userContext)
        {
            // An unlocked item is never locked by the user. The user-name comparison is ordinal
            // and case-sensitive.
            if (!IsLocked) return false;
            return LockUser.UserName.Equals(userContext.User.UserName);
        }

        /// <summary>
        /// Is this item currently locked by another user
        /// </summary>
        public bool IsLocked => LockUser != null;

        /// <summary>
        /// current item type. Based on the RepositoryReference
        /// </summary>
        public override int ItemType
        {
            get
            {
                if (RepositoryReference != null) return RepositoryReference.ItemType;
                return RepositoryReference.determineItemType(Profile);
            }
        }
        /// <summary>
        /// current item type. Based on Local Type Determination
        /// </summary>
        public override int? SecureItemType { get { return base.SecureItemType ?? getSecureObjectTypeofItemType(); } }

        public bool NewItemOverwritesServerItem
        {
            get
            {
                // A new file whose current version ID is above 0 replaces an item that already
                // exists on the server.
                if(NewFile && CurrentVersionID > 0)
                {
                    return true;
                }
                return false;
            }
        }

        public bool CurrentVersionCached
        {
            get
            {
                // A new file counts as having its current version cached. Otherwise the item must
                // be cached at exactly the current version.
                if( NewFile ) { return true; }
                if( Cached && (CurrentVersionID == CachedVersion) ) {  return true; }
                return false;
            }
        }

        public int ModifiedVersion
        {
            get
            {
                return CachedVersion;
            }
        }

        /// <summary>
        /// Is this item currently on disk
        /// </summary>
        public bool Cached
        {
            get;
            set;
        }

        /// <summary>
        /// The latest version that is currently on disk
        /// </summary>
        public int CachedVersion
        {
            get;
            set;
        }

        /// <summary>
        /// the item has been modified on disk and is out of sync with the version on the Server
        /// </summary>
        public bool LocallyModified
        {
            get;
            set;
        }

        /// <summary>
        /// This is the 'Revision' Version and is an increasing number as the file is updated on the server
        /// </summary>
        public int RvrVersion
        {
            get;
            set;
        }

        /// <summary>
        /// Is this a brand new file??.
        /// </summary>
        public bool NewFile
        {
            get;
            set;
        }

        /// <summary>
        /// When was this file created.
        /// </summary>
        public DateTime ModifiedTime
        {
            get;
            set;
        }

        /// <summary>
        /// Used to check if the properties that are stored on the client are the properties that are which were last retrieved/updated from the Server.
        /// </summary>
        public bool PropertiesSyncedWithWorkingCopy
        {
            get;
            set;
        }

        public long FileSize
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the lock client.
        /// </summary>
        /// <value>The lock client.</value>
        public string LockedFrom
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the original file path.
        /// </summary>
        /// <value>The original file path.</value>
        public string OriginalFilePath
        {
            get;
            set;
        }

    }
}
