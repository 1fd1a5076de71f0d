using com.objectspace.jgl;
using com.renvonix.utils;
using System.Linq;
using System.Collections;
using System;
using System.Runtime.Remoting.Contexts;
using Array = com.objectspace.jgl.Array;

namespace com.renvonix.engineering
{
    /// <summary>
    /// Wraps a Library object. The object is a folder structure for accessing custom library items.
    /// <para>
    /// Developers can leverage these calls if they have created their own custom library item definitions. 
    /// </para>
    /// </summary>
    public class RenvonixLibrary : IRenvonixLibraryNode
    {
        #region Private members
        private RenvonixLibraryDefinition libraryDefinition;

        #endregion

        public RenvonixLibrary(RenvonixLibraryDefinition libraryDefinition)
        {
            this.libraryDefinition = libraryDefinition;
        }
        /// <summary>
        /// Returns the name of the library.
        /// </summary>
        public string Name
        {
            get { return LibraryDefinition.Name; }
            set { LibraryDefinition.Name = value; }
        }
        /// <summary>
        /// Returns the library guid.
        /// </summary>
        public string Guid
        {
            get { return LibraryDefinition.Guid; }
            set { LibraryDefinition.Guid = value; }
        }
        /// <summary>
        /// Returns true / false if the library is legacy.
        /// </summary>
        public bool Legacy
        {
            get
            {
                // Stored as the strings "True" and "False". Any other value, and a missing entry,
                // reads as false. The match is case-sensitive.
                Object value = LibraryDefinition.getValue("Legacy");
                if (value != null)
                {
                    if (((String)value).Equals("True"))
                        return true;
                }
                return false;
            }
            set
            {
                String val = (value == true) ? "True" : "False";
                LibraryDefinition.setValue("Legacy", val);
            }
        }

        /// <summary>
        /// Returns the Parent for this object.
        /// </summary>
        public Object Parent
        { get { return LibraryDefinition.Parent; } set { LibraryDefinition.Parent = value; } }
        /// <summary>
        /// Returns a boolean value indicating if the library is 'Read Only'.
        /// </summary>
        public bool ReadOnly { get { return LibraryDefinition.ReadOnly; } set { LibraryDefinition.ReadOnly = value; } }


        private RenvonixLibraryDefinition LibraryDefinition
        {
            get
            {
                return libraryDefinition;
            }
        }

        /// <summary>
        /// Depth-first search that stops at the first match within the folder being scanned. The
        /// return only leaves the current call, though, so the loops of enclosing folders keep
        /// going, and a later match in an outer folder can overwrite the result. Name or guid is
        /// compared ignoring case.
        /// </summary>
        private void pick(RenvonixLibraryFolder folder, String itemKey, Boolean useName, ref RenvonixLibraryItem renvonixLibraryItem)
        {
            IEnumerator keys = folder.getKeys();
            if (keys != null)
            {
                while (keys.MoveNext())
                {
                    String key = (String)keys.Current;
                    Object obj = folder.getValue(key);
                    if (obj is RenvonixLibraryFolder)
                        pick((RenvonixLibraryFolder)obj, itemKey, useName, ref renvonixLibraryItem);
                    else if (obj is RenvonixLibraryItem)
                    {
                        RenvonixLibraryItem item = (RenvonixLibraryItem)obj;
                        String currentItem = useName ? item.Name : item.Guid;
                        // itemKey must be non-null, and every item reached needs a non-null Name
                        // (or Guid when searching by guid). Otherwise this throws.
                        if (currentItem.ToLower().Equals(itemKey.ToLower()))
                        {
                            renvonixLibraryItem = item;
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Collects every item whose name or guid matches, ignoring case, across all nested
        /// folders, and adds them to the caller's sequence.
        /// </summary>
        private void pick(RenvonixLibraryFolder folder, String itemKey, Boolean useName, ref Sequence renvonixLibraryItems)
        {
            IEnumerator keys = folder.getKeys();
            if (keys != null)
            {
                while (keys.MoveNext())
                {
                    String key = (String)keys.Current;
                    Object obj = folder.getValue(key);
                    if (obj is RenvonixLibraryFolder)
                        pick((RenvonixLibraryFolder)obj, itemKey, useName, ref renvonixLibraryItems);
                    else if (obj is RenvonixLibraryItem)
                    {
                        RenvonixLibraryItem item = (RenvonixLibraryItem)obj;
                        String currentItem = useName ? item.Name : item.Guid;
                        if (currentItem.ToLower().Equals(itemKey.ToLower()))
                        {
                            RenvonixLibraryItem renvonixLibraryItem = item;
                            renvonixLibraryItems.add(renvonixLibraryItem);
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Finds an item with the given name, ignoring case, while skipping the item that shares
        /// currentSelectedItem's guid. That way a renamed item is not reported as clashing with
        /// itself. A null currentSelectedItem checks every item.
        /// </summary>
        private void pick(RenvonixLibraryItem currentSelectedItem, RenvonixLibraryFolder folder, String itemName, ref RenvonixLibraryItem renvonixLibraryItem)
        {
            IEnumerator keys = folder.getKeys();
            if (keys != null)
            {
                while (keys.MoveNext())
                {
                    String key = (String)keys.Current;
                    Object obj = folder.getValue(key);
                    if (obj is RenvonixLibraryFolder)
                        pick(currentSelectedItem, obj as RenvonixLibraryFolder, itemName, ref renvonixLibraryItem);
                    else if (obj is RenvonixLibraryItem)
                    {
                        RenvonixLibraryItem item = (RenvonixLibraryItem)obj;
                        if (currentSelectedItem == null || !item.Guid.Equals(currentSelectedItem.Guid))
                        {
                            if (itemName.ToLower().Equals(item.Name.ToLower()))
                            {
                                renvonixLibraryItem = item;
                                return;
                            }
                        }
                    }
                }
            }
        }

        #region Public methods
        /// <summary>
        /// Retrieves a custom library item based on a guid value.
        /// </summary>
        /// <param name="guid">The guid value used for the search.</param>
        /// <returns>The custom library item found (or a null object).</returns>
        public RenvonixLibraryItem getItemForGuid(String guid)
        {
            RenvonixLibraryItem renvonixLibraryItem = null;
            // The definition is cast to a folder, so the whole library tree is searched starting
            // at its root.
            pick((RenvonixLibraryFolder)libraryDefinition, guid, false, ref renvonixLibraryItem);
            return renvonixLibraryItem;
        }
        /// <summary>
        /// Retrieves a custom library item based on a defined name value. This
        /// method will return the first item found.
        /// </summary>
        /// <param name="itemName">The name value used for the search.</param>
        /// <returns>The custom library item found (or a null object).</returns>
        public RenvonixLibraryItem getItemForName(String itemName)
        {
            RenvonixLibraryItem renvonixLibraryItem = null;
            // Null becomes an empty string and surrounding spaces are dropped, so " Bolt " finds
            // "bolt". Guid lookups are not trimmed.
            itemName = (itemName != null) ? itemName.Trim() : "";
            pick((RenvonixLibraryFolder)libraryDefinition, itemName, true, ref renvonixLibraryItem);
            return renvonixLibraryItem;
        }

        public Sequence getItemsForName(String itemName)
        {
            Sequence renvonixLibraryItems = new Array();
            itemName = (itemName != null) ? itemName.Trim() : "";
            pick((RenvonixLibraryFolder)libraryDefinition, itemName, true, ref renvonixLibraryItems);
            return renvonixLibraryItems;
        }

        private RenvonixLibraryItem isItemExistInLibrary(String itemName, RenvonixLibraryItem currentSelection = null)
        {
            RenvonixLibraryItem renvonixLibraryItem = null;
            pick(currentSelection, (RenvonixLibraryFolder)libraryDefinition, itemName, ref renvonixLibraryItem);
            return renvonixLibraryItem;
        }

        public virtual Sequence getMaterialSubFolders()
        {
            return null;
        }

        /// <summary>
        /// Retrieves a list of custom library folder items.
        /// </summary>
        /// <returns>List of folder items (or null).</returns>
        public Sequence getFolders()
        {
            return libraryDefinition.getFolders();
        }
        /// <summary>
        /// Removes the first match within each folder it scans, but the search carries on through
        /// sibling folders, so a match can be removed from several folders. Unlike pick, the
        /// comparison here is case-sensitive.
        /// </summary>
        private void deleteItem(RenvonixLibraryFolder folder, String itemKey, Boolean useName)
        {
            IEnumerator keys = folder.getKeys();
            if (keys != null)
            {
                while (keys.MoveNext())
                {
                    String key = (String)keys.Current;
                    Object obj = folder.getValue(key);
                    if (obj is RenvonixLibraryFolder)
                        deleteItem((RenvonixLibraryFolder)obj, itemKey, useName);
                    else if (obj is RenvonixLibraryItem)
                    {
                        RenvonixLibraryItem item = (RenvonixLibraryItem)obj;
                        String currentItem = useName ? item.Name : item.Guid;
                        // Returning straight after resetEntry stops this folder's key enumeration
                        // from going on after the folder has been changed.
                        if (currentItem.Equals(itemKey))
                        {
                            folder.resetEntry(key, false);
                            return;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Gets all custom library items.
        /// </summary>
        /// <returns>A list of custom library items.</returns>
        public Array getAllItems()
        {
            Array array = new Array();
            if (libraryDefinition != null)
            {
                libraryDefinition.getAllItems(array);
            }
            return array;
        }
        /// <summary>
        /// Deletes a custom library item using its guid value to find the item.
        /// </summary>
        /// <param name="libraryItemGUID">The guid value of the library item.</param>
        public void deleteItem(String libraryItemGUID)
        {
            deleteItem((RenvonixLibraryFolder)libraryDefinition, libraryItemGUID, false);
        }

        /// <summary>
        /// Stores the folder under its name as the key, which replaces any existing entry with the
        /// same name.
        /// </summary>
        public RenvonixLibraryFolder newRenvonixLibraryFolder(String name)
        {
            RenvonixLibraryFolder folder = new RenvonixLibraryFolder();
            folder.Parent = LibraryDefinition;
            folder.Tag = name;
            folder.ReadOnly = false;
            LibraryDefinition.setValue(name, folder);
            return folder;
        }

        /// <summary>
        /// Returns the library name.
        /// </summary>
        public String LibraryName
        {
            get { return LibraryDefinition.LibraryName; }
        }
        /// <summary>
        /// Returns the tag name.
        /// </summary>
        public String Tag { get { return LibraryDefinition.Tag; } set { LibraryDefinition.Tag = value; } }
        /// <summary>
        /// Returns an enumeration of all keys from library file.
        /// </summary>
        /// <returns>Enumeration of keys.</returns>
        public IEnumerator getItemKeys()
        {
            return LibraryDefinition.getKeys();
        }
        /// <summary>
        /// Returns from the library file the value corresponding to key passed
        /// in. The object will either be a string / number / folder, etc.
        /// </summary>
        /// <param name="path">The key name to search for.</param>
        /// <returns>The object corresponding to the key name.</returns>
        public Object getItemValue(String path)
        {
            return LibraryDefinition.getValue(path);
        }
        /// <summary>
        /// Sets into the library file the value for a corresponding key passed
        /// in. The object can either be a string / number or folder.
        /// </summary>
        /// <param name="path">The key name to link the value to.</param>
        /// <param name="value">The object to be linked.</param>
        public void setItemValue(String path, Object value)
        {
            LibraryDefinition.setValue(path, value);
        }

        public void removeKey(String key)
        {
            // resetEntry is only called for a key that currently holds a value. A missing key is a
            // no-op.
            if (getItemValue(key) != null)
                LibraryDefinition.resetEntry(key, false);
        }

        /// <summary>
        /// Determines if an item key exists in the library.
        /// </summary>
        /// <param name="itemName">The key name to search for.</param>
        /// <returns>True / false if the item is found.</returns>
        public Boolean isItemExist(string itemName)
        {
            return LibraryDefinition.isItemExist(itemName);
        }

        public LinearMap getValues()
        {
            return LibraryDefinition.Mapping;
        }

        public void createNewFolder(String name, out RenvonixLibraryFolder newFolder, Boolean hidden = false, String tag = "Folder")
        {
            LibraryDefinition.createNewFolder(name, out newFolder, hidden, tag);
        }

        /// <param name="defaultItem">Default RenvonixLibraryItemDefinition used to create the definition.</param>
        public RenvonixLibraryItem createItemDefinition(RenvonixLibraryItemDefinition defaultItem)
        {
            return LibraryDefinition.createItemDefinition(defaultItem);
        }

        public void pickFavorites(ref Sequence array)
        {
            LibraryDefinition.pickFavorites(ref array);
        }

        public void pasteItem(Sequence StackedItems, out Boolean fileAlreadyExist)
        {
            LibraryDefinition.pasteItem(StackedItems, out fileAlreadyExist);
        }

        public RenvonixLibraryDefinition getLibraryData()
        { return LibraryDefinition; }

        /// <summary>
        /// Returns false at once when libraryName does not equal this library's Name exactly. A
        /// guid match takes priority over a name match when the result item is chosen.
        /// </summary>
        public bool itemExistInLibrary(String importedItemName, String itemKey, String libraryName, out RenvonixLibraryItem renvonixLibraryItem)
        {
            bool result = false;
            renvonixLibraryItem = null;
            if (Name.Equals(libraryName))
            {
                RenvonixLibraryItem resultItem1 = getItemForGuid(itemKey);
                RenvonixLibraryItem resultItem2 = getItemForName(importedItemName);
                if (resultItem1 != null || resultItem2 != null)
                {
                    result = true;
                    renvonixLibraryItem = resultItem1 == null ? resultItem2 : resultItem1;
                }
            }
            return result;
        }

        /// <summary>
        /// Reports true only when at least two items share the name. A single match, or none, gives
        /// false and leaves the out value null.
        /// </summary>
        public bool itemMultipleItemExistInLibrary(String importedItemName, String libraryName, out Sequence renvonixLibraryItem)
        {
            bool result = false;
            renvonixLibraryItem = null;
            if (Name.Equals(libraryName))
            {
                Sequence resultItem1 = getItemsForName(importedItemName);
                if (resultItem1 != null && resultItem1.size() > 1)
                {
                    result = true;
                    renvonixLibraryItem = resultItem1;
                }
            }
            return result;
        }

        /// <summary>
        /// itemKey is compared against item names, not guids, which makes this a name clash check
        /// that leaves out currentSelection itself.
        /// </summary>
        public bool itemExistInLibrary(RenvonixLibraryItem currentSelection, String itemKey)
        {
            bool result = false;
            if (isItemExistInLibrary(itemKey, currentSelection) != null)
                result = true;
            return result;
        }

        public virtual RenvonixLibrary Clone(Boolean generateUniqueIds = false)
        {
            return new RenvonixLibrary((RenvonixLibraryDefinition)LibraryDefinition.Clone(generateUniqueIds));
        }

        #endregion
    }
}
