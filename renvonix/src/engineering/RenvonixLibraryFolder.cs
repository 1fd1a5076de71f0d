/*
 * Stores a library folder as a Profile key-to-value map. Each child folder or item is a value
 * under its key, and each child has a Parent link back up. Climbing Parent links reaches the
 * RenvonixLibraryDefinition, and that definition's Parent is the RenvonixLibraryRepository whose
 * factory builds library and item wrappers; creating, pasting and duplicate checks return null or
 * do nothing when this chain is broken. Recursive walks down through getKeys and getValue copy
 * trees, collect items, gather favorites and look for name clashes. Name and Guid are map entries
 * under "Name" and "ID", while Tag, ReadOnly and Parent are plain fields that key walks never
 * visit.
 */
using com.renvonix.utils;
using com.objectspace.jgl;
using System;
using System.Collections;
using Array = com.objectspace.jgl.Array;

namespace com.renvonix.engineering
{
    /// <summary>
    /// Shares the IRenvonixLibraryNode surface with RenvonixLibraryItem, so tree walks can treat
    /// folders and items through the same key and value methods.
    /// </summary>
    public class RenvonixLibraryFolder : Profile, IRenvonixLibraryNode
    {
        public RenvonixLibraryFolder()
            : base()
        {
        }

        /// <summary>
        /// Kept outside the Profile map, so Clone does not copy it and every clone starts writable.
        /// </summary>
        private bool readOnly = false;
        public string Name
        {
            get
            {
                // A missing "Name" entry reads as an empty string, so callers can compare names
                // without a null check.
                object name = getValue("Name");
                if (name != null)
                {
                    return (string)name;
                }
                return "";
            }
            // Changes only the stored entry, not the key under which the parent holds this folder;
            // updateFolder re-keys the parent entry separately.
            set { setValue("Name", value ); }
        }

        public string Guid
        {
            get
            {
                // Hidden folders made by createNewFolder never get an "ID" entry, so their Guid
                // reads as an empty string.
                object id = getValue("ID");
                if (id != null)
                {
                    return (string)id;
                }
                return "";
            }
            set { setValue("ID", value); }
        }

        /// <summary>
        /// getFolders lists only children tagged "Folder"; the folder created for the factory's
        /// LibraryFolderKey is tagged with that key instead.
        /// </summary>
        private string tag = "";

        public string Tag
        {
            get { return tag; }
            set { tag = value; }
        }

        public bool ReadOnly
        {
            get { return readOnly; }
            set { readOnly = value; }
        }

        /// <summary>
        /// Typed as object because the chain mixes folders, a RenvonixLibraryDefinition and, above
        /// that, a repository.
        /// </summary>
        private object parent = null;

        public object Parent
        {
            get { return parent; }
            set { parent = value; }
        }

        public string LibraryName
        {
            // Throws if this node is not under a RenvonixLibraryDefinition, because getLibrary
            // returns null there.
            get { return getLibrary(this).Name; }
        }

        /// <summary>
        /// Any non-null value counts, including plain entries, so a child named "Name" is refused
        /// once the Name entry is set.
        /// </summary>
        private bool ItemExist(string itemName)
        {
            object test = getValue(itemName);
            if (test != null)
            {
                return true;
            }
            return false;
        }

        public static string getUniqueIdentifier()
        {
            return com.renvonix.utils.Guid.NewGuid().ToString();
        }

        /// <summary>
        /// Turns a plain Profile tree into folders: every nested Profile becomes a new
        /// RenvonixLibraryFolder whose Tag is its key, and other values are copied by reference. The
        /// generateUniqueIds flag is only passed down; no IDs are changed here.
        /// </summary>
        protected RenvonixLibraryFolder traverseChildNodes(Profile current, RenvonixLibraryFolder newFolder, bool generateUniqueIds = true)
        {
            IEnumerator keys = current.getKeys();
            if (keys != null)
            {
                while (keys.MoveNext())
                {
                    String key = (String)keys.Current;
                    Object value = current.getValue(key);
                    if (value is Profile)
                    {
                        RenvonixLibraryFolder f = new RenvonixLibraryFolder();
                        f.Tag = key; // to retain the folder tag
                        f.Parent = newFolder;
                        traverseChildNodes((Profile)value, f, generateUniqueIds);
                        newFolder.setValue(key, f);
                    }
                    else
                    {
                        newFolder.setValue(key, value);
                    }
                }
            }
            return newFolder;
        }

        /// <summary>
        /// Deep-copies a folder tree. Subfolders are rebuilt recursively, items are cloned, and
        /// other values such as "Name" and "ID" are shared by reference. Subfolder copies keep
        /// their source's ID because only Clone replaces the top-level one. Items get new IDs when
        /// generateUniqueIds is true.
        /// </summary>
        protected RenvonixLibraryFolder traverseChildNodes(RenvonixLibraryFolder current, RenvonixLibraryFolder newFolder, bool generateUniqueIds = true)
        {
            IEnumerator keys = current.getKeys();
            if (keys != null)
            {
                while (keys.MoveNext())
                {
                    String key = (String)keys.Current;
                    Object value = current.getValue(key);
                    // A RenvonixLibraryItemDefinition stored directly as a value passes this test
                    // and is copied as a plain folder; items are reached only as
                    // RenvonixLibraryItem wrappers.
                    if (value is RenvonixLibraryFolder)
                    {
                        RenvonixLibraryFolder cloneFolder = new RenvonixLibraryFolder();
                        cloneFolder.Tag = ((RenvonixLibraryFolder)value).Tag; // to retain the folder tag
                        cloneFolder.Parent = newFolder;
                        traverseChildNodes((RenvonixLibraryFolder)value, cloneFolder, generateUniqueIds);
                        newFolder.setValue(key, cloneFolder);
                    }
                    else if (value is RenvonixLibraryItem)
                    {
                        RenvonixLibraryItem item = ((RenvonixLibraryItem)value).Clone(generateUniqueIds);
                        item.Parent = newFolder;
                        newFolder.setValue(key, item);
                    }
                    else
                    {
                        newFolder.setValue(key, value);
                    }
                }
            }
            return newFolder;
        }

        /// <summary>
        /// Climbs Parent links until it reaches a RenvonixLibraryDefinition. The item-definition
        /// test must come before the folder test, because an item definition is also a folder.
        /// Anything else, including null, ends the climb with null.
        /// </summary>
        private RenvonixLibraryDefinition getLibrary(object selectedItem)
        {
            if (selectedItem is RenvonixLibraryItemDefinition)
            {
                RenvonixLibraryItemDefinition item = selectedItem as RenvonixLibraryItemDefinition;
                object parent = item.Parent;
                return getLibrary(parent);
            }
            else if (selectedItem is RenvonixLibraryDefinition)
            {
                return selectedItem as RenvonixLibraryDefinition;
            }
            else if (selectedItem is RenvonixLibraryFolder)
            {
                RenvonixLibraryFolder folder = selectedItem as RenvonixLibraryFolder;
                object parent = folder.Parent;
                return getLibrary(parent);
            }
            return null;
        }

        /// <summary>
        /// Subclasses override this to return their own type; RenvonixLibraryItemDefinition does so.
        /// </summary>
        public virtual RenvonixLibraryFolder Clone(bool generateUniqueIds = true)
        {
            // The clone has no Parent, so getLibrary and getRepository return null on it until a
            // caller attaches it.
            RenvonixLibraryFolder clone = new RenvonixLibraryFolder();
            clone.Tag = this.Tag;
            traverseChildNodes(this, clone, generateUniqueIds);
            // Set after traversal because traverseChildNodes copies the source's "ID" entry, which
            // would overwrite an earlier value. With generateUniqueIds false, the clone and the
            // source share one ID.
            clone.Guid = generateUniqueIds ? getUniqueIdentifier() : this.Guid;
            return clone;
        }

        /// <summary>
        /// Appends every item at any depth without clearing itemList, so calling twice lists each
        /// item twice; folders and plain values are not added.
        /// </summary>
        public void getAllItems(Array itemList)
        {
            getAllItems(this, itemList);
        }

        private void getAllItems(RenvonixLibraryFolder current, Array itemList)
        {
            IEnumerator keys = current.getItemKeys();
            if (keys != null)
            {
                while (keys.MoveNext())
                {
                    String key = (String)keys.Current;
                    object value = current.getItemValue(key);
                    if (value is RenvonixLibraryFolder)
                    {
                        getAllItems((RenvonixLibraryFolder)value, itemList);
                    }
                    else if (value is RenvonixLibraryItem)
                    {
                        itemList.add(value);
                    }
                }
            }
        }

        /// <summary>
        /// Checks only direct children and needs an exact "Folder" tag. The result is never null.
        /// </summary>
        public Sequence getFolders()
        {
            Sequence list = new Array();
            IEnumerator keys = getKeys();
            if (keys != null)
            {
                while (keys.MoveNext())
                {
                    String key = (String)keys.Current;
                    object value = getValue(key);
                    if (value is RenvonixLibraryFolder)
                    {
                        RenvonixLibraryFolder folder = (RenvonixLibraryFolder)value;
                        if (folder.Tag.Equals("Folder"))
                        {
                            list.add(folder);
                        }
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// The repository supplies the factory, and the definition found by climbing is passed to
        /// factory.newLibrary. Returns null when no repository is reached.
        /// </summary>
        public RenvonixLibrary getLibrary()
        {
            RenvonixLibraryRepository repo = getRepository();
            if (repo == null) { return null; }

            IRenvonixLibraryFactory factory = repo.Factory;
            RenvonixLibraryDefinition defi = getLibrary(this);
            return factory.newLibrary(defi);
        }

        /// <summary>
        /// These interface methods forward to the Profile map, so their keys include "Name" and
        /// "ID" as well as children.
        /// </summary>
        public IEnumerator getItemKeys()
        {
            return getKeys();
        }

        public object getItemValue(string path)
        {
            return getValue(path);
        }

        public void setItemValue(string path, object value)
        {
            setValue(path, value);
        }

        /// <summary>
        /// Absent keys are left alone, and a removed child keeps its Parent link.
        /// </summary>
        public void removeKey(string key)
        {
            if (getValue(key) != null)
            {
                resetEntry(key);
            }
        }

        public bool isItemExist(String itemName)
        {
            return ItemExist(itemName);
        }

        public com.renvonix.utils.LinearMap getValues()
        {
            return Mapping;
        }

        /// <summary>
        /// Returns null when there is no library or the library has no Parent; a Parent of another
        /// type makes the cast throw.
        /// </summary>
        public RenvonixLibraryRepository getRepository()
        {
            RenvonixLibraryRepository repo = null;
            RenvonixLibraryDefinition lib = getLibrary(this);
            if (lib == null) { return null; }
            object repoParent = lib.Parent;
            if (repoParent != null)
            {
                repo = (RenvonixLibraryRepository)repoParent;
            }
            return repo;
        }

        /// <summary>
        /// Looks for a case-insensitive folder key inside folder, which defaults to this folder.
        /// Folders sharing this folder's Guid are skipped, so updateFolder's search of the parent
        /// ignores this folder's own entry. For example, "docs" matches a key "Docs". Non-folder
        /// entries are left to ItemExist.
        /// </summary>
        private bool isFolderExist(string folderName, RenvonixLibraryFolder folder = null)
        {
            if (folder == null) { folder = this; }
            IEnumerator keys = folder.getKeys();
            while (keys.MoveNext())
            {
                String key = (String)keys.Current;
                object value = folder.getItemValue(key);
                if (value is RenvonixLibraryFolder)
                {
                    RenvonixLibraryFolder subFolder = (value as RenvonixLibraryFolder);
                    if (!subFolder.Guid.Equals(this.Guid))
                    {
                        if (key.ToLower().Equals(folderName.ToLower()))
                        {
                            // Folder Already Exist.
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Fails by leaving newFolder null when a folder key matches case-insensitively or any
        /// entry matches exactly; with a child "Docs", createNewFolder("docs") gives null. A hidden
        /// folder has no Name or ID entry but is still stored under name with this folder as
        /// Parent.
        /// </summary>
        public virtual void createNewFolder(string name, out RenvonixLibraryFolder newFolder, bool hidden = false, string tag = "Folder")
        {
            newFolder = null;
            if (!isFolderExist(name) && !ItemExist(name))
            {
                newFolder = new RenvonixLibraryFolder();
                newFolder.Tag = tag;
                if (!hidden)
                {
                    newFolder.setValue("Name", name);
                    newFolder.Guid = getUniqueIdentifier();
                }
                newFolder.Parent = this;
                setItemValue(name, newFolder);
            }
        }

        /// <summary>
        /// Gets or creates the child under libFolderKey. An existing value is cast and reused;
        /// otherwise an untitled folder tagged with the key itself is added.
        /// </summary>
        private RenvonixLibraryFolder createNewFolder(string libFolderKey)
        {
            RenvonixLibraryFolder iFolder = null;
            object obj = getItemValue(libFolderKey);
            if (obj != null)
            {
                iFolder = (RenvonixLibraryFolder)obj;
            }
            else
            {
                iFolder = new RenvonixLibraryFolder();
                iFolder.Parent = this;
                iFolder.Tag = libFolderKey;
                setValue(libFolderKey, iFolder);
            }
            return iFolder;
        }

        /// <summary>
        /// Both overloads ask the library wrapper from getLibrary() and report false when no
        /// repository is reachable.
        /// </summary>
        public bool itemExistInLibrary(string importedItemName, string itemKey, string libraryName, out RenvonixLibraryItem renvonixLibraryItem)
        {
            bool itemExist = false;
            renvonixLibraryItem = null;

            RenvonixLibrary lib = getLibrary();
            if (lib == null) { return itemExist; }

            itemExist = lib.itemExistInLibrary(importedItemName, itemKey, libraryName, out renvonixLibraryItem);
            return itemExist;
        }

        public bool itemExistInLibrary(RenvonixLibraryItem currentSelection, string itemKey)
        {
            bool itemExist = false;
            RenvonixLibrary lib = getLibrary();
            if (lib == null) { return itemExist; }

            itemExist = lib.itemExistInLibrary(currentSelection, itemKey);
            return itemExist;
        }

        /// <summary>
        /// Adds a new item built from defaultItem to the folder under the factory's
        /// LibraryFolderKey. Returns null when no repository is reachable, when the library reports
        /// a match for the name and Guid, or when that folder already has an entry with the name.
        /// The folder is created before the duplicate check, so it can remain even when null is
        /// returned.
        /// </summary>
        public virtual RenvonixLibraryItem createItemDefinition(RenvonixLibraryItemDefinition defaultItem)
        {
            RenvonixLibraryRepository repo = getRepository();
            if (repo == null) { return null; }

            IRenvonixLibraryFactory factory = repo.Factory;
            RenvonixLibraryFolder iFolder = createNewFolder(factory.LibraryFolderKey);

            // check duplicates
            RenvonixLibraryItem item = null;
            if (itemExistInLibrary(defaultItem.Name, defaultItem.Guid, iFolder.LibraryName, out item))
            {
                return null;
            }

            RenvonixLibraryItem newItem = null;

            String itemKey = defaultItem.Name;
            if (iFolder.getValue(itemKey) == null)
            {
                defaultItem.Parent = iFolder;
                newItem = factory.newItem(defaultItem);
                // to generate unique guid for favorites
                // to avoid Favorites conflicts
                newItem.Guid = getUniqueIdentifier();
                iFolder.setValue(itemKey, newItem);
            }
            return newItem;
        }

        /// <summary>
        /// Renames this folder inside its parent: the entry under the current Name is reset, the
        /// name is changed, and the folder is stored under the new key. This needs the parent to
        /// hold the folder under its Name. The self-ignoring check lets "Docs" become "docs".
        /// newFolder stays null when there is no parent or on a clash.
        /// </summary>
        public void updateFolder(string name, out RenvonixLibraryFolder newFolder)
        {
            newFolder = null;
            object parent = this.Parent;
            if (parent != null)
            {
                RenvonixLibraryFolder f = (RenvonixLibraryFolder)parent;
                if (!isFolderExist(name, f))
                {
                    f.resetEntry(this.Name);
                    this.Name = name;
                    f.setValue(name, this);
                    newFolder = this;
                }
            }
        }

        /// <summary>
        /// Adds each item with Favorite set at any depth; array is only appended to, never
        /// replaced.
        /// </summary>
        public void pickFavorites(ref Sequence array)
        {
            pickFavorites(this, ref array);
        }

        private void pickFavorites(RenvonixLibraryFolder folder, ref Sequence array)
        {
            IEnumerator keys = folder.getItemKeys();
            if (keys != null)
            {                
                while (keys.MoveNext())
                {
                    String key = (String)keys.Current;
                    object value = folder.getItemValue(key);
                    if (value is RenvonixLibraryFolder)
                    {
                        // Find favorites items in this subfolder
                        pickFavorites((RenvonixLibraryFolder)value, ref array);
                    }
                    else if (value is RenvonixLibraryItem)
                    {
                        RenvonixLibraryItem item = (RenvonixLibraryItem)value;
                        if (item.Favorite)
                        {
                            array.add(item);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Pastes only the first stacked entry. A folder is refused if its name equals this
        /// folder's Name, its key is taken, or any item inside it has a name already in this
        /// library. Items go into the folder under the factory's LibraryFolderKey. Without a
        /// repository nothing happens and fileAlreadyExist stays false.
        /// </summary>
        public virtual void pasteItem(Sequence StackedItems, out bool fileAlreadyExist)
        {
            fileAlreadyExist = false;

            RenvonixLibraryRepository repo = getRepository();
            if (repo == null) { return; }

            IRenvonixLibraryFactory factory = repo.Factory;

            if (StackedItems.size() > 0)
            {
                object stackedItem = StackedItems.at(0);
                if (stackedItem is RenvonixLibraryFolder)
                {
                    RenvonixLibraryFolder folder = (RenvonixLibraryFolder)stackedItem ;
                    String name = folder.Name;
                    String Librarname = this.Name;
                    object test = getItemValue(name);

                    bool itemExist = false;
                    checkFolderHasDuplicates(folder, ref itemExist);

                    if (Librarname.Equals(name) || test != null || itemExist)
                    {
                        // Already has item with specific name
                        // Paste will fail
                        fileAlreadyExist = true;
                    }
                    else
                    {
                        // The stacked folder object itself is stored, with its Parent repointed;
                        // no copy is made here.
                        folder.Parent = this;
                        setItemValue(name, folder);
                    }
                }
                else if (stackedItem is RenvonixLibraryItem)
                {
                    RenvonixLibraryItem item = (RenvonixLibraryItem)stackedItem;
                    String name = item.Name;
                    object matKey = getItemValue(factory.LibraryFolderKey);
                    RenvonixLibraryFolder iFolder;
                    if (matKey != null)
                    {
                        iFolder = (RenvonixLibraryFolder)matKey;
                        if (getLibrary().getItemForName(name) != null)
                        {
                            // Already has item with specific name
                            // Paste will fail
                            fileAlreadyExist = true;
                        }
                        else
                        {
                            item.Parent = iFolder;
                            iFolder.setValue(name, item);
                        }
                    }
                    else
                    {
                        // With no such folder yet, a new writable one is built around the item,
                        // and no name check is made against the library.
                        RenvonixLibraryFolder newFolder = new RenvonixLibraryFolder();
                        newFolder.Tag = factory.LibraryFolderKey ;
                        newFolder.ReadOnly = false;
                        item.ReadOnly = false;
                        item.Parent = newFolder;
                        newFolder.setValue(name, item);
                        newFolder.Parent = this;
                        setItemValue(factory.LibraryFolderKey, newFolder);
                    }
                }
            }
        }

        /// <summary>
        /// Sets itemExist once any item at any depth has a name that getItemForName finds in this
        /// library. The flag is never reset, so callers pass in false. break ends only the current
        /// level. Requires a reachable repository.
        /// </summary>
        private void checkFolderHasDuplicates(RenvonixLibraryFolder folder, ref bool itemExist)
        {
            IEnumerator keys = folder.getItemKeys();
            if (keys != null)
            {
                while (keys.MoveNext())
                {
                    String key = (String)keys.Current;
                    object value = folder.getItemValue(key);
                    if (value is RenvonixLibraryFolder)
                    {
                        // Find duplicate in this subfolder
                        checkFolderHasDuplicates((RenvonixLibraryFolder)value, ref itemExist);
                    }
                    else if (value is RenvonixLibraryItem)
                    {
                        RenvonixLibraryItem item = (RenvonixLibraryItem)value;
                        if (getLibrary().getItemForName(item.Name) != null)
                        {
                            itemExist = true;
                            break;
                        }
                    }
                }
            }
        }
    }
}
