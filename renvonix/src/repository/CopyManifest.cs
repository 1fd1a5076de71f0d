using System;
using System.Collections;
using System.Diagnostics;

using com.objectspace.jgl;

namespace com.renvonix.repository
{
	/// <summary> Represents a list of references that need to be resolved during an asynchronous
	/// local and network copy.
	/// 
	/// </summary>
	[Serializable]
	public class CopyManifest
	{
		private HashMap loadedSelectedFolders;
		private HashMap unloadedSelectedFolders;
		
		private HashMap loadedSelectedItems;
		private HashMap unloadedSelectedItems;
		
		private HashMap loadedChildItems;
		private HashMap unloadedChildItems;
		
		private HashMap loadedConstItems;
		private HashMap unloadedConstItems;
		
		private HashMap tempLocations;
		private SList subfolders;
		private SList unavailableSelectedFolders;
		private SList unavailableSelectedItems;
		private SList unavailableItems;
		
		private long totalTransferSizeInBytes;
		
		/// <summary> Gets the list of selected folders that are moving or copying that came from the
		/// server and are unavailable for the transfer.
		/// 
		/// </summary>
		/// <returns> The list of folder references
		/// </returns>
		public virtual Sequence UnavailableSelectedFolders
		{
			get
			{
				return this.unavailableSelectedFolders;
			}
			
		}
		/// <summary> Gets the list of selected items that are moving or copying that came from the
		/// server and are unavailable for the transfer.
		/// 
		/// </summary>
		/// <returns> The list of item references
		/// </returns>
		public virtual Sequence UnavailableSelectedItems
		{
			get
			{
				return this.unavailableSelectedItems;
			}
			
		}
		/// <summary> Gets the list of non-selected items that are moving or copying that came from the
		/// server and are unavailable for the transfer.  Not including const items.
		/// 
		/// </summary>
		/// <returns> The list of item references
		/// </returns>
		public virtual Sequence UnavailableItems
		{
			get
			{
				return this.unavailableItems;
			}
			
		}
		/// <summary> Gets the list of items that were previously loaded and are waiting to performed
		/// the actual copy or move operation
		/// 
		/// </summary>
		/// <returns> The list of items
		/// </returns>
		public virtual Sequence AllLoadedItems
		{
			get
			{
				// A new list is built on each call. It holds key/value pairs, reference and path,
				// for child, selected and const items, in that order.
				SList allLoadedItems = new SList();
				
				ForwardIterator iter = this.loadedChildItems.start();
				while (iter.atEnd() == false)
				{
					allLoadedItems.add(((Pair) iter.nextElement()));
				}
				iter = this.loadedSelectedItems.start();
				while (iter.atEnd() == false)
				{
					allLoadedItems.add(((Pair) iter.nextElement()));
				}
				iter = this.loadedConstItems.start();
				while (iter.atEnd() == false)
				{
					allLoadedItems.add(((Pair) iter.nextElement()));
				}
				return allLoadedItems;
			}
			
		}
		/// <summary> Gets the list of subfolders that need to be created and exist in all target
		/// repositories.  These strings are path references in the form "/mydir/mysubdir".
		/// 
		/// </summary>
		/// <returns> The list of subfolders
		/// </returns>
		public virtual Sequence Subfolders
		{
			get
			{
				return this.subfolders;
			}
			
		}
		/// <summary> Gets all temporary repository identifiers that have been added to
		/// this manifest
		/// 
		/// </summary>
		/// <returns> The list of temporary repository identifiers in the manifest
		/// 
		/// </returns>
		public virtual System.Collections.IEnumerator TempRepositoryIdentifiers
		{
			get
			{
				// This enumerates the live keys of the map, so changing temp locations while
				// enumerating is not supported.
				return this.tempLocations.keys();
			}
			
		}
		/// <summary> Gets the total total transfer size in bytes of the items in the copy manifest.
		/// 
		/// </summary>
		/// <returns> The total size in bytes
		/// </returns>
		public virtual long TotalTransferSizeInBytes
		{
			get
			{
				return this.totalTransferSizeInBytes;
			}
			
		}
		/// <summary> Gets all unresolved folders from the "selected" collection that need to be
		/// resolved.
		/// 
		/// </summary>
		/// <returns> The folder reference / temp location pairs that need to be resolved from the server 
		/// </returns>
		public virtual Sequence UnloadedFolders
		{
			get
			{
				// Only selected folders are listed. Child items and const items are not included.
				SList unloadedFolders = new SList();
				
				ForwardIterator iter = this.unloadedSelectedFolders.start();
				while (iter.atEnd() == false)
				{
					unloadedFolders.add(iter.nextElement());
				}
				return unloadedFolders;
			}
			
		}
		/// <summary> Gets a list of repository references that have unresolved folder or item
		/// references that need to be resolved either in the same server or across
		/// servers
		/// 
		/// </summary>
		/// <returns> The list of repository references (server identifiers)
		/// </returns>
		public virtual Sequence UnloadedRepositoryIdentifiers
		{
			get
			{
				SList unloadedRepositoryIdentifiers = new SList();
				
				// The keys of the folder map are reference strings, so they are parsed. The item
				// maps are keyed by RepositoryReference.
				System.Collections.IEnumerator iter = this.unloadedSelectedFolders.keys();
				while (iter.MoveNext())
				{
					RepositoryIdentifier next = new ReferenceParser(((System.String) iter.Current)).RepositoryIdentifier;
					// A linear contains check keeps each repository once, in first-seen order:
					// folders, then child, selected and const items.
					if (!unloadedRepositoryIdentifiers.contains(next))
					{
						unloadedRepositoryIdentifiers.add(next);
					}
				}
				iter = this.unloadedChildItems.keys();
				while (iter.MoveNext())
				{
					RepositoryIdentifier next = ((RepositoryReference) iter.Current).RepositoryIdentifier;
					if (!unloadedRepositoryIdentifiers.contains(next))
					{
						unloadedRepositoryIdentifiers.add(next);
					}
				}
				iter = this.unloadedSelectedItems.keys();
				while (iter.MoveNext())
				{
					RepositoryIdentifier next = ((RepositoryReference) iter.Current).RepositoryIdentifier;
					if (!unloadedRepositoryIdentifiers.contains(next))
					{
						unloadedRepositoryIdentifiers.add(next);
					}
				}
				iter = this.unloadedConstItems.keys();
				while (iter.MoveNext())
				{
					RepositoryIdentifier next = ((RepositoryReference) iter.Current).RepositoryIdentifier;
					if (!unloadedRepositoryIdentifiers.contains(next))
					{
						unloadedRepositoryIdentifiers.add(next);
					}
				}
				return unloadedRepositoryIdentifiers;
			}
			
		}
		/// <summary> Gets a value indicating if this manifest is complete.  Meaning all the selected
		/// folders and all children items have been resolved.
		/// 
		/// </summary>
		/// <returns> True if the manifest is complete
		/// </returns>
		public virtual bool Complete
		{
			get
			{
				// Unavailable references do not block completion, because they are removed from
				// the unloaded maps when marked.
				return (this.unloadedSelectedFolders.size() == 0) && (this.unloadedSelectedItems.size() == 0) && (this.unloadedChildItems.size() == 0) && (this.unloadedConstItems.size() == 0);
			}
			
		}
		
		/// <summary> Empty Manifest</summary>
		private CopyManifest()
		{
			this.loadedSelectedFolders = new HashMap();
			this.unloadedSelectedFolders = new HashMap();
			
			this.loadedSelectedItems = new HashMap();
			this.unloadedSelectedItems = new HashMap();
			
			this.loadedChildItems = new HashMap();
			this.unloadedChildItems = new HashMap();
			
			this.loadedConstItems = new HashMap();
			this.unloadedConstItems = new HashMap();
			
			this.tempLocations = new HashMap();
			this.subfolders = new SList();
			this.unavailableSelectedFolders = new SList();
			this.unavailableSelectedItems = new SList();
			this.unavailableItems = new SList();
		}
		
		/// <summary> Create a manifest from a list of folder references</summary>
		public CopyManifest(System.String[] folderReferences, RepositoryReference[] itemReferences) : this()
		{
			// Every selected reference starts out unloaded with the same initial location value.
			// Duplicate references collapse into one map entry.
			System.String tempRepositoryLocation = ""; //$NON-NLS-1$
			
			// Null arrays are not accepted, because Length is read directly.
			for (int i = 0; i < folderReferences.Length; i++)
			{
				this.unloadedSelectedFolders.put(folderReferences[i], tempRepositoryLocation);
			}
			for (int i = 0; i < itemReferences.Length; i++)
			{
				this.unloadedSelectedItems.put(itemReferences[i], tempRepositoryLocation);
			}
		}
		
		/// <summary> Create a manifest from a list of folder references</summary>
		private CopyManifest(Sequence selectedFolderPairs, Sequence selectedItemPairs, Sequence constItemPairs) : this()
		{
			ForwardIterator iter = selectedFolderPairs.start();
			while (iter.atEnd() == false)
			{
				Pair thePair = (Pair) iter.nextElement();
				this.unloadedSelectedFolders.put(thePair.first, thePair.second);
			}
			iter = selectedItemPairs.start();
			while (iter.atEnd() == false)
			{
				Pair thePair = (Pair) iter.nextElement();
				this.unloadedSelectedItems.put(thePair.first, thePair.second);
			}
			iter = constItemPairs.start();
			while (iter.atEnd() == false)
			{
				Pair thePair = (Pair) iter.nextElement();
				// A reference given both as selected and as const is kept only as selected.
				if (this.unloadedSelectedItems.get(thePair.first) == null)
				{
					this.unloadedConstItems.put(thePair.first, thePair.second);
				}
			}
		}
		
		/// <summary> Sets that a folder reference with the provided temp folder path has been loaded
		/// 
		/// </summary>
		/// <param name="folderReference">the folder reference of the folder
		/// </param>
		/// <param name="folderPath">      the local folder path
		/// </param>
		public virtual void  addLoadedFolder(System.String folderReference, System.String folderPath)
		{
			this.unloadedSelectedFolders.remove(folderReference);
			this.loadedSelectedFolders.put(folderReference, folderPath);
		}
		
		/// <summary> Sets that an item reference with the provided temp folder path has been loaded.
		/// Does not add it as an unavailable item when it is already marked as
		/// unavailable
		/// 
		/// </summary>
		/// <param name="reference">The item reference for the item
		/// </param>
		/// <param name="folderPath">Path to where the item file was written, becomes associated
		/// with this reference 
		/// </param>
		public virtual void  addLoadedChildItem(RepositoryReference reference, System.String folderPath)
		{
			// A reference already marked unavailable is never revived by a later load report, so
			// unavailability wins regardless of arrival order.
			if (!this.unavailableItems.contains(reference) && !this.unavailableSelectedItems.contains(reference))
			{
				// Only the first report for a child item counts, and later reports with a
				// different path are ignored.
				if (this.loadedChildItems.get(reference) == null)
				{
					// An existing temp path from a selected or unloaded entry is kept over
					// folderPath. A const entry is removed but its path is not kept, so folderPath
					// is used in that case.
					System.Object pathLocation = null;
					if (this.unloadedChildItems.get(reference) != null)
					{
						pathLocation = this.unloadedChildItems.remove(reference);
					}
					else if (this.loadedSelectedItems.get(reference) != null)
					{
						pathLocation = this.loadedSelectedItems.remove(reference);
					}
					else if (this.unloadedSelectedItems.get(reference) != null)
					{
						pathLocation = this.unloadedSelectedItems.remove(reference);
					}
					else if (this.loadedConstItems.get(reference) != null)
					{
						this.loadedConstItems.remove(reference);
					}
					else if (this.unloadedConstItems.get(reference) != null)
					{
						this.unloadedConstItems.remove(reference);
					}
					// The item ends up in exactly one loaded or unloaded map, here as a child
					// item.
					this.loadedChildItems.put(reference, pathLocation != null?pathLocation:folderPath);
				}
			}
		}
		
		/// <summary> Sets that an item reference with the provided temp folder path has been loaded.
		/// Does not add it as an unavailable item when it is already marked as
		/// unavailable
		/// 
		/// </summary>
		/// <param name="reference">The item reference for the item
		/// </param>
		/// <param name="folderPath">Path to where the item file was written, becomes associated
		/// with this reference 
		/// </param>
		public virtual void  addLoadedConstItem(RepositoryReference reference, System.String folderPath)
		{
			if (!this.unavailableItems.contains(reference) && !this.unavailableSelectedItems.contains(reference))
			{
				// check for previously loaded child item ( a child item doesn't have precedence over a const item,
				// but updating where the resolved temp path is may be more efficient? ) - ignore file like Const Item
				if (this.loadedChildItems.get(reference) != null)
				{
					return ;
				}
				if (this.unloadedChildItems.get(reference) != null)
				{
					System.Object temp = this.unloadedChildItems.remove(reference);
					this.loadedChildItems.put(reference, temp);
					return ;
				}
				
				// check for previously loaded selected item ( a selected item does have precedence over a const item,
				// but updating where the resolved temp path is may be more efficient? ) - ignore file like Const Item
				if (this.loadedSelectedItems.get(reference) != null)
				{
					return ;
				}
				if (this.unloadedSelectedItems.get(reference) != null)
				{
					System.Object temp = this.unloadedSelectedItems.remove(reference);
					this.loadedSelectedItems.put(reference, temp);
					return ;
				}
				
				if (this.loadedConstItems.get(reference) != null)
				{
					return ;
				}
				if (this.unloadedConstItems.get(reference) != null)
				{
					System.Object temp = this.unloadedConstItems.remove(reference);
					this.loadedConstItems.put(reference, temp);
					return ;
				}
				
				// This is reached only when the reference is in none of the six maps, so
				// folderPath is used as given.
				this.loadedConstItems.put(reference, folderPath);
			}
		}
		
		/// <summary> Adds a subfolder local path to the manifest.  Will not add the same
		/// "subfolder" more than once.
		/// 
		/// </summary>
		/// <param name="subfolder">The subfolder to add
		/// </param>
		public virtual void  addSubfolder(System.String subfolder)
		{
			// The linear contains check keeps the list free of duplicates in insertion order, and
			// combine depends on this.
			if (!this.subfolders.contains(subfolder))
			{
				this.subfolders.add(subfolder);
			}
		}
		
		/// <summary> Adds a size to the overall manifest size
		/// 
		/// </summary>
		/// <param name="sizeToAddInBytes">The size of the stream item to add to
		/// the total transfer size
		/// </param>
		public virtual void  addToTransferSize(long sizeToAddInBytes)
		{
			// There is no overflow or sign check. Negative sizes reduce the total.
			this.totalTransferSizeInBytes += sizeToAddInBytes;
		}
		
		/// <summary> Sets that an item reference with the provided temp folder path has been loaded.
		/// Does not add it as an unavailable item when it is already marked as
		/// unavailable
		/// 
		/// </summary>
		/// <param name="reference">The item reference for the item
		/// </param>
		/// <param name="folderPath">Path to where the item file was written, becomes associated
		/// with this reference 
		/// </param>
		public virtual void  addUnloadedConstItem(RepositoryReference reference, System.String folderPath)
		{
			// An unloaded const item is recorded only when the reference is unknown to every map,
			// so it never overrides an existing entry or its path.
			if (!this.unavailableItems.contains(reference) && !this.unavailableSelectedItems.contains(reference))
			{
				// check for previously loaded child item ( a child item doesn't have precedence over a const item,
				// but updating where the resolved temp path is may be more efficient? ) - ignore file like Const Item
				if (this.loadedChildItems.get(reference) != null)
				{
					return ;
				}
				if (this.unloadedChildItems.get(reference) != null)
				{
					return ;
				}
				
				// check for previously loaded selected item ( a selected item does have precedence over a const item,
				// but updating where the resolved temp path is may be more efficient? ) - ignore file like Const Item
				if (this.loadedSelectedItems.get(reference) != null)
				{
					return ;
				}
				if (this.unloadedSelectedItems.get(reference) != null)
				{
					return ;
				}
				
				if (this.loadedConstItems.get(reference) != null)
				{
					return ;
				}
				if (this.unloadedConstItems.get(reference) != null)
				{
					return ;
				}
				
				this.unloadedConstItems.put(reference, folderPath);
			}
		}
		
		/// <summary> Sets a folder reference to unavailable.  It will not be copied or moved.
		/// 
		/// </summary>
		/// <param name="folderReference">the folder reference of the folder to set as unavailable
		/// </param>
		public virtual void  addUnavailableFolder(System.String folderReference)
		{
			// Unknown folder references are ignored, unlike unknown items, so an unavailable
			// folder is recorded only if this manifest selected it.
			if (this.loadedSelectedFolders.get(folderReference) != null)
			{
				this.loadedSelectedFolders.remove(folderReference);
				addToUnavailableSelectedFolder(folderReference);
			}
			else if (this.unloadedSelectedFolders.get(folderReference) != null)
			{
				this.unloadedSelectedFolders.remove(folderReference);
				addToUnavailableSelectedFolder(folderReference);
			}
		}
		
		/// <summary> Sets an item reference to unavailable.  It will not be copied or moved.
		/// 
		/// </summary>
		/// <param name="reference">The item reference of item to set as unavailable
		/// </param>
		public virtual void  addUnavailableItem(RepositoryReference reference)
		{
			// Selected items go to the selected unavailable list and const or unknown items go to
			// the general one. Child items are only dropped.
			if (this.loadedSelectedItems.get(reference) != null)
			{
				this.loadedSelectedItems.remove(reference);
				addToUnavailableSelectedItems(reference);
			}
			else if (this.unloadedSelectedItems.get(reference) != null)
			{
				this.unloadedSelectedItems.remove(reference);
				addToUnavailableSelectedItems(reference);
			}
			else if (this.loadedChildItems.get(reference) != null)
			{
				this.loadedChildItems.remove(reference);
				// no need to add to unavailable list, when unavailable selected item(s) are removed they'll be added 
			}
			else if (this.unloadedChildItems.get(reference) != null)
			{
				this.unloadedChildItems.remove(reference);
				// no need to add to unavailable list, when unavailable selected item(s) are removed they'll be added
			}
			else if (this.loadedConstItems.get(reference) != null)
			{
				this.loadedConstItems.remove(reference);
				addToUnavailableItems(reference);
			}
			else if (this.unloadedConstItems.get(reference) != null)
			{
				this.unloadedConstItems.remove(reference);
				addToUnavailableItems(reference);
			}
			else
			{
				addToUnavailableItems(reference);
			}
		}
		
		/// <summary> Checks for naming conflicts
		/// 
		/// </summary>
		/// <returns> The path where naming conflict were detected
		/// </returns>
		public virtual Sequence checkForNameConflicts()
		{
			// The map is keyed by folder path, then by item name plus type, and holds the
			// references that share both.
			HashMap folderPathToItemNameMap = new HashMap();
			
			addItemsToConflictMap(this.loadedSelectedItems, folderPathToItemNameMap);
			addItemsToConflictMap(this.unloadedSelectedItems, folderPathToItemNameMap);
			addItemsToConflictMap(this.loadedChildItems, folderPathToItemNameMap);
			addItemsToConflictMap(this.unloadedChildItems, folderPathToItemNameMap);
			addItemsToConflictMap(this.loadedConstItems, folderPathToItemNameMap);
			addItemsToConflictMap(this.unloadedConstItems, folderPathToItemNameMap);
			
			ForwardIterator folderIter = folderPathToItemNameMap.start();
			while (folderIter.atEnd() == false)
			{
				HashMap itemsInFolder = (HashMap) ((Pair) folderIter.nextElement()).second;
				ForwardIterator iter = itemsInFolder.start();
				while (iter.atEnd() == false)
				{
					Sequence references = (Sequence) ((Pair) iter.nextElement()).second;
					// Only the first clashing group found is returned, and which one depends on
					// hash map iteration order. Null means no clashes.
					if (references.size() > 1)
					{
						return references;
					}
				}
			}
			return null;
		}
		
		/// <summary> this objects absorbs that object, that object still exists unchanged.</summary>
		public virtual void  combine(CopyManifest thatManifest)
		{
			// combine the Loaded Folders
			ForwardIterator iter = thatManifest.loadedSelectedFolders.start();
			while (iter.atEnd() == false)
			{
				// add the path for the loaded folder
				Pair item = (Pair) iter.nextElement();
				
				// add the folder to the loaded list ( remove from unloaded list when found there )
				this.addLoadedFolder((System.String) item.first, (System.String) item.second);
			}
			
			// combine the Loaded Child Items
			iter = thatManifest.loadedChildItems.start();
			while (iter.atEnd() == false)
			{
				// get the items path and add the item
				Pair item = (Pair) iter.nextElement();
				// Going through addLoadedChildItem moves a matching unloaded entry here to loaded
				// and keeps this manifest's existing path.
				this.addLoadedChildItem((RepositoryReference) item.first, (System.String) item.second);
			}
			
			// combine the Loaded Selected Items
			iter = thatManifest.loadedSelectedItems.start();
			while (iter.atEnd() == false)
			{
				// get the items path
				Pair item = (Pair) iter.nextElement();
				
				RepositoryReference itemRef = (RepositoryReference) item.first;
				
				// first see if this item is currently in "Unloaded Child Items" if so move it
				if (this.unloadedChildItems.get(itemRef) != null)
				{
					System.Object path = this.unloadedChildItems.remove(itemRef);
					this.loadedChildItems.put(itemRef, path);
				}
				else
				{
					// see if we already have it loaded, then we can just skip this reference
					if (this.loadedChildItems.get(itemRef) == null)
					{
						System.Object path = null;
						if (this.unloadedSelectedItems.get(itemRef) != null)
						{
							path = this.unloadedSelectedItems.remove(itemRef);
						}
						// When this manifest already has the item as loaded and selected, its own
						// path is kept.
						if (this.loadedSelectedItems.get(itemRef) == null)
						{
							this.loadedSelectedItems.put(item.first, path != null?path:item.second);
						}
					}
				}
			}
			
			// combine the Loaded Const Items
			iter = thatManifest.loadedConstItems.start();
			while (iter.atEnd() == false)
			{
				// get the items path and add the item
				Pair item = (Pair) iter.nextElement();
				// Const items are merged after child and selected items, so the precedence checks
				// in addLoadedConstItem see the merged state.
				this.addLoadedConstItem((RepositoryReference) item.first, (System.String) item.second);
			}
			
			// combine the UnLoaded Const Items
			iter = thatManifest.unloadedConstItems.start();
			while (iter.atEnd() == false)
			{
				// get the items path and add the item
				Pair item = (Pair) iter.nextElement();
				this.addUnloadedConstItem((RepositoryReference) item.first, (System.String) item.second);
			}
			
			// combine the temp repository identifiers
			iter = thatManifest.tempLocations.start();
			while (iter.atEnd() == false)
			{
				Pair item = (Pair) iter.nextElement();
				RepositoryIdentifier identifier = (RepositoryIdentifier) item.first;
				// This manifest's own temp location wins, so each repository keeps a single temp
				// location.
				if (this.tempLocations.get(identifier) == null)
				{
					this.tempLocations.put(item.first, item.second);
				}
			}
			
			// combine the subfolders
			iter = thatManifest.subfolders.start();
			while (iter.atEnd() == false)
			{
				// get the subfolder and add it
				System.String folder = (System.String) iter.nextElement();
				this.addSubfolder(folder);
			}
			
			// combine the unavailable selected folders
			iter = thatManifest.unavailableSelectedFolders.start();
			while (iter.atEnd() == false)
			{
				// get the folder reference and add it
				System.String folderReference = (System.String) iter.nextElement();
				this.addUnavailableFolder(folderReference);
			}
			
			// combine the unavailable selected items
			iter = thatManifest.unavailableSelectedItems.start();
			while (iter.atEnd() == false)
			{
				// get the items and add them
				RepositoryReference itemRef = (RepositoryReference) iter.nextElement();
				this.addUnavailableItem(itemRef);
			}
			
			// combine the unavailable items
			iter = thatManifest.unavailableItems.start();
			while (iter.atEnd() == false)
			{
				// get the items and add them
				RepositoryReference itemRef = (RepositoryReference) iter.nextElement();
				this.addUnavailableItem(itemRef);
			}
			
			// combine the transfer size
			this.totalTransferSizeInBytes += thatManifest.totalTransferSizeInBytes;
		}
		
		/// <summary> Absorbs the unloaded references from another manifest into this manifest
		/// as unavailable
		/// 
		/// </summary>
		/// <param name="thatManifest">The manifest to combine from
		/// </param>
		public virtual void  combineAsUnavailable(CopyManifest thatManifest)
		{
			//combine the Unloaded Folders as unavailable
			ForwardIterator iter = thatManifest.unloadedSelectedFolders.start();
			while (iter.atEnd() == false)
			{
				System.String folderReference = (System.String) ((Pair) iter.nextElement()).first;
				this.addUnavailableFolder(folderReference);
			}
			
			//combine the Unloaded Items as unavailable
			iter = thatManifest.unloadedSelectedItems.start();
			while (iter.atEnd() == false)
			{
				RepositoryReference itemRef = (RepositoryReference) ((Pair) iter.nextElement()).first;
				this.addUnavailableItem(itemRef);
			}
			
			//combine the Unloaded Const Items as unavailable
			iter = thatManifest.unloadedConstItems.start();
			while (iter.atEnd() == false)
			{
				RepositoryReference itemRef = (RepositoryReference) ((Pair) iter.nextElement()).first;
				this.addUnavailableItem(itemRef);
			}
		}
		
		/// <summary> Returns a list of loaded folder pairs key/value with matching reference repository.</summary>
		public virtual Sequence getLoadedFoldersForLocalCopy(RepositoryIdentifier identifier)
		{
			SList result = new SList();
			// This matches the repository parsed from each folder reference string against the
			// identifier.
			ForwardIterator iter = this.loadedSelectedFolders.start();
			while (iter.atEnd() == false)
			{
				Pair item = (Pair) iter.nextElement();
				
				ReferenceParser parser = new ReferenceParser((System.String) item.first);
				if (parser.RepositoryIdentifier.Equals(identifier))
				{
					result.add(item);
				}
			}
			return result;
		}
		
		/// <summary> Gets a list of loaded items key/value pairs that are loaded in this manifest
		/// and are local to the repository
		/// 
		/// </summary>
		/// <param name="identifier">The repository for the items that shouldn't be returned in the list
		/// </param>
		/// <returns> The list of item pairs (RepositoryReference/ Path)
		/// </returns>
		public virtual Sequence getLoadedItemsForLocalCopy(RepositoryIdentifier identifier)
		{
			SList result = new SList();
			// Only selected and const items from the given repository are returned. Child items
			// are not included here.
			ForwardIterator iter = this.loadedSelectedItems.start();
			while (iter.atEnd() == false)
			{
				Pair item = (Pair) iter.nextElement();
				
				RepositoryReference reference = (RepositoryReference) item.first;
				RepositoryIdentifier itemRepositoryIdentifier = reference.RepositoryIdentifier;
				if (identifier.Equals(itemRepositoryIdentifier))
				{
					result.add(item);
				}
			}
			iter = this.loadedConstItems.start();
			while (iter.atEnd() == false)
			{
				Pair item = (Pair) iter.nextElement();
				
				RepositoryReference reference = (RepositoryReference) item.first;
				RepositoryIdentifier itemRepositoryIdentifier = reference.RepositoryIdentifier;
				if (identifier.Equals(itemRepositoryIdentifier))
				{
					result.add(item);
				}
			}
			return result;
		}
		
		/// <summary> Gets a list of loaded items key/value pairs that are loaded in this manifest
		/// and are remote to the repository identified by the provided repository identifier
		/// 
		/// </summary>
		/// <param name="identifier">The repository for the items that shouldn't be returned in the list
		/// </param>
		/// <returns> The list of item pairs (RepositoryReference/ Path)
		/// </returns>
		public virtual Sequence getLoadedItemsRemoteTo(RepositoryIdentifier identifier)
		{
			SList result = new SList();
			// Child, selected and const items whose repository differs from the identifier are
			// returned, in that order.
			ForwardIterator iter = this.loadedChildItems.start();
			while (iter.atEnd() == false)
			{
				Pair item = (Pair) iter.nextElement();
				
				RepositoryReference reference = (RepositoryReference) item.first;
				RepositoryIdentifier itemRepositoryIdentifier = reference.RepositoryIdentifier;
				if (!identifier.Equals(itemRepositoryIdentifier))
				{
					result.add(item);
				}
			}
			iter = this.loadedSelectedItems.start();
			while (iter.atEnd() == false)
			{
				Pair item = (Pair) iter.nextElement();
				
				RepositoryReference reference = (RepositoryReference) item.first;
				RepositoryIdentifier itemRepositoryIdentifier = reference.RepositoryIdentifier;
				if (!identifier.Equals(itemRepositoryIdentifier))
				{
					result.add(item);
				}
			}
			iter = this.loadedConstItems.start();
			while (iter.atEnd() == false)
			{
				Pair item = (Pair) iter.nextElement();
				
				RepositoryReference reference = (RepositoryReference) item.first;
				RepositoryIdentifier itemRepositoryIdentifier = reference.RepositoryIdentifier;
				if (!identifier.Equals(itemRepositoryIdentifier))
				{
					result.add(item);
				}
			}
			return result;
		}
		
		/// <summary> Gets a copy manifest for a specific repository identifier.  The repository identifier can
		/// be a null repository identifier where the manifest is specific repository and local references. NOTE:
		/// This manifest does NOT know what repository a list of local folders belong to.
		/// 
		/// </summary>
		/// <param name="identifier">The RepositoryIdentifier for the manifest (This can be a null repository identifier)
		/// </param>
		/// <returns> The CopyManifest containing all loaded and unloaded items for a repository identifier
		/// </returns>
		public virtual CopyManifest getManifestForRepo(RepositoryIdentifier identifier)
		{
			// The result holds only the unloaded selected folders, selected items and const items
			// that match the identifier. Loaded entries, child items, subfolders, unavailable
			// lists and the size are not carried over.
			SList unloadedFolders = new SList();
			SList unloadedItems = new SList();
			SList unloadedConstItems = new SList();
			
			// create a list of all unloaded folders for the repository identifier
			ForwardIterator iter = this.unloadedSelectedFolders.start();
			while (iter.atEnd() == false)
			{
				Pair item = (Pair) iter.nextElement();
				
				ReferenceParser parser = new ReferenceParser((System.String) item.first);
				// Folder references are strings, so the repository is taken from the parsed
				// reference.
				if (parser.RepositoryIdentifier.Equals(identifier))
				{
					unloadedFolders.add(item);
				}
			}
			
			// create a list of all unloaded selected items for the repository identifier
			iter = this.unloadedSelectedItems.start();
			while (iter.atEnd() == false)
			{
				Pair item = (Pair) iter.nextElement();
				
				RepositoryReference itemRef = (RepositoryReference) item.first;
				if (itemRef.RepositoryIdentifier.Equals(identifier))
				{
					unloadedItems.add(item);
				}
			}
			
			// create a list of all unloaded const items for the repository identifier
			iter = this.unloadedConstItems.start();
			while (iter.atEnd() == false)
			{
				Pair item = (Pair) iter.nextElement();
				
				RepositoryReference itemRef = (RepositoryReference) item.first;
				if (itemRef.RepositoryIdentifier.Equals(identifier))
				{
					unloadedConstItems.add(item);
				}
			}
			
			// The private constructor drops const items that are also selected, keeping selected
			// precedence in the sub-manifest.
			CopyManifest result = new CopyManifest(unloadedFolders, unloadedItems, unloadedConstItems);
			// The temp location is passed on so work for the same repository reuses one location.
			System.String tempLocation = (System.String) this.tempLocations.get(identifier);
			if (tempLocation != null)
			{
				result.setTempLocationForRepo(identifier, tempLocation);
			}
			return result;
		}
		
		/// <summary> Gets the temp repository location for the provided repository identifier.  If the location
		/// is null it means the location hasn't been determined for this target repository yet.
		/// 
		/// </summary>
		/// <param name="identifier">the repository identifier
		/// </param>
		/// <returns> The location, null if it doesn't exist
		/// </returns>
		public virtual System.String getTempLocationForRepo(RepositoryIdentifier identifier)
		{
			return (System.String) this.tempLocations.get(identifier);
		}
		
		/// <summary> Gets the unloaded non-child items for a specific repository</summary>
		public virtual Sequence getUnloadedNonChildItemsForRepo(RepositoryIdentifier identifier)
		{
			SList result = new SList();
			// Items from the given repository are returned, selected ones first and then const
			// ones.
			ForwardIterator iter = this.unloadedSelectedItems.start();
			while (iter.atEnd() == false)
			{
				Pair item = (Pair) iter.nextElement();
				
				RepositoryReference reference = (RepositoryReference) item.first;
				if (reference.RepositoryIdentifier.Equals(identifier))
				{
					result.add(item);
				}
			}
			iter = this.unloadedConstItems.start();
			while (iter.atEnd() == false)
			{
				Pair item = (Pair) iter.nextElement();
				
				RepositoryReference reference = (RepositoryReference) item.first;
				if (reference.RepositoryIdentifier.Equals(identifier))
				{
					result.add(item);
				}
			}
			return result;
		}
		
		/// <summary> Removes the item from the manifest.</summary>
		public virtual void  removeLoadedItem(RepositoryReference reference)
		{
			// Only the first loaded map that holds the reference is changed. Unloaded entries and
			// the unavailable lists stay as they are.
			if (this.loadedSelectedItems.get(reference) != null)
			{
				this.loadedSelectedItems.remove(reference);
			}
			else if (this.loadedChildItems.get(reference) != null)
			{
				this.loadedChildItems.remove(reference);
			}
			else if (this.loadedConstItems.get(reference) != null)
			{
				this.loadedConstItems.remove(reference);
			}
		}
		
		/// <summary> Sets the temporary location for the repository, when this has already
		/// happened with another source manifest and this manifest needs to be clued
		/// of that same location. Prevents creating a second temp location for the
		/// same repository.
		/// 
		/// </summary>
		/// <param name="identifier">The repository identifier
		/// </param>
		/// <param name="tempLocation">The temp location to associate with the repository identifier
		/// </param>
		public virtual void  setTempLocationForRepo(RepositoryIdentifier identifier, System.String tempLocation)
		{
			// This overwrites any existing location for the repository, unlike combine, which
			// keeps the first one.
			this.tempLocations.put(identifier, tempLocation);
		}
		
		/// <summary> Updates a reference, which allows it to be used after a simple rename.  Thus some
		/// references (key) having the same value (value) in the map, even though the key value has
		/// changed from one key to another key.
		/// 
		/// </summary>
		/// <param name="updatedReference"> the new updated reference name
		/// </param>
		public virtual void  updateReference(RepositoryReference updatedReference)
		{
			// The entry is removed and put back so the map key becomes the object passed in, which
			// is equal to the old key, while the path is kept. Only loaded const items are
			// re-keyed.
			System.Object tmpItem = this.loadedConstItems.get(updatedReference);
			if (tmpItem != null)
			{
				this.loadedConstItems.remove(updatedReference);
				this.loadedConstItems.put(updatedReference, tmpItem);
			}
		}
		
		/// <summary> Debug Tool print manifest to console</summary>
		public virtual void  print()
		{
			System.Console.Out.WriteLine("<--- COPY MANIFEST [BEGIN] --->");
			ForwardIterator iter = this.unloadedSelectedFolders.start();
			while (iter.atEnd() == false)
			{
				Pair item = (Pair) iter.nextElement();
				System.Console.Out.WriteLine("UNLoaded Folder key=" + (item.first) + " value=" + (item.second));
			}
			iter = this.loadedSelectedFolders.start();
			while (iter.atEnd() == false)
			{
				Pair item = (Pair) iter.nextElement();
				System.Console.Out.WriteLine("LOADED Folder key=" + (item.first) + " value=" + (item.second));
			}
			
			iter = this.unloadedChildItems.start();
			while (iter.atEnd() == false)
			{
				Pair item = (Pair) iter.nextElement();
				RepositoryReference reference = (RepositoryReference) item.first;
				System.Console.Out.WriteLine("UNLoaded Child Item key=" + reference.toDisplayString() + " value=" + (item.second));
			}
			iter = this.loadedChildItems.start();
			while (iter.atEnd() == false)
			{
				Pair item = (Pair) iter.nextElement();
				RepositoryReference reference = (RepositoryReference) item.first;
				System.Console.Out.WriteLine("LOADED Child Item key=" + reference.toDisplayString() + " value=" + (item.second));
			}
			
			iter = this.unloadedSelectedItems.start();
			while (iter.atEnd() == false)
			{
				Pair item = (Pair) iter.nextElement();
				RepositoryReference reference = (RepositoryReference) item.first;
				System.Console.Out.WriteLine("UNLoaded Selected Item key=" + reference.toDisplayString() + " value=" + (item.second));
			}
			iter = this.loadedSelectedItems.start();
			while (iter.atEnd() == false)
			{
				Pair item = (Pair) iter.nextElement();
				RepositoryReference reference = (RepositoryReference) item.first;
				System.Console.Out.WriteLine("LOADED Selected Item key=" + reference.toDisplayString() + " value=" + (item.second));
			}
			
			iter = this.unloadedConstItems.start();
			while (iter.atEnd() == false)
			{
				Pair item = (Pair) iter.nextElement();
				RepositoryReference reference = (RepositoryReference) item.first;
				System.Console.Out.WriteLine("UNLoaded Const Item key=" + reference.toDisplayString() + " value=" + (item.second));
			}
			iter = this.loadedConstItems.start();
			while (iter.atEnd() == false)
			{
				Pair item = (Pair) iter.nextElement();
				RepositoryReference reference = (RepositoryReference) item.first;
				System.Console.Out.WriteLine("LOADED Const Item key=" + reference.toDisplayString() + " value=" + (item.second));
			}
			
			iter = this.tempLocations.start();
			while (iter.atEnd() == false)
			{
				Pair item = (Pair) iter.nextElement();
				System.Console.Out.WriteLine("TEMP LOCATION key=" + (item.first) + " value=" + (item.second));
			}
			System.Console.Out.WriteLine("Transfer Size: " + totalTransferSizeInBytes);
			
			System.Console.Out.WriteLine("<--- COPY MANIFEST [END] --->");
		}
		
		/// <summary> Adds the items to a map sorted by folder path with the value being a map of item
		/// names with the value being a list of item references.
		/// 
		/// </summary>
		/// <param name="mapOfItems">The map of items to add to the conflict map
		/// </param>
		/// <param name="conflictMap">  The conflict map to add the items to
		/// </param>
		private void  addItemsToConflictMap(HashMap mapOfItems, HashMap conflictMap)
		{
			ForwardIterator iter = mapOfItems.start();
			while (iter.atEnd() == false)
			{
				Pair item = (Pair) iter.nextElement();
				RepositoryReference reference = (RepositoryReference) item.first;
				
				// use an unambiguous key to recognize item names (ItemName + type)
				System.String itemName = reference.ItemName + reference.ItemType.ToString();
				
				// The folder path is the map value, the temp or target path, so only items written
				// to the same path can clash.
				System.String folderPath = (System.String) item.second;
				HashMap itemsInFolder = (HashMap) conflictMap.get(folderPath);
				if (itemsInFolder == null)
				{
					itemsInFolder = new HashMap();
					conflictMap.put(folderPath, itemsInFolder);
				}
				Sequence referencesWithName = (Sequence) itemsInFolder.get(itemName);
				if (referencesWithName == null)
				{
					referencesWithName = new SList();
					itemsInFolder.put(itemName, referencesWithName);
				}
				referencesWithName.add(reference);
			}
		}
		
		/// <summary> Adds an item reference to a list that are not going to be moved or copied.</summary>
		private void  addToUnavailableItems(RepositoryReference reference)
		{
			// The linear contains checks in these helpers keep the unavailable lists free of
			// duplicates.
			if (!this.unavailableItems.contains(reference))
			{
				this.unavailableItems.add(reference);
			}
		}
		
		/// <summary> Adds a folder reference to a list that are not going to be copied or moved</summary>
		private void  addToUnavailableSelectedFolder(System.String folderReference)
		{
			if (!this.unavailableSelectedFolders.contains(folderReference))
			{
				this.unavailableSelectedFolders.add(folderReference);
			}
		}
		
		/// <summary> Adds an item reference to a list that are not going to be copied or moved.</summary>
		private void  addToUnavailableSelectedItems(RepositoryReference reference)
		{
			if (!this.unavailableSelectedItems.contains(reference))
			{
				this.unavailableSelectedItems.add(reference);
			}
		}
	}
}
