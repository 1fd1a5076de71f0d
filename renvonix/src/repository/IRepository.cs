using System;
using com.renvonix.admin;
using com.renvonix.net;
using com.renvonix.utils;
using com.objectspace.jgl;
using Guid = com.renvonix.utils.Guid;

namespace com.renvonix.repository
{
	/// <summary>
	/// Batch folder and item references are expected sorted by path. browserID identifies the
	/// calling browser. The transaction id is separate: it is the handle for cancel, undo and redo.
	/// Guid here is com.renvonix.utils.Guid.
	/// </summary>
	public interface IRepository : IRemoteObservable
	{
		string ReferenceTemplate { get; }

		RepositoryIdentifier RepositoryIdentifier { get; }

		/// <summary>
		/// Untyped jgl Sequence, so element types are not checked at compile time.
		/// </summary>
		Sequence UsersPerformingCopy { get; }

		/// <summary>
		/// IRepositoryService.openRepository takes an isReadOnly flag. This interface exposes the
		/// state for reading only.
		/// </summary>
		bool ReadOnly { get; }

		/// <summary>
		/// Add a note to an item, along with a subject
		/// </summary>
		/// <param name="userContext"></param>
		/// <param name="repoReference"></param>
		/// <param name="subject"></param>
		/// <param name="note"></param>
		/// <returns></returns>
		Note addNote( UserContext userContext, RepositoryReference repoReference, string subject, string note );

		/// <summary>
		/// Cancel a transaction
		/// </summary>
		/// <param name="userContext"></param>
		/// <param name="transactionID"></param>
		void cancel( UserContext userContext, Guid transactionID );

		/// <summary>
		/// Copy an item, possibly to a different repository. This delegates to remoteCopy.
		/// </summary>
		/// <param name="userContext"></param>
		/// <param name="browserID">A unique identifier for calling Browser.</param>
		/// <param name="targetFolderReference"></param>
		/// <param name="folderReferences">folder repository references, sorted by path. Can be empty</param>
		/// <param name="itemReferences">item repository references, sorted by path. Can be empty</param>
		/// <param name="transactionGUID">the unique name of the transaction. This can be used to cancel the operation. This is not the ID that becomes part of the designation</param>
		/// <param name="busyBody">IBusyBodyItem indicator of the status of the copy</param>
		/// <returns>An array of the copied item Thumbnails, sorted by path.</returns>
		Thumbnail[] copy( UserContext userContext, Guid browserID, string[] folderReferences, RepositoryReference[] itemReferences, string targetFolderReference, Guid transactionGUID, IBusyBodyItem busyBody, IPromptClient promptClient );

		/// <summary>
		/// Create a folder
		/// </summary>
		/// <param name="userContext"></param>
		/// <param name="browserID">A unique identifier for calling Browser.</param>
		/// <param name="folderReference"></param>
		/// <returns></returns>
		FolderThumbnail createFolder( UserContext userContext, Guid browserID, string folderReference );

		/// <summary>
		/// Create an item and secure object in the repository
		/// </summary>
		/// <param name="userContext"></param>
		/// <param name="itemReference"></param>
		/// <param name="initialWorkspace"></param>
		/// <returns></returns>
		ItemThumbnail createItem( UserContext userContext, string itemReference, ISerializedWorkspace initialWorkspace, string comment );

		/// <summary>
		/// Create an item with a specific guid
		/// </summary>
		/// <param name="userContext"></param>
		/// <param name="itemReference"></param>
		/// <param name="initialWorkspace"></param>
		/// <param name="guid"></param>
		/// <returns></returns>
		ItemThumbnail createItem( UserContext userContext, string itemReference, Guid guid, ISerializedWorkspace initialWorkspace, string comment );

		/// <summary>
		/// Create the specified items with designation and comment
		/// </summary>
		/// <param name="userContext"></param>
		/// <param name="pairsOfRVRWorkspaceAndComment">array of (rvr, workspace, comment) tuples</param>
		/// <returns></returns>
		Sequence createItems( UserContext userContext, Sequence pairsOfRVRWorkspaceAndComment );

		/// <summary>
		/// Delete a folder
		/// </summary>
		/// <param name="userContext"></param>
		/// <param name="browserID">A unique identifier for calling Browser.</param>
		/// <param name="folderReferences">folder repository references, sorted by path</param>
		/// <param name="itemReferences">item repository references, sorted by path</param>
		void deletePermanently( UserContext userContext, Guid browserID, string[] folderReferences, RepositoryReference[] itemReferences );

		/// <summary>
		/// Move an item to the recyclebin for later restore, possibly to a different repository. 
		/// This delegates to remoteMove.
		/// </summary>
		/// <param name="userContext"></param>
		/// <param name="browserID">A unique identifier for calling Browser.</param>
		/// <param name="folderReferences">folder repository references, sorted by path. Can be empty</param>
		/// <param name="itemReferences">item repository references, sorted by path. Can be empty</param>
		/// <param name="transactionID">the unique name of the transaction. This can be used to cancel the operation. This is not the ID that becomes part of the designation</param>
		/// <returns>array of thumbnails in the Recycle Bin after the full move operation is complete</returns>
		Thumbnail[] deleteToRecycleBin( UserContext userContext, Guid browserID, string[] folderReferences, RepositoryReference[] itemReferences, Guid transactionID );
		

		/// <summary>
		/// Destroy a note with a given id
		/// </summary>
		/// <param name="userContext"></param>
		/// <param name="repoReference"></param>
		/// <param name="id"></param>
		void destroyNote( UserContext userContext, RepositoryReference repoReference, long id );

		/// <summary>
		/// Determine whether a given item exists given the item description
		/// </summary>
		/// <param name="userContext"></param>
		/// <param name="folderReference"></param>
		/// <param name="itemName"></param>
		/// <param name="itemType"></param>
		/// <returns>RepositoryReference if it does exist, null if it does not</returns>
		RepositoryReference doesItemExist( UserContext userContext, string folderReference, string itemName, int itemType );
		/// <summary>
		/// Batch counterparts of doesItemExist. Both take untyped Sequences and answer with a
		/// HashMap, so callers must know the key and value types.
		/// </summary>
		HashMap doItemsExist(UserContext userContext, Sequence itemReferences);
		HashMap doVersionsExist(UserContext userContext, Sequence versionReferences);

		/// <summary>
		/// Empty the recycle bin
		/// </summary>
		/// <param name="userContext"></param>
		/// <param name="browserID">A unique identifier for calling Browser.</param>
		void emptyRecycleBin( UserContext userContext, Guid browserID );

		/// <summary>
		/// Fill a copy manifest describing a copy operation, possibly to a remote repository
		/// </summary>
		/// <param name="userContext"></param>
		/// <param name="manifestToFill"></param>
		/// <param name="targetRepoPeerEndPoint"></param>
		/// <param name="busyBody"></param>
		/// <returns></returns>
		CopyManifest fillCopyManifest( UserContext userContext, CopyManifest manifestToFill, PeerEndPoint targetRepoPeerEndPoint, IBusyBodyItem busyBody );

		/// <summary>
		/// Fill a manifest with the neccessary items to perform an move operation, possibly to a remote repository
		/// </summary>
		/// <param name="userContext"></param>
		/// <param name="manifestToFill"></param>
		/// <param name="targetRepoPeerEndPoint"></param>
		/// <param name="busyBody"></param>
		/// <returns></returns>
		MoveManifest fillMoveManifest( UserContext userContext, MoveManifest manifestToFill, PeerEndPoint targetRepoPeerEndPoint, IBusyBodyItem busyBody );

		/// <summary>
		/// Return a list of constituent items of this item. Each item is an item thumbnail
		/// </summary>
		/// <param name="userContext"></param>
		/// <param name="reference"></param>
		/// <returns></returns>
		Sequence getConstituents( UserContext userContext, RepositoryReference reference );

		/// <summary>
		/// Return a list of constituent items of this item. Each item is an item thumbnail
		/// </summary>
		/// <param name="userContext"></param>
		/// <param name="reference"></param>
		/// <returns></returns>
		Sequence getConstituents( UserContext userContext, RepositoryVersionReference reference );

		/// <summary>
		/// Return a map from [constiuent RVR -> edge] list. An edge is a pair of [line num -> old name]
		/// </summary>
		/// <param name="userContext"></param>
		/// <param name="reference"></param>
		/// <returns></returns>
		ConstituentMap getConstituentMap( UserContext userContext, RepositoryVersionReference reference );
		/// <summary>
		/// Takes a Sequence of version references, whereas getConstituentMap takes a single one.
		/// </summary>
		ConstituentMap getConstituentMapLocalOnly(UserContext userContext, Sequence repoVersionRefs);

		/// <summary>
		/// BEGIN CLIENT STATELESS CACHE
		/// </summary>
		ConstituentsTree getConstituentsTree( UserContext userContext, RepositoryVersionReference reference );
		/// <summary>
		/// Takes a Sequence of version references, whereas getConstituentsTree takes a single one.
		/// </summary>
		ConstituentsTree getConstituentsTreeLocalOnly( UserContext userContext, Sequence repoVersionRefs);

		/// <summary>
		/// Get the current version RVR for a reference. RVR will have a valid Revision
		/// </summary>
		/// <param name="userContext"></param>
		/// <param name="reference"></param>
		/// <returns>null if reference is invalid</returns>
		RepositoryVersionReference getCurrentRepositoryReference( UserContext userContext, RepositoryReference reference );
			
		/// <summary>
		/// Get a device thumbnail for a given repository folder
		/// </summary>
		/// <param name="userContext"></param>
		/// <param name="folderReference"></param>
		/// <returns></returns>
		FolderThumbnail getFolder( UserContext userContext, string folderReference );

		/// <summary>
		/// Get a device thumbnail for a given repository folder but not the devices/items in the folder
		/// </summary>
		/// <param name="userContext"></param>
		/// <param name="folderReference"></param>
		/// <returns></returns>
		FolderThumbnail getFoldersOnly(UserContext userContext, string folderReference);

		/// <summary>
		/// Get the security policy for a given folder
		/// </summary>
		/// <param name="userContext"></param>
		/// <param name="folderReference"></param>
		/// <param name="adminOut"></param>
		/// <returns></returns>
		SecureObjectPolicy getFolderPolicy( UserContext userContext, string folderReference, Out adminOut );

		/// <summary>
		/// Get folder properties
		/// </summary>
		/// <param name="userContext"></param>
		/// <param name="folderReference"></param>
		/// <returns></returns>
		FolderProperties getFolderProperties( UserContext userContext, string folderReference );

		/// <summary>
		/// Get the history for a repository item
		/// </summary>
		/// <param name="userContext"></param>
		/// <param name="repoReference"></param>
		/// <returns></returns>
		ItemThumbnail getHistory( UserContext userContext, RepositoryReference repoReference );

		/// <summary>
		/// Get an item thumbnail for a given repository item with all versions
		/// </summary>
		/// <param name="userContext"></param>
		/// <param name="repoReference"></param>
		/// <returns></returns>
		ItemThumbnail getItem( UserContext userContext, RepositoryReference repoReference );

		/// <summary>
		/// For this user context, return the live workspace in its current version
		/// </summary>
		/// <param name="userContext"></param>
		/// <param name="repoReference"></param>
		/// <returns></returns>
		Pair getItemCurrentWorkspace( UserContext userContext, RepositoryReference repoReference, bool forUpdate, bool includeHistory );

		/// <summary>
		/// Get the security policy information for a specific item
		/// </summary>
		/// <param name="userContext"></param>
		/// <param name="repoReference"></param>
		/// <param name="adminOut"></param>
		/// <returns></returns>
		SecureObjectPolicy getItemPolicy( UserContext userContext, RepositoryReference repoReference, Out adminOut );

		/// <summary>
		/// Return the serialized workspace for a repository item's version
		/// </summary>
		/// <param name="userContext"></param>
		/// <param name="repoReference"></param>
		/// <param name="versionNumber"></param>
		/// <returns></returns>
		ISerializedWorkspace getItemVersionWorkspace( UserContext userContext, RepositoryReference repoReference, int versionNumber, bool forUpdate );

		/// <summary>
		/// For a given list ofrvr, return all preloaded workspaces that correspond
		/// </summary>
		/// <param name="userContext"></param>
		/// <param name="repoVersionReferences"></param>
		/// <param name="forUpdate"></param>
		/// <returns></returns>
		HashMap getItemsVersionWorkspace( UserContext userContext, Sequence repoVersionReferences, bool forUpdate );

		/// <summary>
		/// Get the history of notes for an item. Each element will be a Note.
		/// </summary>
		/// <param name="userContext"></param>
		/// <param name="repoReference"></param>
		/// <returns></returns>
		Sequence getNoteHistory( UserContext userContext, RepositoryReference repoReference );

		/// <summary>
		/// Get the RVR for a given item
		/// </summary>
		/// <param name="userContext"></param>
		/// <param name="reference"></param>
		/// <returns></returns>
		RepositoryVersionReference getSpecifiedVersion( UserContext userContext, RepositoryReference reference );

		/// <summary>
		/// Return the updated reference. This is used when someone is waiting on a designation that, due to server reorganization/deletes, has become obsolete.
		/// </summary>
		/// <param name="userContext"></param>
		/// <param name="reference"></param>
		/// <returns>null if no such reference exists</returns>
		RepositoryReference getUpdatedReference( UserContext userContext, RepositoryReference reference );

		/// <summary>
		/// Update a label for a given folder
		/// </summary>
		/// <param name="userContext"></param>
		/// <param name="folderReference"></param>
		/// <param name="label"></param>
		void labelByFolder(UserContext userContext, string folderReference, string label);

		/// <summary>
		/// Update a label for a given list of items
		/// </summary>
		/// <param name="userContext"></param>
		/// <param name="repoReferences"></param>
		/// <param name="label"></param>
		void labelItem( UserContext userContext, RepositoryReference[] repoReferences, string label );

		/// <summary>
		/// Lock a list of items for edit. This is currently a legacy function, and does not do what it sounds like it will do
		/// </summary>
		/// <param name="userContext"></param>
		/// <param name="repoReferences"></param>
		/// <param name="reportConflict"></param>
		/// <returns></returns>
		ItemThumbnail[] lockItem( UserContext userContext, RepositoryReference[] repoReferences, bool reportConflict );

		/// <summary>
		/// Move an item, possibly to a different repository. This delegates to remoteMove.
		/// </summary>
		/// <param name="userContext"></param>
		/// <param name="browserID">A unique identifier for calling Browser.</param>
		/// <param name="folderReferences">folder repository references, sorted by path. Can be empty</param>
		/// <param name="itemReferences">item repository references, sorted by path. Can be empty</param>
		/// <param name="targetFolderReference"></param>
		/// <param name="transactionID">the unique name of the transaction. This can be used to cancel the operation. This is not the ID that becomes part of the designation</param>
		/// <param name="busyBody">IBusyBodyItem indicator of the status of the copy</param>
		/// <returns>array of moved Thumbnails</returns>
		Thumbnail[] move(UserContext userContext, Guid browserID, string[] folderReferences, RepositoryReference[] itemReferences, string targetFolderReference, Guid transactionID, IBusyBodyItem busyBody);

		/// <summary>
		/// Takes no identifier, so what it opens is fixed by this instance's RepositoryIdentifier.
		/// </summary>
		FolderThumbnail openRepository( UserContext userContext );

		/// <summary>
		/// Purge an item's history, leaving only one version. This can cause DNs to be invalided.
		/// </summary>
		/// <param name="userContext"></param>
		/// <param name="repoReference"></param>
		/// <returns></returns>
		int purge( UserContext userContext, RepositoryReference repoReference );

		/// <summary>
		/// Set a command redo for a certain transaction GUID
		/// </summary>
		/// <param name="userContext"></param>
		/// <param name="browserID">A unique identifier for calling Browser.</param>
		/// <param name="transactionID"></param>
		object redo( UserContext userContext, Guid browserID, Guid transactionID );

		/// <summary>
		/// Get data from a remote repository that can be used for remote copy on the server side
		/// </summary>
		/// <param name="userContext"></param>
		/// <param name="references">A mixture of Folder and Item references, folder references first, sorted by sort order</param>
		/// <param name="tempLocation"></param>
		/// <returns></returns>
		Sequence remoteCopy(UserContext userContext, Sequence references, string tempLocation);

		/// <summary>
		/// A remote copy operation has completed
		/// </summary>
		/// <param name="userContext"></param>
		/// <param name="tempLocation"></param>
		void remoteCopyComplete(UserContext userContext, string tempLocation);

		/// <summary>
		/// A remote client has completed a copy operation. Update this repository accordingly.
		/// </summary>
		/// <param name="userContext"></param>
		/// <param name="tempLocation"></param>
		/// <param name="folderReferences"></param>
		/// <param name="itemReferences"></param>
		/// <param name="removeTempFilesOnly">true if all we will be doing is removing the temp files. No additional copying needs to take place</param>
		void remoteMoveComplete(UserContext userContext, string tempLocation, Sequence folderReferences, Sequence itemReferences, bool removeTempFilesOnly);

		/// <summary>
		/// Rename a Folder
		/// </summary>
		/// <param name="userContext"></param>
		/// <param name="browserID">A unique identifier for calling Browser.</param>
		/// <param name="folderReference"></param>
		/// <param name="newFolderName"></param>
		void renameFolder( UserContext userContext, Guid browserID, string folderReference, string newFolderName, Guid transactionID );

		/// <summary>
		/// Rename a repository Item
		/// </summary>
		/// <param name="userContext"></param>
		/// <param name="browserID">A unique identifier for calling Browser.</param>
		/// <param name="repoReference"></param>
		/// <param name="newName"></param>
		void renameItem( UserContext userContext, Guid browserID, RepositoryReference repoReference, string newName, Guid transactionID );

		/// <summary>
		/// Rename a repository
		/// </summary>
		/// <param name="userContext"></param>
		/// <param name="identifier"></param>
		void renameRepository(UserContext userContext, RepositoryIdentifier identifier);

		/// <summary>
		/// Restore items from the Recycle Bin
		/// </summary>
		/// <param name="userContext"></param>
		/// <param name="browserID">A unique identifier for calling Browser.</param>
		/// <param name="folderReferences">folder repository references, sorted by path</param>
		/// <param name="itemReferences">item repository references, sorted by path</param>
		/// <param name="transactionID">the unique name of the transaction. This can be used to cancel the operation. This is not the ID that becomes part of the designation</param>
		Thumbnail[] restore(UserContext userContext, Guid browserID, string[] folderReferences, RepositoryReference[] itemReferences, Guid transactionID);


		/// <summary>
		/// Rollback an item to a specified version number. This creates a new version.
		/// </summary>
		/// <param name="userContext"></param>
		/// <param name="repoReference"></param>
		/// <param name="versionNumber"></param>
		void rollbackItem(UserContext userContext, RepositoryReference repoReference, int versionNumber);

		/// <summary>
		/// Search the repository. The list will be a series of thumbnail items, together with RVR updates, and constituent maps
		/// </summary>
		/// <param name="userContext"></param>
		/// <param name="folderReference"></param>
		/// <param name="searchCriteriaHandledNatively">Search for objects containing these properties - handled natively </param>
		/// <param name="searchCriteriaHandledByExternalApp">Search for objects containing these properties - not handled natively </param>
		/// <param name="externalAppID">PDM application doing the search </param>
		/// <param name="isLocalRepository">Do search ignoring external updates </param>
		/// <param name="recursive"></param>
		/// <param name="currentVersionOnly"></param>
		/// <param name="handleNatively"></param>
		/// <returns></returns>
		Sequence search(UserContext userContext, string folderReference, Sequence searchCriteriaHandledNatively, Sequence searchCriteriaHandledByExternalApp, int externalAppID, bool isLocalRepository, bool recursive, bool currentVersionOnly, bool handleNatively);

		/// <summary>
		/// Set the security policy for a folder and all items in the folder
		/// </summary>
		/// <param name="userContext"></param>
		/// <param name="folderReference"></param>
		/// <param name="policy"></param>
		/// <param name="policyFlags"></param>
		void setFolderPolicy( UserContext userContext, string folderReference, SecureObjectPolicy policy, int policyFlags );

		/// <summary>
		/// Set the policy for an item
		/// </summary>
		/// <param name="userContext"></param>
		/// <param name="repoReference"></param>
		/// <param name="policy"></param>
		void setItemPolicy( UserContext userContext, RepositoryReference repoReference, SecureObjectPolicy policy );

		/// <summary>
		/// Set the properties for the item
		/// </summary>
		/// <param name="userContext"></param>
		/// <param name="reference"></param>
		/// <param name="properties"></param>
		ItemThumbnail setItemProperties( UserContext userContext, RepositoryReference reference, Sequence properties );

		/// <summary>
		/// Set the properties for the version
		/// </summary>
		/// <param name="userContext"></param>
		/// <param name="repoVersionReference"></param>
		/// <param name="properties"></param>
		ItemThumbnail setVersionProperties( UserContext userContext, RepositoryVersionReference repoVersionReference, Sequence properties );

		/// <summary>
		/// Undo the specific transaction ident
		/// </summary>
		/// <param name="userContext"></param>
		/// <param name="browserID">A unique identifier for calling Browser.</param>
		/// <param name="transactionID"></param>
		object undo( UserContext userContext, Guid browserID, Guid transactionID );

		/// <summary>
		/// Undo a move transaction. The purpose of this is to unradicalize the hack store-and-forward process, which doesnt work since the
		/// items being moved need to track rvr updates.
		/// </summary>
		/// <param name="userContext"></param>
		/// <param name="undoMoveManifest"></param>
		/// <param name="targetFolderReference"></param>
		/// <param name="transactionGUID"></param>
		/// <param name="busyBody"></param>
		Pair undoMove(UserContext userContext, MoveManifest undoMoveManifest, string targetFolderReference, Guid transactionGUID, IBusyBodyItem busyBody, string[] folderReferencesToReturn, RepositoryReference[] itemReferencesToReturn, string undoTargetFolderReference);

		/// <summary>
		/// Unlock an item.  This is currently treated as a legacy worth.
		/// </summary>
		/// <param name="userContext"></param>
		/// <param name="repoReferences"></param>
		/// <param name="reportConflict"></param>
		/// <returns></returns>
		ItemThumbnail[] unlockItem( UserContext userContext, RepositoryReference[] repoReferences, bool reportConflict );

		/// <summary>
		/// Update an item to the most current I-data and A-data available. 
		/// Clear its unsaved flag, increment the RVR, archive a version, and change lock state
		/// </summary>
		/// <param name="userContext"></param>
		/// <param name="repoReference"></param>
		/// <param name="serializedWorkspace"></param>
		/// <param name="comment"></param>
		/// <param name="overwriteVersion"></param>
		/// <param name="includeHistory"></param>
		ItemThumbnail updateItem( UserContext userContext, RepositoryReference repoReference, ISerializedWorkspace serializedWorkspace, string comment, bool overwriteVersion, bool includeHistory );

		/// <summary>
		/// Update an item to the most current I-data and A-data available to update a specific version. 
		/// Clear its unsaved flag, increment the RVR, archive a version, and change lock state
		/// </summary>
		/// <param name="userContext"></param>
		/// <param name="repoReference"></param>
		/// <param name="serializedWorkspace"></param>
		/// <param name="comment"></param>
		/// <param name="versionNumber"></param>
		/// <param name="includeHistory"></param>
		ItemThumbnail updateItem( UserContext userContext, RepositoryReference repoReference, ISerializedWorkspace serializedWorkspace, string comment, int versionNumber, bool includeHistory );

		/// <summary>
		/// Find all RVRs that this version uses
		/// </summary>
		/// <param name="userContext"></param>
		/// <param name="inputRvr"></param>
		/// <param name="externalAppID">PDM application doing the search </param>
		/// <param name="currentVersionOnly"></param>
		/// <param name="handleNatively"></param>
		/// <returns></returns>
		Sequence whereUsed(UserContext userContext, RepositoryVersionReference inputRvr, int externalAppID, bool currentVersionOnly, bool handleNatively);

		/// <summary>
		/// Determine if an item is locked.
		/// </summary>
		/// <param name="userContext"></param>
		/// <param name="repoReference"></param>
		bool isLocked(UserContext userContext, RepositoryReference repoReference);

		/// <summary>
		/// Get parameter data (the cached parameter values) for an assembly or part from file.
		/// </summary>
		/// <param name="designRvr">The RVR with the cached parameter data.</param>

		Pair getCachedParameterDataFromFile(RepositoryVersionReference designRvr);
	}
}
