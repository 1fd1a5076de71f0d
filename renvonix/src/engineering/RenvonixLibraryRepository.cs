/*
 * Keeps the library wrappers, the factory that builds libraries and items, and a fixed set of
 * favorite slots. Lookups accept a name or a Guid, chosen by whether the key parses as a
 * System.Guid. favoritesMap maps each slot key from initFavorits to an item Guid. addFavorite
 * shifts the slots so the newest comes first, and removeFavorites blanks every slot and refills
 * them by scanning all libraries for items flagged Favorite.
 */
using com.renvonix.utils;
using com.objectspace.jgl;
using System;
using System.Collections;
using System.IO;
using Array = com.objectspace.jgl.Array;

namespace com.renvonix.engineering
{
    public class RenvonixLibraryRepository
    {
        private string type;

        private IRenvonixLibraryFactory libraryFactory = null;

        private Sequence renvonixLibraries = new Array();

        /// <summary>
        /// Empty slots hold "", " " or a value shifted down from the slot above.
        /// </summary>
        private HashMap favoritesMap = new HashMap();

        // favourites reference keys
        private Sequence favResourceKey = new Array();
        public RenvonixLibraryRepository(IRenvonixLibraryFactory factory)
        {
            this.libraryFactory = factory;
        }

        public void addLibrary(RenvonixLibrary library)
        {
            renvonixLibraries.add(library);
        }

        /// <summary>
        /// Compares by Guid when the argument parses as one, otherwise by Name. The match is exact
        /// and case-sensitive; the first match wins, and no match gives null.
        /// </summary>
        public RenvonixLibrary getLibrary(string libraryGuidOrName)
        {
            foreach (RenvonixLibrary library in RenvonixLibraries)
            {
                string key = library.Name;
                if (IsGuid(libraryGuidOrName))
                {
                    key = library.Guid;
                }

                if (key.Equals(libraryGuidOrName))
                {
                    return library;
                }
            }
            return null;
        }

        /// <summary>
        /// Any exception from Parse, including the one for null input, means not a Guid.
        /// </summary>
        public bool IsGuid(string inputStr)
        {
            try
            {
                System.Guid.Parse(inputStr);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Passes this repository as parent so the new library is added to its list.
        /// </summary>
        public RenvonixLibrary createNewLibrary(string name, out RenvonixLibrary library)
        {
            library = null;
            createNewLibrary(name, this, out library);
            return library;
        }

        /// <summary>
        /// Returns null when this repository already has the name, ignoring case. If parent is not
        /// a repository, the definition's Parent is null and the library is built but not added
        /// anywhere, so its folders cannot reach a repository.
        /// </summary>
        public RenvonixLibrary createNewLibrary(string name, object parent, out RenvonixLibrary library)
        {
            library = null;
            RenvonixLibraryRepository repo = null;

            if (isLibraryExist(name))
            {
                return library;
            }

            if (parent != null && parent is RenvonixLibraryRepository)
            {
                repo = (RenvonixLibraryRepository)parent;
            }

            IRenvonixLibraryFactory factory = Factory;
            RenvonixLibraryDefinition definition = new RenvonixLibraryDefinition();
            definition.Tag = factory.LibraryKey;
            definition.setValue("Name", name);
            definition.Parent = repo;
            definition.Guid = RenvonixLibraryFolder.getUniqueIdentifier();
            library = factory.newLibrary(definition);

            if (repo != null)
            {
                repo.addLibrary(library);
            }
            return library;
        }

        /// <summary>
        /// Refused only when a library with another Guid has updatedName ignoring case, so a change
        /// of case alone is allowed. The target must be in this list, because the entry found again
        /// by Guid is the one renamed.
        /// </summary>
        public void updateLibrary(object item, String updatedName, out RenvonixLibrary updatedLibrary)
        {
            updatedLibrary = null;
            if (item is RenvonixLibrary)
            {
                RenvonixLibrary renvonixLibrary = (RenvonixLibrary)item;

                bool itemRenamed = false;
                foreach (RenvonixLibrary library in RenvonixLibraries)
                {
                    if (!library.Guid.Equals(renvonixLibrary.Guid)
                      && library.Name.ToLower().Equals(updatedName.ToLower()))
                    {
                        itemRenamed = true;
                        break;
                    }
                }

                if (itemRenamed)
                {
                    updatedLibrary = null;
                    return;
                }

                updatedLibrary = getLibrary(renvonixLibrary.Guid);
                updatedLibrary.Name = updatedName;
            }
        }

        /// <summary>
        /// After the slot is blanked, all slots are cleared and rebuilt from the flags. The last
        /// favorite found ends in the first slot.
        /// </summary>
        public void removeFavorites(object item)
        {
            if (item is RenvonixLibraryItem)
            {
                RenvonixLibraryItem a = item as RenvonixLibraryItem;
                a.Favorite = false;
                removeFavorite(a.Guid);
            }
            clearAllFavorites();
            updateFavorite();
        }

        /// <summary>
        /// Seeds each slot key as empty and keeps other map entries. With null or no keys the key
        /// list is empty, so a fresh repository gets no slots.
        /// </summary>
        public void initFavorits(Sequence favResourceKeys)
        {
            this.favResourceKey = favResourceKeys ?? new Array();

            if (favResourceKeys == null || favResourceKeys.size() == 0)
            {
                return;
            }

            for (int i = 0; i < favResourceKeys.size(); i++)
            {
                favoritesMap.put(favResourceKeys.at(i), string.Empty);
            }
        }

        /// <summary>
        /// A missing slot gives "", which is not a Guid, so it is searched as a name.
        /// </summary>
        public RenvonixLibraryItem getFavorite(string favKey)
        {
            string value = getFavoriteGUID(favKey);
            return getItemForKey(value);
        }

        /// <summary>
        /// Walks depth-first and pushes each favorite's Guid into the first slot, moving earlier
        /// hits down.
        /// </summary>
        private void pick(IEnumerator itemKeys, com.renvonix.utils.LinearMap itemValues)
        {
            IEnumerator IThemes = itemKeys;
            if (IThemes != null)
            {
                while (IThemes.MoveNext())
                {
                    String key = (String)IThemes.Current;
                    Object value = itemValues.get(key);
                    if (value is RenvonixLibraryFolder)
                    {
                        RenvonixLibraryFolder folder = (RenvonixLibraryFolder)value;
                        pick(folder.getItemKeys(), folder.getValues());
                    }
                    else if (value is RenvonixLibraryItem)
                    {
                        RenvonixLibraryItem item = (RenvonixLibraryItem)value;
                        if (item.Favorite)
                        {
                            addFavorite(item.Guid);
                        }
                    }
                }
            }

        }

        public void updateFavorite()
        {
            foreach (RenvonixLibrary library in RenvonixLibraries)
            {
                pick(library.getItemKeys(), library.getValues());
            }
        }

        public void addFavorite(object item)
        {
            if (item is RenvonixLibraryItem)
            {
                RenvonixLibraryItem a = item as RenvonixLibraryItem;
                a.Favorite = true;

                // Unflags the item this fixed slot key names, if one is found, before the push.
                RenvonixLibraryItem preItem = getFavorite("DE_MAT_FAV_10");
                if (preItem!=null)
                    preItem.Favorite = false;

                addFavorite(a.Guid);
            }
        }

        /// <summary>
        /// Puts guid in the first slot and moves each value down one slot, dropping the last slot's
        /// old value; slots [A,B,C] plus D become [D,A,B]. The count comes from the map size, so
        /// the map must hold just the slot keys. Nothing happens with none or more than ten
        /// entries. A Guid already present is added again.
        /// </summary>
        public void addFavorite(string guid)
        {
            int lastIndex = favoritesMap.size() - 1;
            if (lastIndex < 0 || lastIndex > 9)
            {
                return;
            }

            // shift the existing favorites down by one slot
            for (int i = lastIndex; i > 0; i--)
            {
                favoritesMap.put(favResourceKey.at(i), favoritesMap.get(favResourceKey.at(i - 1)));
            }
            favoritesMap.put(favResourceKey.at(0), guid);
        }

        /// <summary>
        /// Uses a single space, which getFavorite then searches as a name.
        /// </summary>
        public void clearAllFavorites()
        {
            foreach (string s in favResourceKey)
            {
                favoritesMap.put(s, " ");
            }
        }

        /// <summary>
        /// Blanks only slots holding guid, so gaps can stay in the middle.
        /// </summary>
        public void removeFavorite(string guid)
        {
            IEnumerator keys = favoritesMap.keys();
            if (keys != null)
            {
                while (keys.MoveNext())
                {
                    String key = (String)keys.Current;
                    object value = favoritesMap.get(key);
                    if (value != null && value.Equals(guid))
                    {
                        favoritesMap.put(key, "");
                    }
                }
            }
        }

        private String getFavoriteGUID(String favKey)
        {
            object guid = favoritesMap.get(favKey);
            String value = "";
            if (guid != null)
            {
                value = (String)guid;
            }
            return value;
        }

        public Sequence RenvonixLibraries
        {
            get { return renvonixLibraries; }
        }

        public string Type
        {
            get { return type; }
            set { type = value; }
        }

        /// <summary>
        /// Keeps library order and any duplicates across libraries.
        /// </summary>
        public Sequence getAllItems()
        {
            Array items = new Array();

            foreach (RenvonixLibrary library in RenvonixLibraries)
            {
                foreach(RenvonixLibraryItem item in library.getAllItems())
                {
                    items.add(item);
                }
            }

            return items;
        }

        /// <summary>
        /// Deletes the exported file (name plus export extension) before removing the first
        /// non-legacy match, ignoring case. break stops enumeration right after the sequence
        /// changes.
        /// </summary>
        public void removeLibrary(string libraryName)
        {
            foreach (RenvonixLibrary library in RenvonixLibraries)
            {
                if (!library.Legacy && library.Name.ToLower().Equals(libraryName.ToLower()))
                {
                    clearFileFromDirectory(library.Name + Factory.ExportTempFileExtension, Factory.ResourceFolderName);
                    RenvonixLibraries.remove(library);
                    break;
                }
            }
        }

        public bool isLibraryExist(string importedLibName)
        {
            bool itemExist = false;
            foreach (RenvonixLibrary library in RenvonixLibraries)
            {
                if (library.Name.ToLower().Equals(importedLibName.ToLower()))
                {
                    itemExist = true;
                    break;
                }
            }
            return itemExist;
        }

        /// <summary>
        /// Skips libraries whose name exactly equals ignoreLibraryName; null searches all.
        /// </summary>
        public bool isItemExist(string materialGUID, string ignoreLibraryName = null)
        {
            bool itemExist = false;
            foreach (RenvonixLibrary library in RenvonixLibraries)
            {
                string libraryName = library.Name;
                if (ignoreLibraryName == null || 
                    (ignoreLibraryName != null && !ignoreLibraryName.Equals(libraryName)))
                {
                    if (library.getItemForGuid(materialGUID) != null)
                    {
                        itemExist = true;
                        break;
                    }
                }
            }
            return itemExist;
        }

        /// <summary>
        /// Every library named like importedLib, including importedLib if added, is skipped.
        /// </summary>
        public bool isLibraryHasDuplicates(RenvonixLibrary importedLib)
        {
            bool itemExist = false;
            Sequence importedItems = importedLib.getAllItems();
            foreach (RenvonixLibraryItem item in importedItems)
            {
                if (isItemExist(item.Guid, importedLib.Name))
                {
                    return true;
                }
            }
            return false;
        }

        public HashMap FavoritesMap
        {
            get { return favoritesMap; }
        }

        public IRenvonixLibraryFactory Factory
        {
            get { return libraryFactory; }
        }

        /// <summary>
        /// Any exception, such as a missing folder, goes to ApplicationContext.report rather than
        /// being thrown.
        /// </summary>
        public void clearFileFromDirectory(string fileName, string resourseFolderName)
        {
            try
            {
                string userIsolatedDir = ApplicationContext.SystemFilesDirectoryPath;
                DirectoryInfo outputDir = new DirectoryInfo(userIsolatedDir + Path.DirectorySeparatorChar + resourseFolderName);

                foreach (var file in outputDir.GetFiles())
                {
                    if (file.Name.Equals(fileName))
                    {
                        file.Delete();
                    }
                }
            }
            catch(Exception e)
            {
                ApplicationContext.report(e);
            }
            
        }

        /// <summary>
        /// Libraries are cloned with generateUniqueIds false, so Guids match the originals.
        /// Favorites, slot keys and Type are not copied, and the factory is shared.
        /// </summary>
        public RenvonixLibraryRepository Clone()
        {
            RenvonixLibraryRepository clone = new RenvonixLibraryRepository(this.libraryFactory);
            foreach (object obj in RenvonixLibraries)
            {
                RenvonixLibrary library = (RenvonixLibrary)obj;
                RenvonixLibrary libraryClone = library.Clone(false);
                clone.addLibrary(libraryClone);
            }
            return clone;
        }

        public RenvonixLibraryItem getItemForKey(string itemKey)
        {
            RenvonixLibraryItem item = null;
            foreach (RenvonixLibrary library in RenvonixLibraries)
            {
                item = getItemFromLibrary(library, itemKey);
                if (item != null) { break; }
            }
            return item;
        }

        public RenvonixLibraryItem getItemForKey(RenvonixLibrary renvonixLibrary, string itemKey)
        {
            return getItemFromLibrary(renvonixLibrary, itemKey);
        }

        /// <summary>
        /// A Guid-shaped key is looked up by Guid only; legacy and other libraries use the same
        /// name lookup.
        /// </summary>
        private RenvonixLibraryItem getItemFromLibrary(RenvonixLibrary library, string itemKey)
        {
            RenvonixLibraryItem item = null;
            
            object searchResult = null;
            if (IsGuid(itemKey))
            {
                searchResult = library.getItemForGuid(itemKey);
            }
            else if (library.Legacy)
            {
                searchResult = library.getItemForName(itemKey);
            }
            else
            {
                searchResult = library.getItemForName(itemKey);
            }
           
            if (searchResult != null)
            {
                item = (RenvonixLibraryItem)searchResult;
                return item;
            }
            return item;
        }

        /// <summary>
        /// On no match the out value is whatever the last library set, or null when there are no
        /// libraries.
        /// </summary>
        public bool itemExistInLibrary(string importedItemName, string itemKey, string libraryName, out RenvonixLibraryItem renvonixLibraryItem)
        {
            bool itemExist = false;
            renvonixLibraryItem = null;

            foreach (RenvonixLibrary library in RenvonixLibraries)
            {
                itemExist = library.itemExistInLibrary(importedItemName, itemKey, libraryName, out renvonixLibraryItem);
                if (itemExist)
                {
                    return itemExist;
                }
            }
            return itemExist;
        }

        public bool itemMultipleItemExistInLibrary(string importedItemName, string libraryName, out Sequence renvonixLibraryItems)
        {
            bool itemExist = false;
            renvonixLibraryItems = null;

            foreach (RenvonixLibrary library in RenvonixLibraries)
            {
                itemExist = library.itemMultipleItemExistInLibrary(importedItemName, libraryName, out renvonixLibraryItems);
                if (itemExist)
                {
                    return itemExist;
                }
            }
            return itemExist;
        }

    }
}
