/*
 * Tracks a move of selected folders and items, which begin in the unloaded maps and leave them
 * through addLoadedFolder or addLoadedItem (into the loaded maps) or through addUnavailableFolder
 * or addUnavailableItem (into the unavailable lists). Complete turns true once both unloaded maps
 * are empty. getManifestForRepo splits off one repository's unloaded entries into a new manifest,
 * and combine merges another manifest's loaded entries, locks, subfolders, temp locations,
 * unavailable entries and size into this one. Folder keys are reference strings that
 * ReferenceParser maps to a RepositoryIdentifier, while item keys are RepositoryReference objects
 * that carry their identifier.
 */
using System;
using com.objectspace.jgl;
namespace com.renvonix.repository
{
	[Serializable]
	public class MoveManifest
	{
		//Organized this way so that we can move folders locally and then
		//remove them from the unloaded datastructure.
		private HashMap loadedSelectedFolders;
		/// <summary>
		/// Folder reference string to its data; the public constructor stores the empty string as
		/// the data.
		/// </summary>
		private HashMap unloadedSelectedFolders;
		//HashMap to < RepositoryReference, path >
		private HashMap loadedSelectedItems;
		/// <summary>
		/// Kept apart from the selected items: neither Complete nor addUnavailableItem reads or
		/// changes this map.
		/// </summary>
		private HashMap loadedChildItems; //children of loaded folders
		//HashMap to < RepositoryReference, path >
		private HashMap unloadedSelectedItems;
		/// <summary>
		/// Keyed by RepositoryIdentifier with a path string as value; combine never replaces an
		/// identifier that is already present.
		/// </summary>
		private HashMap tempLocations; //which temporary directory being used for each repo
		private SList subfolders; //<Pair(String, JSR)> note that we don't replace this when we load
		/// <summary>
		/// Folder reference strings; addUnavailableFolder keeps each one at most once.
		/// </summary>
		private SList unavailableFolders; //folders that don't exist
		private SList unavailableItems; //items that don't exist
		/// <summary>
		/// Grows through addToTransferSize and through combine, which adds the other manifest's
		/// total.
		/// </summary>
		private long totalTransferSizeInBytes;
		/// <summary>
		/// Folder reference string to lock; addLoadedFolderLock overwrites an existing entry, while
		/// combine keeps it.
		/// </summary>
		private HashMap folderLockMap;
		private HashMap itemLockMap; //<RepositoryReference, DataSource>
		
		/// <returns>
		/// a Sequence containing the pairs of all the loaded items and their paths
		/// </returns>
		public virtual Sequence AllLoadedItems
		{
			get
			{
				// Child items are copied before selected items into a new list, so the caller can
				// change the result without touching the manifest; a reference held in both maps
				// appears twice.
				SList seq = new SList();
				ForwardIterator fi = loadedChildItems.start();
				while (!fi.atEnd())
				{
					seq.add(fi.nextElement());
				}
				ForwardIterator fii = loadedSelectedItems.start();
				while (!fii.atEnd())
				{
					seq.add(fii.nextElement());
				}
				return seq;
			}
			
		}
		/// <returns>
		/// returns a sequence containing <String, JSR> the path and the JSR for locking the folder on the remote server
		/// </returns>
		public virtual Sequence FolderLockMap
		{
			get
			{
				// Returns a copy of Pair elements, whereas ItemLockMap hands out the live map.
				SList seq = new SList();
				ForwardIterator fi = folderLockMap.start();
				while (!fi.atEnd())
				{
					seq.add(fi.nextElement());
				}
				return seq;
			}
			
		}
		/// <returns>
		/// returns a map of <RepositoryReference, DataSource>
		/// </returns>
		/// <summary> Returns a jgl Map that maps RepositoryReferences to their associated *SOURCE* locks
		/// i.e. on the local machine.
		/// </summary>
		public virtual HashMap ItemLockMap
		{
			get
			{
				// The live map is returned, so a caller's changes alter this manifest.
				return itemLockMap;
			}
			
			set
			{
				itemLockMap = value;
			}
			
		}
		/// <returns>
		/// a Sequence containing Pair objects of subfolder relative path names and folder locks
		/// </returns>
		public virtual Sequence Subfolders
		{
			get
			{
				// Live list, not a copy as the folder and item sequences are.
				return subfolders;
			}
			
		}
		public virtual System.Collections.IEnumerator TempRepositoryIdentifiers
		{
			get
			{
				// Enumerates only the repositories that have had a temp location set.
				return tempLocations.keys();
			}
			
		}
		/// <returns>
		/// returns the total transfer size in bytes
		/// note that this is the client-side calculated version
		/// </returns>
		public virtual long TotalTransferSizeInBytes
		{
			get
			{
				return totalTransferSizeInBytes;
			}
			
		}
		/// <returns>
		/// a Sequence containing unavailable unavailable folder references
		/// </returns>
		public virtual Sequence UnavailableFolders
		{
			get
			{
				// Live list; entries are added by addUnavailableFolder and by combine.
				return unavailableFolders;
			}
			
		}
		/// <returns>
		/// a Sequence containing unavailable unavailable item references
		/// </returns>
		public virtual Sequence UnavailableItems
		{
			get
			{
				// Live list; entries are added by addUnavailableItem and by combine.
				return unavailableItems;
			}
			
		}
		/// <returns>
		/// a Sequence containing the pairs of unloaded folder references and their data
		/// </returns>
		public virtual Sequence UnloadedFolders
		{
			get
			{
				SList seq = new SList();
				ForwardIterator fi = unloadedSelectedFolders.start();
				while (!fi.atEnd())
				{
					seq.add(fi.nextElement());
				}
				return seq;
			}
			
		}
		/// <returns>
		/// a Sequence containing the pairs of unloaded item references and their paths
		/// </returns>
		public virtual Sequence UnloadedItems
		{
			get
			{
				SList seq = new SList();
				ForwardIterator fi = unloadedSelectedItems.start();
				while (!fi.atEnd())
				{
					seq.add(fi.nextElement());
				}
				return seq;
			}
			
		}
		public virtual Sequence UnloadedRepositoryIdentifiers
		{
			get
			{
				// Folder keys are parsed to find their repository, while item keys give it
				// directly; the contains checks keep each identifier once, so two unloaded folders
				// in repository X and one unloaded item in repository Y give [X, Y].
				SList seq = new SList();
				System.Collections.IEnumerator iter = unloadedSelectedFolders.keys();
				while (iter.MoveNext())
				{
					String path = (String) iter.Current;
					ReferenceParser parser = new ReferenceParser(path);
					RepositoryIdentifier identifier = parser.RepositoryIdentifier;
					if (!seq.contains(identifier))
					{
						seq.add(identifier);
					}
				}
				iter = unloadedSelectedItems.keys();
				while (iter.MoveNext())
				{
					RepositoryReference repoReference = (RepositoryReference) iter.Current;
					RepositoryIdentifier identifier = repoReference.RepositoryIdentifier;
					if (!seq.contains(identifier))
					{
						seq.add(identifier);
					}
				}
				return seq;
			}
			
		}
		public virtual bool Complete
		{
			get
			{
				// Loaded and unavailable entries do not count, so a manifest built from two empty
				// arrays is complete at once.
				return unloadedSelectedFolders.size() == 0 && unloadedSelectedItems.size() == 0;
			}
			
		}
		/// <summary>
		/// Every other constructor chains here, so no collection field is ever null; the transfer
		/// size starts at zero.
		/// </summary>
		private MoveManifest()
		{
			loadedSelectedFolders = new HashMap();
			unloadedSelectedFolders = new HashMap();
			loadedSelectedItems = new HashMap();
			loadedChildItems = new HashMap();
			unloadedSelectedItems = new HashMap();
			tempLocations = new HashMap();
			unavailableFolders = new SList();
			unavailableItems = new SList();
			subfolders = new SList();
			folderLockMap = new HashMap();
			itemLockMap = new HashMap();
		}
		public MoveManifest(System.String[] folderReferences, RepositoryReference[] itemReferences):this()
		{
			System.String nullValue = ""; //so we don't get null pointers in the jgl datastructures
			// A reference given twice ends up as a single key, and a null array throws when its
			// Length is read.
			for (int i = 0; i < folderReferences.Length; i++)
			{
				unloadedSelectedFolders.put(folderReferences[i], nullValue);
			}
			
			for (int i = 0; i < itemReferences.Length; i++)
			{
				unloadedSelectedItems.put(itemReferences[i], nullValue);
			}
		}
		/// <summary>
		/// Used by getManifestForRepo; each Pair's second value is kept, so folder data and item
		/// paths carry over into the new manifest.
		/// </summary>
		private MoveManifest(Sequence folderPairs, Sequence itemPairs):this()
		{
			ForwardIterator fi = folderPairs.start();
			while (!fi.atEnd())
			{
				Pair folderReference = (Pair) fi.nextElement();
				unloadedSelectedFolders.put(folderReference.first, folderReference.second);
			}
			
			ForwardIterator fii = itemPairs.start();
			while (!fii.atEnd())
			{
				Pair itemReference = (Pair) fii.nextElement();
				unloadedSelectedItems.put(itemReference.first, itemReference.second);
			}
		}
		public virtual void  addItemLock(RepositoryReference reference, Object itemLock)
		{
			// A second lock for the same reference replaces the first.
			itemLockMap.put(reference, itemLock);
		}
		public virtual void  addToTransferSize(long sizeToAddInBytes)
		{
			// Nothing limits the value, so a negative size lowers the total.
			totalTransferSizeInBytes += sizeToAddInBytes;
		}
		
		public virtual void  addLoadedChildItem(RepositoryReference reference, String folderPath)
		{
			// Child items are stored only here, never in the unloaded map, so adding one does not
			// affect Complete.
			loadedChildItems.put(reference, folderPath);
		}
		public virtual void  addLoadedFolder(System.String folderReference, System.Object folderLock)
		{
			// Removing first moves the folder rather than copying it; the folder's data is
			// replaced by the lock as the loaded value.
			unloadedSelectedFolders.remove(folderReference);
			loadedSelectedFolders.put(folderReference, folderLock);
		}
		public virtual void  addUnloadedFolder(System.String folderReference, System.Object folderData)
		{
			// Touches neither the loaded maps nor the unavailable list.
			unloadedSelectedFolders.put(folderReference, folderData);
		}
		public virtual void  addLoadedFolderLock(System.String folderReference, System.Object folderLock)
		{
			// Locks stored here are the ones getFolderLock and FolderLockMap read, separate from
			// the values held in loadedSelectedFolders.
			folderLockMap.put(folderReference, folderLock);
		}
		public virtual void  addLoadedItem(RepositoryReference reference, System.String folderPath)
		{
			// Same move as for folders, but the caller supplies the path instead of reusing the
			// stored one.
			unloadedSelectedItems.remove(reference);
			loadedSelectedItems.put(reference, folderPath);
		}
		public virtual void  addUnloadedItem(RepositoryReference reference, System.String folderPath)
		{
			unloadedSelectedItems.put(reference, folderPath);
		}
		public virtual void  addLoadedItem(RepositoryReference reference)
		{
			// The loaded path is the value stored with the unloaded entry: for an item from the
			// public constructor that is the empty string, while addUnloadedItem or the Pair
			// constructor can give a real folder path.
			String path = (String) unloadedSelectedItems.remove(reference);
			loadedSelectedItems.put(reference, path);
		}
		public virtual void  addSubfolder(System.String subfolder, System.Object folderLock)
		{
			Pair toAdd = new Pair(subfolder, folderLock);
			// De-duplication relies on Pair equality between the new pair and those already
			// listed.
			if (!subfolders.contains(toAdd))
			{
				subfolders.add(toAdd);
			}
		}
		public virtual void  addUnavailableItem(RepositoryReference reference)
		{
			// Clears both selected maps but leaves loadedChildItems as it is; the contains check
			// keeps the list free of repeats.
			loadedSelectedItems.remove(reference);
			unloadedSelectedItems.remove(reference);
			if (!unavailableItems.contains(reference))
			{
				unavailableItems.add(reference);
			}
		}
		public virtual void  addUnavailableFolder(System.String folderReference)
		{
			// Any entry in folderLockMap stays in place after the folder is marked unavailable.
			loadedSelectedFolders.remove(folderReference);
			unloadedSelectedFolders.remove(folderReference);
			if (!unavailableFolders.contains(folderReference))
			{
				unavailableFolders.add(folderReference);
			}
		}
		/// <summary>
		/// Merge order matters: loaded entries are added first and unavailable ones afterwards, so
		/// a reference loaded here but unavailable in the other manifest ends up unavailable.
		/// </summary>
		public virtual void  combine(MoveManifest thatManifest)
		{
			ForwardIterator fi = thatManifest.loadedSelectedFolders.start();
			while (!fi.atEnd())
			{
				Pair folder = (Pair) fi.nextElement();
				// Going through addLoadedFolder also drops the folder from this manifest's
				// unloaded map, which is how a processed per-repository manifest moves Complete
				// toward true.
				addLoadedFolder((System.String) folder.first, folder.second);
			}
			
			ForwardIterator fii = thatManifest.loadedSelectedItems.start();
			while (!fii.atEnd())
			{
				Pair item = (Pair) fii.nextElement();
				addLoadedItem((RepositoryReference) item.first, (System.String) item.second);
			}
			
			ForwardIterator fiii = thatManifest.loadedChildItems.start();
			while (!fiii.atEnd())
			{
				Pair item = (Pair) fiii.nextElement();
				addLoadedChildItem((RepositoryReference) item.first, (System.String) item.second);
			}
			
			ForwardIterator fiv = thatManifest.tempLocations.start();
			while (!fiv.atEnd())
			{
				Pair loc = (Pair) fiv.nextElement();
				RepositoryIdentifier id = (RepositoryIdentifier) loc.first;
				// Only fills gaps: if this manifest maps X to path A and the other maps X to path
				// B, A is kept.
				if (tempLocations.get(id) == null)
				{
					tempLocations.put(loc.first, loc.second);
				}
			}
			
			ForwardIterator sub = thatManifest.subfolders.start();
			while (!sub.atEnd())
			{
				Pair subfolder = (Pair) sub.nextElement();
				addSubfolder((System.String) subfolder.first, subfolder.second);
			}
			
			ForwardIterator foldLock = thatManifest.folderLockMap.start();
			while (!foldLock.atEnd())
			{
				Pair fold = (Pair) foldLock.nextElement();
				// Locks already held by this manifest win, just as temp locations do.
				if (folderLockMap.get(fold.first) == null)
				{
					folderLockMap.put(fold.first, fold.second);
				}
			}
			
			ForwardIterator itemLock = thatManifest.itemLockMap.start();
			while (!itemLock.atEnd())
			{
				Pair item = (Pair) itemLock.nextElement();
				if (itemLockMap.get(item.first) == null)
				{
					itemLockMap.put(item.first, item.second);
				}
			}
			
			ForwardIterator fiu = thatManifest.unavailableFolders.start();
			while (!fiu.atEnd())
			{
				System.String folderRef = (System.String) fiu.nextElement();
				this.addUnavailableFolder(folderRef);
			}
			
			ForwardIterator fiw = thatManifest.unavailableItems.start();
			while (!fiw.atEnd())
			{
				RepositoryReference itemRef = (RepositoryReference) fiw.nextElement();
				this.addUnavailableItem(itemRef);
			}
			
			// The two totals are summed, so combining the same manifest twice counts its size
			// twice.
			totalTransferSizeInBytes += thatManifest.totalTransferSizeInBytes;
		}
		/// <summary>
		/// Marks every entry still unloaded in the other manifest as unavailable here; its loaded
		/// entries, locks and size are ignored.
		/// </summary>
		public virtual void combineAsUnavailable(MoveManifest thatManifest)
		{
			ForwardIterator fi = thatManifest.unloadedSelectedFolders.start();
			while (!fi.atEnd())
			{
				// The Pair's first value is the map key, here the folder reference string.
				System.String folderRef = (System.String) ((Pair) fi.nextElement()).first;
				addUnavailableFolder(folderRef);
			}
			
			ForwardIterator fii = thatManifest.unloadedSelectedItems.start();
			while (!fii.atEnd())
			{
				RepositoryReference itemRef = (RepositoryReference) ((Pair) fii.nextElement()).first;
				addUnavailableItem(itemRef);
			}
		}
		public virtual System.Object getFolderLock(System.String path)
		{
			// A linear scan comparing with String.Equals; returns null when no lock was recorded
			// for the path.
			ForwardIterator fi = folderLockMap.start();
			while (!fi.atEnd())
			{
				Pair pair = (Pair) fi.nextElement();
				if (((System.String) pair.first).Equals(path))
					return pair.second;
			}
			return null;
		}
		/// <summary>
		/// Returns Pair(reference, lock) for loaded folders whose parsed repository equals the
		/// identifier; getLoadedFoldersRemoteTo returns the complement.
		/// </summary>
		public virtual Sequence getLoadedFoldersLocalTo(RepositoryIdentifier identifier)
		{
			SList seq = new SList();
			ForwardIterator fi = loadedSelectedFolders.start();
			while (!fi.atEnd())
			{
				Pair folder = (Pair) fi.nextElement();
				ReferenceParser parser = new ReferenceParser((String) folder.first);
				RepositoryIdentifier repoId = parser.RepositoryIdentifier;
				if (repoId.Equals(identifier))
				{
					seq.add(folder);
				}
			}
			return seq;
		}
		public virtual Sequence getLoadedFoldersRemoteTo(RepositoryIdentifier identifier)
		{
			SList seq = new SList();
			ForwardIterator fi = loadedSelectedFolders.start();
			while (!fi.atEnd())
			{
				Pair folder = (Pair) fi.nextElement();
				ReferenceParser parser = new ReferenceParser((String) folder.first);
				RepositoryIdentifier repoId = parser.RepositoryIdentifier;
				if (!repoId.Equals(identifier))
				{
					seq.add(folder);
				}
			}
			return seq;
		}
		/// <summary>
		/// Only selected items are checked here, whereas getLoadedItemsRemoteTo also scans the
		/// child items.
		/// </summary>
		public virtual Sequence getLoadedItemsLocalTo(RepositoryIdentifier identifier)
		{
			SList seq = new SList();
			ForwardIterator fi = loadedSelectedItems.start();
			while (!fi.atEnd())
			{
				Pair item = (Pair) fi.nextElement();
				RepositoryReference repoRef = (RepositoryReference) item.first;
				RepositoryIdentifier repoId = repoRef.RepositoryIdentifier;
				if (identifier.Equals(repoId))
				{
					seq.add(item);
				}
			}
			return seq;
		}
		public virtual Sequence getLoadedItemsRemoteTo(RepositoryIdentifier identifier)
		{
			SList seq = new SList();
			ForwardIterator fi = loadedSelectedItems.start();
			while (!fi.atEnd())
			{
				Pair item = (Pair) fi.nextElement();
				RepositoryReference repoRef = (RepositoryReference) item.first;
				RepositoryIdentifier repoId = repoRef.RepositoryIdentifier;
				if (!identifier.Equals(repoId))
				{
					seq.add(item);
				}
			}
			// Child items are appended after the selected ones, so a caller sees them in that
			// order.
			ForwardIterator fi2 = loadedChildItems.start();
			while (!fi2.atEnd())
			{
				Pair item = (Pair) fi2.nextElement();
				RepositoryReference repoRef = (RepositoryReference) item.first;
				RepositoryIdentifier repoId = repoRef.RepositoryIdentifier;
				if (!identifier.Equals(repoId))
				{
					seq.add(item);
				}
			}
			return seq;
		}
		/// <summary>
		/// Only this repository's unloaded folders and items, plus its temp location when one is
		/// set, go into the new manifest; locks, subfolders, unavailable entries and size are not
		/// copied, and this manifest is left as it was.
		/// </summary>
		public virtual MoveManifest getManifestForRepo(RepositoryIdentifier identifier)
		{
			SList selFolders = new SList();
			SList selItems = new SList();
			ForwardIterator fi = unloadedSelectedFolders.start();
			while (!fi.atEnd())
			{
				Pair selFolder = (Pair) fi.nextElement();
				ReferenceParser parser = new ReferenceParser((String) selFolder.first);
				RepositoryIdentifier repoId = parser.RepositoryIdentifier;
				if (repoId.Equals(identifier))
				{
					selFolders.add(selFolder);
				}
			}
			
			ForwardIterator fii = unloadedSelectedItems.start();
			while (!fii.atEnd())
			{
				Pair selItem = (Pair) fii.nextElement();
				RepositoryReference repoRef = (RepositoryReference) selItem.first;
				RepositoryIdentifier repoId = repoRef.RepositoryIdentifier;
				if (repoId.Equals(identifier))
				{
					selItems.add(selItem);
				}
			}
			
			MoveManifest manifestForRepo = new MoveManifest(selFolders, selItems);
			String manifestTempLocation = (String) tempLocations.get(identifier);
			// Without a stored location the new manifest has none, and its getTempLocationForRepo
			// returns null.
			if (manifestTempLocation != null)
			{
				manifestForRepo.setTempLocationForRepo(identifier, manifestTempLocation);
			}
			return manifestForRepo;
		}
		/// <summary>
		/// Matches on Guid rather than on the reference object, searching selected items before
		/// child items; returns null when neither map holds the Guid.
		/// </summary>
		public virtual System.String getPath(RepositoryReference repoReference)
		{
			ForwardIterator fi = loadedSelectedItems.start();
			while (!fi.atEnd())
			{
				Pair item = (Pair) fi.nextElement();
				RepositoryReference repoReferenceL = (RepositoryReference) item.first;
				if (repoReferenceL.Guid.Equals(repoReference.Guid))
				{
					return ((System.String) item.second);
				}
			}
			ForwardIterator fii = loadedChildItems.start();
			while (!fii.atEnd())
			{
				Pair item = (Pair) fii.nextElement();
				RepositoryReference repoReferenceL = (RepositoryReference) item.first;
				if (repoReferenceL.Guid.Equals(repoReference.Guid))
				{
					return ((System.String) item.second);
				}
			}
			return null;
		}
		public virtual System.String getTempLocationForRepo(RepositoryIdentifier identifier)
		{
			// Returns null for a repository without a stored location.
			return (String) tempLocations.get(identifier);
		}
		public virtual void  setTempLocationForRepo(RepositoryIdentifier identifier, System.String tempLocation)
		{
			// Replaces any earlier location for the same repository.
			tempLocations.put(identifier, tempLocation);
		}
	}
}
