/*
 * Extends ItemThumbnail with where a recycled item used to be and when it was deleted.
 * OriginalName is worked out again on each read by parsing OriginalLocation with ReferenceParser,
 * so it follows any later change made through the setter.
 */
using System;
using com.renvonix.admin;
using com.renvonix.utils;
namespace com.renvonix.repository
{
	public class RecycledItemThumbnail:ItemThumbnail
	{
		private System.String originalLocation;
		/// <summary>
		/// Nullable, so a thumbnail can exist without a known deletion time.
		/// </summary>
		private Nullable<System.DateTime> timeOfDeletion;
		
		/// <summary> Returns original item reference before deletion.</summary>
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
			get
			{
				// Parsed on every read, not cached; a null OriginalLocation reaches
				// ReferenceParser as null.
				return new ReferenceParser(originalLocation).ItemName;
			}
		}
		/// <summary> Returns the time of deletion.</summary>
		/// <returns> DateTime
		/// </returns>
		public virtual Nullable<System.DateTime> TimeOfDeletion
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
		/// The fixed true and false are passed straight through to ItemThumbnail; the other
		/// arguments also go to the base, except originalLocation and timeOfDeletion, which are
		/// kept here.
		/// </summary>
		public RecycledItemThumbnail(System.String itemName, BoundUser lockUser, Nullable<System.DateTime> lockTimestamp, int currentVersionID, Profile properties, System.String originalLocation, Nullable<System.DateTime> timeOfDeletion, RepositoryReference repositoryReference, long totalSizeInBytes, long transferSizeInBytes) : base(itemName, true, lockUser, lockTimestamp, currentVersionID, properties, false, repositoryReference, totalSizeInBytes, transferSizeInBytes)
		{
			this.originalLocation = originalLocation;
			this.timeOfDeletion = timeOfDeletion;
		}
	}
}
