/*
 * Serializable handle for one design repository that pairs its identifier with the repository
 * object, its owner and a read-only flag, all fixed at construction. Equality and hashing use only
 * the identifier, so two handles with the same identifier but different repository objects compare
 * equal. getFolder resolves a folder by name through the held repository.
 */
using System;

namespace com.renvonix.repository
{

	[Serializable]
	public class DesignRepositoryThumbnail
	{
        public virtual IRepository DesignRepository
        {
            get
            {
                return repository;
            }
        }
        public virtual RepositoryIdentifier Identifier
        {
            get
            {
                return identifier;
            }
        }
        public virtual com.renvonix.admin.BoundUser Owner
        {
            get
            {
                return owner;
            }
        }
        public virtual com.renvonix.net.PeerEndPoint PeerEndPoint
        {
            get
            {
                // Computed on every read by asking Orb.Singleton for the end point of the held
                // repository object; nothing is cached here.
                return com.renvonix.net.Orb.Singleton.getPeerEndPointOfObject(repository);
            }
        }
        public virtual bool ReadOnly
        {
            get
            {
                return isReadOnlyInternal;
            }
        }

        private RepositoryIdentifier identifier;
		private IRepository repository;
		private com.renvonix.admin.BoundUser owner;
		private bool isReadOnlyInternal;

		public DesignRepositoryThumbnail(RepositoryIdentifier identifier, IRepository repository, com.renvonix.admin.BoundUser owner, bool isReadOnly)
		{
			this.identifier = identifier;
			this.repository = repository;
			this.owner = owner;
			this.isReadOnlyInternal = isReadOnly;
		}

		// ------------------------------------------------------------
		public override bool Equals(object that)
		{
			// Null and objects of other types fail the is test and give false; owner, repository
			// and ReadOnly take no part in the comparison.
			if (!(that is DesignRepositoryThumbnail))
				return false;
			DesignRepositoryThumbnail other = (DesignRepositoryThumbnail) that;
			return identifier.Equals(other.identifier);
		}

		// ------------------------------------------------------------
		public virtual FolderThumbnail getFolder(string folderName, com.renvonix.admin.UserContext userContext)
		{
			FolderThumbnail folder = null;

			try
			{
				// null here is technically ok, we can add the repository reference portion
				// of the reference later
				ReferenceParser temp = new ReferenceParser(this.repository.ReferenceTemplate);
				// Starts from the repository's reference template and appends folderName as one
				// more path level before asking the repository for that folder.
				temp.addFolderToPath(folderName);
				folder = this.repository.getFolder(userContext, temp.Reference);
			}
			catch (System.Exception exc)
			{
				// Any failure, from building the reference or from the repository, is written to
				// standard error and the method returns null, so callers must check for null.
				Console.Error.WriteLine(exc);
			}
			
			return folder;
		}

		// ------------------------------------------------------------
		public override int GetHashCode()
		{
			// Matches Equals, which also looks only at the identifier, so equal handles hash
			// alike.
			return identifier.GetHashCode();
		}

		// ------------------------------------------------------------
		public override string ToString()
		{
			return identifier.name;
		}
	}
}
