/*
 * Holds one repository item that is being copied: its RepositoryReference, a sequence of
 * per-version copy data, an optional note history and an arbitrary lock object. The constructor
 * starts the version list as an empty SList, so addVersion can be called at once. The note history
 * and the lock stay null until their setters are used.
 */
using com.objectspace.jgl;
using System;

namespace com.renvonix.repository
{
    [Serializable]
    public class RepositoryCopyItemData
    {
        public RepositoryCopyItemData(RepositoryReference reference)
        {
            this.reference = reference;
            this.versionData = new SList();
        }

        public virtual void addVersion(RepositoryCopyVersionData version)
        {
            versionData.add(version);
        }

        public virtual Object Lock
        {
            get { return lockObj; }
            set { lockObj = value; }
        }

        public virtual Sequence NoteHistory
        {
            get
            {
                return noteHistory;
            }
            set
            {
                noteHistory = value;
            }
        }


        public virtual RepositoryReference RepositoryReference
        {
            get
            {
                return reference;
            }
        }


        public virtual Sequence VersionData
        {
            get
            {
                return versionData;
            }
        }

        private Sequence versionData = null;

        private Sequence noteHistory = null;

        private RepositoryReference reference = null;

        /// <summary>
        /// Stored and handed back unchanged; nothing in this class reads or interprets the lock
        /// object.
        /// </summary>
        private Object lockObj = null;
    }
}
