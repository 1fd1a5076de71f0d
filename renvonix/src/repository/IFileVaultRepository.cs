using System;
using com.renvonix.admin;
using com.renvonix.utils;
using Guid = com.renvonix.utils.Guid;

namespace com.renvonix.repository
{
	/// <summary>
	/// itemMetadata is a plain object in createItem, createEmptyDocument and updateItem, so its
	/// shape is an agreement between caller and implementation.
	/// </summary>
	public interface IFileVaultRepository 
	{
		/// <summary>
		/// Create an item in the repository
		/// </summary>
		ItemThumbnail createItem( UserContext userContext, string itemName, int itemType, Guid guid, ISerializedWorkspace initialWorkspace, string comment, string vaultName, object itemMetadata, bool createVersion, bool keepCheckedout );

		/// <summary>
		/// Create an empty document in the repository
		/// </summary>
		string createEmptyDocument( UserContext userContext, string itemName, int itemType, string vaultName, object itemMetadata, Guid guid );

		/// <summary>
		/// Finish updating an item
		/// </summary>
		ItemThumbnail updateItem( UserContext userContext, RepositoryReference repoReference, ISerializedWorkspace initialWorkspace, string comment, bool verifyItemGuid, object itemMetadata, bool createVersion, bool keepCheckedout, int versionNumber, bool updateVaultMetadata);
		/// <summary>
		/// Takes no UserContext, so the implementation resolves who "me" is.
		/// </summary>
		bool IsCheckedOutByMe(RepositoryReference repoReference);
	}
}
