using System;
namespace com.renvonix.repository
{
	
	public class RecycledFolderThumbnail:FolderThumbnail
	{
		private System.String originalLocation;
		private System.DateTime timeOfDeletion;
		private long sizeInBytes;
		
		/// <summary> Returns original folder reference before deletion.</summary>
		/// <returns> String
		/// </returns>
		public virtual System.String OriginalLocation
		{
			get
			{
				return originalLocation;
			}
			
			set
			{
				this.originalLocation = value;
			}
		}
		/// <summary> Returns original name before deletion.</summary>
		/// <returns> String
		/// </returns>
		public virtual System.String OriginalName
		{
			// Parsed from originalLocation on every read. It changes when OriginalLocation is set.
			get
			{
				return new ReferenceParser(originalLocation).FolderName;
			}
		}
		public virtual long SizeInBytes
		{
			get
			{
				return sizeInBytes;
			}
			
		}
		/// <summary> Returns the time of deletion.</summary>
		/// <returns> DateTime
		/// </returns>
		public virtual System.DateTime TimeOfDeletion
		{
			get
			{
				return timeOfDeletion;
			}
			
			set
			{
				this.timeOfDeletion = value;
			}
		}
		
		/// <summary>
		/// The true passed to the base constructor is fixed for every recycled folder.
		/// </summary>
		public RecycledFolderThumbnail(System.String folderReference, System.String originalLocation, System.DateTime timeOfDeletion, long sizeInBytes):base(folderReference, true)
		{
			this.originalLocation = originalLocation;
			this.timeOfDeletion = timeOfDeletion;
			this.sizeInBytes = sizeInBytes;
		}
	}
}
