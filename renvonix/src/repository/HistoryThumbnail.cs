using System;
using System.Text;
using com.renvonix.admin;

namespace com.renvonix.repository
{
	public abstract class HistoryThumbnail : Thumbnail
	{
		/// <summary>
		/// Base class for one version of an item. Its name component is the parent path followed by
		/// "?" and the version number.
		/// </summary>
		private const long serialVersionUID = 2884761123547958433L;

		/// <summary>Repository reference for this version.  May be null until it is set
		/// by setRepositoryReference
		/// </summary>
		private RepositoryVersionReference versionReference;
		/// <summary>The version ID</summary>
		private int versionID;
		
		/// <summary>The version data/time</summary>
		private System.DateTime timestamp;
		
		/// <summary>The UserID.  This can be null.  This is only used for deselialization then
		/// turned into a User
		/// </summary>
		private string userID;
		
		/// <summary>The user who created the version</summary>
		private BoundUser user;
		
		/// <summary>The comment.  This can be null.</summary>
		private string comment;
		
		/// <summary>Total size (uncompressed) of the whole item and the componenets in bytes</summary>
		private long totalSizeInBytes;
		
		/// <summary>Total transfer size (compressed) of the whole item and the componenets in bytes</summary>
		private long transferSizeInBytes;
		
		/// <summary>Constructor HistoryThumbnail.</summary>
		/// <param name="versionID">The version ID.
		/// </param>
		/// <param name="timestamp">The version data/time.
		/// </param>
		/// <param name="user">The user who created the version.
		/// </param>
		/// <param name="comment">The comment.
		/// </param>
		/// <param name="totalSizeInBytes">Total size of the item and its components in bytes (uncompressed)
		/// </param>
		/// <param name="transferSizeInBytes">Transfer size, or compressed size, of the item and its components in bytes
		/// </param>
		public HistoryThumbnail(int versionID, System.DateTime timestamp, BoundUser user, string comment, long totalSizeInBytes, long transferSizeInBytes)
		{
			this.versionID = versionID;
			this.timestamp = timestamp;
			this.user = user;
			this.comment = comment;
			this.totalSizeInBytes = totalSizeInBytes;
			this.transferSizeInBytes = transferSizeInBytes;
		}
		
		/// <summary>Method getComment.</summary>
		/// <returns>The user supplied comment.
		/// </returns>
		public virtual System.String Comment
		{
            get
            {
			    return comment;
            }
		}
		
		/// <summary>Method getRepositoryReference.</summary>
		/// <returns>The repository reference to this version</returns>
		public virtual RepositoryVersionReference getRepositoryReference()
		{
			return versionReference;
		}

		/// <summary>Sets the repository reference of this version from the item's reference.</summary>
		/// <param name="repoReference">The repository reference of the item.
		/// </param>
		public virtual void setRepositoryReference(RepositoryReference repoReference)
		{
			// Derived from the item's reference and versionID; until this is called
			// getRepositoryReference returns null.
			versionReference = new RepositoryVersionReference(repoReference, versionID);
		}
        /// <summary>Method getTimestamp.</summary>
        /// <returns>The timestamp of this version.
        /// </returns>
        public virtual System.DateTime Timestamp
        {
            get
            {
                return timestamp;
            }
        }
        /// <summary>Method getTotalSizeInBytes.</summary>
        /// <returns>Total size (uncompressed) of the whole item and the components, in bytes, when
        /// serialized.
        /// </returns>
        public virtual long TotalSizeInBytes
        {
            get
            {
                return totalSizeInBytes;
            }
        }
        
        /// <summary>Method getTransferSizeInBytes.</summary>
        /// <returns>Total transfer size (compressed) of the whole item and the components, in bytes, 
        /// when serialized.
        /// </returns>
        public virtual long TransferSizeInBytes
        {
            get
            {
                return transferSizeInBytes;
            }
        }
        /// <summary>Method getUser.</summary>
        /// <returns>The user who created this version.
        /// </returns>
		public virtual BoundUser User
		{
            get
            {
			    return user;
            }
		}
        
		/// <summary>Method getVersionID.</summary>
		/// <returns>The version ID of this version thumbail.
		/// </returns>
		public virtual int VersionID
		{
            get
            {
			    return versionID;
            }
		}
		
		protected internal override void  buildNameComponent(System.Text.StringBuilder nameBuffer)
		{
			if (getParent() != null)
			{
				getParent().buildNameComponent(nameBuffer);
			}
			// Example: version 3 under the folder path "r/a/" gives "r/a/?3".
			nameBuffer.Append("?" + versionID.ToString());
		}
		
		/// <summary>Method dump.</summary>
		public override void  dump()
		{
			// The "r" format writes the timestamp as an RFC 1123 string without converting it to
			// UTC.
			System.Console.WriteLine("HistoryThumbnail:versionID=" + versionID.ToString() + ",timestamp=" + timestamp.ToString("r") + ",user=" + ((user != null)?user.ToString():null) + ",comment=" + comment);
		}
		/// <summary>Method readObject.</summary>
		/// <param name="stream">ObjectInputStream
		/// </param>
		private void  readObject(System.IO.BinaryReader stream)
		{
			//fail silently because this really isn't an important piece
			try
			{
				// Turns a stored userID into a BoundUser once, and only when no user is already
				// set; any error leaves user null.
				if (userID != null && user == null)
				{
					user = new BoundUser(userID);
					userID = null;
				}
			}
			catch (System.Exception)
			{
			}
		}
	}
}
