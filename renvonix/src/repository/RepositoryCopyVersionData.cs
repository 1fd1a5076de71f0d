using System;
using com.renvonix.utils;

namespace com.renvonix.repository
{
    /// <summary>
    /// This class stores the results of a retrieveVersionData() call needed to copy versions between
    /// two repositories.  Note that this instance should never be returned to the ProviderManager's caller
    /// (i.e. the OtherSave window), and instead should only be used internally by the ProviderManager.
    /// A RepositoryItem instance should be returned instead.
    /// 
    /// </summary>
    [Serializable]
    public class RepositoryCopyVersionData
    {
        /// <summary>
        /// Holds one version's data for copying between repositories. Values are stored as given,
        /// with no checks.
        /// </summary>
        public RepositoryCopyVersionData(ISerializedWorkspace workspace, long blobUncompressedSize, String comment, String author, String timestamp, int versionNumber, Profile constituents)
        {
            this.workspace = workspace;
            this.blobUncompressedSize = blobUncompressedSize;
            this.comment = comment;
            this.author = author;
            this.timestamp = timestamp;
            this.versionNumber = versionNumber;
            this.constituents = constituents;
        }

        #region Public

        /// <summary>
        /// get the author associated with the version
        /// </summary>
        /// <returns></returns>
        public virtual String Author
        {
            get
            {
                return author;
            }
        }

        /// <summary>
        /// Gets the uncompressed size of this version's blob
        /// </summary>
        /// <returns></returns>
        public virtual long BlobUncompressedSize
        {
            get
            {
                return blobUncompressedSize;
            }
        }

        /// <summary>
        /// get the comment associated with the version
        /// </summary>
        /// <returns></returns>
        public virtual String Comment
        {
            get
            {
                return comment;
            }
        }

        public virtual Profile Constituents
        {
            get
            {
                return constituents;
            }
        }

        /** 
        * get the timestamp associated with the version number
        */
        public virtual String Timestamp
        {
            get
            {
                return timestamp;
            }
        }

        /// <summary>
        /// get the versionNumber, or -1 if the version number is corrupted
        /// </summary>
        /// <returns></returns>
        public virtual int VersionNumber
        {
            // May be -1 when the stored version number is corrupt.
            get
            {
                return versionNumber;
            }
        }

        /// <summary>
        /// get the workspace database associated with the version.  Returns null if the lock is
        /// corrupted or missing the data.
        /// </summary>
        /// <returns></returns>
        public virtual ISerializedWorkspace Workspace
        {
            // May be null when the lock is corrupt or the data is missing.
            get
            {
                return workspace;
            }
        }
        #endregion Public
        #region Private Fields

        private ISerializedWorkspace workspace;

        private long blobUncompressedSize;

        private String comment;

        private String author;

        private String timestamp;

        private Profile constituents;

        private int versionNumber;


        #endregion
    }
}
