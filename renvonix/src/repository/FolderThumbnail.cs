/*
 * Folder node in an in-memory tree of thumbnails: each folder keeps lists of child folders and
 * items, becomes their parent when they are added, and builds its full reference by walking up the
 * parent chain through buildNameComponent. A folder can be made from a bare name, from a full
 * reference split into parent path and folder name, or from a PdmFolderIndex that fills both lists
 * and the folder's metadata in one pass. addFolder and addItem keep the lists sorted; remove
 * detaches a folder from its parent, and the load and expand flags record how far the tree has
 * been filled.
 */
using System;
using System.Collections;
using System.Text;
using System.Collections.Generic;
using com.renvonix.utils;
using com.renvonix.pdm;
using com.objectspace.jgl;
using com.renvonix.executive;

namespace com.renvonix.repository
{
	public class FolderThumbnail : Thumbnail, System.ICloneable
	{
        public long FolderId { get; private set; }

        public string OriginalFolderPath { get; set; }

        public bool ThumbnailCreatedInOfflineMode { get; set; }
        public DateTime LaskCheckedTime { get; set; }
        public DateTime ContentsModifiedTime { get; set; }
        
        public virtual Sequence Folders
        {
            get
            {
                // The getter creates an empty list on first read, so it never returns null; the
                // setter requires an SList of FolderThumbnail objects and makes this folder the
                // parent of each, without the sorting that addFolder applies.
                if (folders == null)
                {
                    folders = new SList();
                }
                return folders;
            }
            set
            {
                folders = (SList) value;
                IEnumerator enumeration = value.elements();
                while (enumeration.MoveNext())
                {
                    ((FolderThumbnail) enumeration.Current).setParent(this);
                }
            }
        }
        public virtual Sequence Items
        {
            get
            {
                // Same contract as Folders but for ItemThumbnail objects; a list set here is taken
                // as given, with no ordering or duplicate check.
                if (items == null)
                {
                    items = new SList();
                }
                return items;
            }
            set
            {
                items = (SList) value;
                IEnumerator enumeration = value.elements();
                while (enumeration.MoveNext())
                {
                    ((ItemThumbnail) enumeration.Current).setParent(this);
                }
            }
        }
        public virtual string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }
        public virtual bool RecycleBin
        {
            get
            {
                // Compares the name with the localized recycle bin name, so the result follows the
                // current locale's string.
                return name.Equals(IRepository_Fields.RECYCLE_BIN_FOLDER);
            }
        }
        public virtual bool RootFolder
        {
            get
            {
                return new ReferenceParser(Reference).RootFolder;
            }
        }
        public virtual RepositoryIdentifier RepositoryIdentifier
        {
            get
            {
                // Builds the full path, ancestors first, then lets ReferenceParser read the
                // repository identifier out of it.
                StringBuilder nameBuffer = new StringBuilder();
                buildNameComponent(nameBuffer);
                return new ReferenceParser(nameBuffer.ToString()).RepositoryIdentifier;
            }
        }

        public virtual bool CanRead
        {
            set
            {
                canReadInternal = value;
            }
        }
        public virtual bool HaveSubfoldersBeenLoaded
        {
            set
            {
                haveSubfoldersBeenLoadedInternal = value;
            }
        }
        public virtual bool HaveItemsBeenLoaded
        {
            set
            {
                haveItemsBeenLoadedInternal = value;
            }
        }
        public virtual DateTime ModifiedTime
        {
            get
            {
                return modifiedTime;
            }
            set
            {
                modifiedTime = value;
            }
        }
        public virtual Profile FolderProperties
        {
            get
            {
                return folderProperties;
            }
            set
            {
                folderProperties = value;
            }
        }
        
        private string name;
        // create new folders and items lists as they are needed (when first added)
        private SList folders = null;
		private SList items = null;
        /// <summary>
        /// These flags are only set through the set-only properties; haveSubfoldersBeenLoaded and
        /// haveItemsBeenLoaded read them back.
        /// </summary>
        private bool haveSubfoldersBeenLoadedInternal;
        private bool haveItemsBeenLoadedInternal;
		private bool canReadInternal;
        /// <summary>
        /// Left out of serialization, so a deserialized folder reports hasBeenExpanded false until
        /// wasExpanded is called again.
        /// </summary>
        [NonSerialized]
        private bool hasBeenExpandedInternal;
        private DateTime modifiedTime = new DateTime();
        private Profile folderProperties;
        
        public FolderThumbnail(string name, bool isReference)
		{
			// A full reference that names an item is rejected; otherwise the parent path goes to
			// Prepath for buildNameComponent and only the last folder level becomes the name.
			if (isReference)
            {
                ReferenceParser parser = new ReferenceParser(name);
                if (parser.ItemName != null)
                {
                    throw new RepositoryException("ERR_REPO_NO_FOLDER_PATH_NAME", true);
                }
                Prepath = parser.ParentFolderReference;
                this.name = parser.FolderName;
            }
            else
            {
                // A bare name is validated as a single folder name and Prepath is not set here, so
                // the path comes from the parents once the folder is added.
                ReferenceParser.validateFolderName(name);
                this.name = name;
            }
			canReadInternal = true;
            ThumbnailCreatedInOfflineMode = false;
            LaskCheckedTime = DateTime.MinValue;
        }
        
        protected internal FolderThumbnail(string name)
            : this(name, false)
        {
        }


        /// <summary>
        /// The chained constructor already splits this folder's reference into Prepath and name, so
        /// the body only fills the children and the folder's metadata.
        /// </summary>
        public FolderThumbnail(PdmFolderIndex folderIndex, bool ignoreLocalChanges)
            : this(folderIndex.ThisFolder.Reference, true)
        {
            foreach (PdmIndexFolderInfo folderInfo in folderIndex.Folders)
            {
                Profile profile = folderInfo.RawPropertiesDeserialized;
                // A missing deserialized profile is replaced by an empty Profile, so folders built
                // here never get a null FolderProperties.
                if (profile == null)
                {
                    profile = new Profile();
                }
                // Each subfolder is built from its own full reference, so its Prepath is this
                // folder's path; addFolder then sets this folder as parent.
                FolderThumbnail subFolder = new FolderThumbnail(folderInfo.Reference, true)
                {
                    ModifiedTime = folderInfo.ModifiedTime.ToLocalTime(),
                    FolderId = folderInfo.FolderId,
                    FolderProperties = profile,
                    OriginalFolderPath = folderInfo.OriginalItemPath,
                    ContentsModifiedTime = folderInfo.ModifiedTime.ToLocalTime()
                };

                addFolder(subFolder);
            }

            foreach (PdmIndexFileInfo fileInfo in folderIndex.Files)
            {
                // With ignoreLocalChanges true, files flagged NewFile are skipped; with it false
                // every file in the index is added.
                if (!ignoreLocalChanges || !fileInfo.NewFile)
                {

                    com.renvonix.admin.BoundUser lockUser = null;
                    if (!string.IsNullOrEmpty(fileInfo.LockUser))
                    {
                        lockUser = new com.renvonix.admin.BoundUser(fileInfo.LockUser);
                    }
                    RepositoryReference fileReference = new RepositoryReference(fileInfo.Reference);

                    Profile properties = fileInfo.RawPropertiesDeserialized;
                    if (properties == null)
                    {
                        properties = new Profile();
                    }

                    int rvrVersion = 0;
                    // rvrVersion stays 0 for a reference whose ItemType is 0 and takes the index
                    // value for any other type.
                    if (fileReference.ItemType != 0)
                    {
                        rvrVersion = fileInfo.RvrVersion;
                    }


                    PdmItemThumbnail fileThumbnail = new PdmItemThumbnail(
                        fileReference.ItemReference, true, lockUser, fileInfo.LockTimestamp, fileInfo.LockedFrom, fileInfo.CurrentVersion, rvrVersion, properties, false, fileReference, fileInfo.TotalSizeInBytes, fileInfo.TransferSizeInBytes, fileInfo.FileSize);
                    fileThumbnail.Cached = fileInfo.Cached;
                    fileThumbnail.CachedVersion = fileInfo.CachedVersion;
                    fileThumbnail.LocallyModified = fileInfo.LocallyModified;
                    fileThumbnail.ModifiedTime = fileInfo.ModifiedTime.ToLocalTime();
                    fileThumbnail.NewFile = fileInfo.NewFile;
                    fileThumbnail.PropertiesSyncedWithWorkingCopy = fileInfo.PropertiesSyncedWithWorkingCopy;
                    fileThumbnail.OriginalFilePath = fileInfo.OriginalItemPath;
                    
                    // addItem sorts the file into place and throws a RepositoryException on a
                    // duplicate, which ends this constructor.
                    addItem(fileThumbnail);
                }

            }

            HaveItemsBeenLoaded = true;
            HaveSubfoldersBeenLoaded = true;

            this.FolderId = folderIndex.ThisFolder.FolderId;
            ModifiedTime = folderIndex.ThisFolder.ModifiedTime.ToLocalTime();
            OriginalFolderPath = folderIndex.ThisFolder.OriginalItemPath;
            // Copied from the already converted ModifiedTime, so both hold the same local time;
            // LaskCheckedTime below is taken without conversion.
            this.ContentsModifiedTime = ModifiedTime;
            LaskCheckedTime = folderIndex.LastCheckedTime;
            Profile folderProperties = folderIndex.ThisFolder.RawPropertiesDeserialized;
            if (folderProperties == null)
            {
                folderProperties = new Profile();
            }
            FolderProperties = folderProperties;
            ThumbnailCreatedInOfflineMode = false;

        }


        // ------------------------------------------------------------
        public virtual System.Collections.Generic.IList<string> getAllItemNames()
        {
            // Folder names come first, then item names, each in list order; reading Folders and
            // Items here creates empty lists if none exist yet.
            System.Collections.Generic.List<string> names = new System.Collections.Generic.List<string>();
            IEnumerator enumeration = Folders.elements();
            while (enumeration.MoveNext())
            {
                FolderThumbnail current = (FolderThumbnail) enumeration.Current;
                names.Add(current.Name);
            }
            enumeration = Items.elements();
            while (enumeration.MoveNext())
            {
                ItemThumbnail current = (ItemThumbnail) enumeration.Current;
                names.Add(current.Name);
            }
            return names;
        }

		// ------------------------------------------------------------
		
		public virtual void  addFolder(FolderThumbnail folder)
		{
            folder.setParent(this);
            // The first folder creates the list and skips the scan, falling through to the append
            // below.
            if (folders == null)
            {
                folders = new SList();
            }
            else
            {
		    // Inserts before the first folder whose upper-cased name StringUtil.compare ranks
		    // above the new one's, so case is ignored; with A and C present, b goes before C when
		    // compare ranks B below C.
		    SListIterator first = folders.begin();
		    while (!first.Equals(folders.end()))
		    {
                FolderThumbnail current = (FolderThumbnail)first.get();
                if (StringUtil.compare(folder.Name.ToUpper(), current.Name.ToUpper()) < 0)
			    {
			        folders.insert(first, folder);
			        return ;
			    }
			    first.advance();
			}
            }
			// Reached when no existing folder ranks above the new one, equal names included, so a
			// same-named folder is kept and placed after the existing one.
			folders.add(folder);
		}

		// ------------------------------------------------------------
		
		public virtual void  addItem(ItemThumbnail item)
		{
            item.setParent(this);
            if (items == null)
		    {
		        items = new SList();
		    }
            else
            {
		    // Unlike addFolder, names are compared with case kept, and an item is rejected only
		    // when it equals an existing one and their item references also match.
		    SListIterator first = items.begin();
		    while (!first.Equals(items.end()))
		    {
                ItemThumbnail current = (ItemThumbnail)first.get();
                if (current.Equals(item) && current.RepositoryReference.ItemReference.Equals(item.RepositoryReference.ItemReference))
                {
                    throw new RepositoryException("ERR_REPO_ITEM_NAME_ALREADY_EXISTS_IN_FOLDER", item.Name);
			    }
                else if (StringUtil.compare(item.Name, current.Name) < 0)
			    {
			        items.insert(first, item);
			        return ;
			    }
			    first.advance();
			}
            }
			// Appends when the list was just created or no existing item ranks above the new one.
			items.add(item);
		}

		// ------------------------------------------------------------
		
		public virtual bool canRead()
		{
			return canReadInternal;
		}

		// ------------------------------------------------------------
		
		public virtual Object Clone()
		{
			try
			{
				// Only the name, the expanded flag and cloned children are carried over; FolderId,
				// times, properties, load flags, canRead and Prepath are not copied here.
				FolderThumbnail clone = new FolderThumbnail(name);
				clone.hasBeenExpandedInternal = hasBeenExpandedInternal;
				if (folders != null)
				{
					IEnumerator enumeration = folders.elements();
					while (enumeration.MoveNext())
					{
						FolderThumbnail folder = (FolderThumbnail) (((FolderThumbnail) enumeration.Current)).Clone();
						// A child whose Clone returns null is skipped; each other child is
						// re-added through addFolder or addItem, which makes the clone its parent
						// and re-sorts it.
						if (folder != null)
							clone.addFolder(folder);
					}
				}
				
				if (items != null)
				{
					IEnumerator enumeration = items.elements();
					while (enumeration.MoveNext())
					{
						ItemThumbnail thumbnail = (ItemThumbnail) (((ItemThumbnail) enumeration.Current)).Clone();
						if (thumbnail != null)
							clone.addItem(thumbnail);
					}
				}
				
				return clone;
			}
			catch (RepositoryException)
			{
				// A RepositoryException from building the clone or re-adding a child turns the
				// whole result into null.
				return null;
			}
		}

		// ------------------------------------------------------------
		
		public virtual bool hasBeenExpanded()
		{
			return hasBeenExpandedInternal;
		}

        /**
         * Returns true if the subfolders have been loaded already; false otherwise.
         * @return boolean
         * 		true if the subfolders have been loaded already; false otherwise
         */
        public virtual bool haveSubfoldersBeenLoaded()
        {
            return haveSubfoldersBeenLoadedInternal;
        }

        /**
         * Returns true if the items within the folder have been loaded already; false otherwise.
         * @return boolean
         * 		true if the items within the folder have been loaded already; false otherwise
         */
        public virtual bool haveItemsBeenLoaded()
        {
            return haveItemsBeenLoadedInternal;
        }
		/// <summary> Removes this folder from its parent.</summary>
		public virtual void  remove()
		{
            // A folder without a parent is left untouched; otherwise the parent drops it from its
            // folder list.
            FolderThumbnail parent = (FolderThumbnail) getParent();
            if (parent != null)
            {
                parent.removeFolder(this);
            }
		}
		
		// ------------------------------------------------------------
		
		public virtual void  wasExpanded()
		{
			hasBeenExpandedInternal = true;
		}

        public virtual void setFolderId(long folderId)
        {
            this.FolderId = folderId;
        }

        // ------------------------------------------------------------
        
        protected internal override void  buildNameComponent(StringBuilder nameBuffer)
        {
            // Recurses to the top ancestor first, which appends its Prepath, then each level adds
            // its name and a slash: Docs under parentless Proj with Prepath a/ gives a/Proj/Docs/.
            if (getParent() != null)
            {
                getParent().buildNameComponent(nameBuffer);
            }
            else if (Prepath != null)
            {
                nameBuffer.Append(Prepath);
            }
            nameBuffer.Append(name + "/");
        }
        
        // ------------------------------------------------------------
		
		protected internal virtual void  removeFolder(FolderThumbnail folderToRemove)
		{
			// The count returned by remove is used only to print a warning when it exceeds one.
			if (folders.remove(folderToRemove) > 1)
			{
				//should have no this case
				Console.WriteLine("WARNING: removeFolder() removed more that 1 folder");
			}
		}

		// ------------------------------------------------------------
		
		protected internal virtual void  removeItem(ItemThumbnail itemToRemove)
		{
			if (items.remove(itemToRemove) > 1)
			{
				//should have no this case
				Console.WriteLine("WARNING: removeItem() removed more that 1 item");
			}
		}

		// ------------------------------------------------------------
		public override void  dump()
		{
			// Prints this folder, then recurses into each subfolder and then each item in list
			// order, skipping lists that were never created.
			Console.WriteLine("FolderThumbnail:name=" + name);
			if (folders != null)
			{
				SListIterator folderIterator = folders.begin();
				while (!folderIterator.Equals(folders.end()))
				{
					((FolderThumbnail) folderIterator.get()).dump();
					folderIterator.advance();
				}
			}
			if (items != null)
			{
				SListIterator itemIterator = items.begin();
				while (!itemIterator.Equals(items.end()))
				{
					((ItemThumbnail) itemIterator.get()).dump();
					itemIterator.advance();
				}
			}
		}
	}	
}
