/*
 * Presents a RenvonixLibraryItemDefinition as a library node. Name, ID, tag, read-only state,
 * parent and keyed values are all read from and written to that definition, so wrappers of one
 * definition share data. The favorite flag is stored as the string "True" or "False". Renaming
 * checks with the library and then re-keys the parent's entry, and cloning copies the definition
 * and wraps the copy.
 */
using com.renvonix.utils;
using com.objectspace.jgl;
using System;
using System.Collections;

namespace com.renvonix.engineering
{
    public class RenvonixLibraryItem : IRenvonixLibraryNode
    {
        private RenvonixLibraryItemDefinition renvonixLibraryItemDefinition;

        public RenvonixLibraryItem(RenvonixLibraryItemDefinition libraryItemDefinition)
        {
            this.renvonixLibraryItemDefinition = libraryItemDefinition;
        }

        public string Name
        {
            get { return RenvonixLibraryItemDefinition.Name; }
            set { RenvonixLibraryItemDefinition.Name = value; }
        }

        public string Guid
        {
            get { return RenvonixLibraryItemDefinition.Guid; }
            set { RenvonixLibraryItemDefinition.Guid = value; }
        }

        /// <summary>
        /// Typed as the base folder so forwarding uses folder members; getLibraryItemData casts it
        /// back.
        /// </summary>
        private RenvonixLibraryFolder RenvonixLibraryItemDefinition
        {
            get { return renvonixLibraryItemDefinition; }
        }

        public string LibraryName
        {
            get { return RenvonixLibraryItemDefinition.LibraryName; }
        }

        public bool Favorite
        {
            get
            {
                // Only exactly "True" reads as true, so a missing entry or "true" counts as false.
                // A non-string value makes the cast throw.
                object value = RenvonixLibraryItemDefinition.getValue("Favorite");
                if (value != null && ((String)value).Equals("True"))
                {
                    return true;
                }
                return false;
            }
            set
            {
                String valueString = value ? "True" : "False";
                RenvonixLibraryItemDefinition.setValue("Favorite", valueString);
            }
        }

        public IEnumerator getItemKeys()
        {
            return RenvonixLibraryItemDefinition.getKeys();
        }

        public object getItemValue(string path)
        {
            return RenvonixLibraryItemDefinition.getValue(path);
        }

        public String Tag
        {
            get { return RenvonixLibraryItemDefinition.Tag; }
            set { RenvonixLibraryItemDefinition.Tag = value; }
        }

        public void setItemValue(string path, object value)
        {
            RenvonixLibraryItemDefinition.setValue(path, value);
        }

        public void removeKey(string key)
        {
            if (getItemValue(key) != null)
            {
                RenvonixLibraryItemDefinition.resetEntry(key);
            }
        }

        public bool isItemExist(String itemName)
        {
            return RenvonixLibraryItemDefinition.isItemExist(itemName);
        }

        public bool ReadOnly
        {
            get { return RenvonixLibraryItemDefinition.ReadOnly; }
            set { RenvonixLibraryItemDefinition.ReadOnly = value; }
        }

        public com.renvonix.utils.LinearMap getValues()
        {
            return RenvonixLibraryItemDefinition.Mapping;
        }

        public object Parent
        {
            get
            {
                return RenvonixLibraryItemDefinition.Parent;
            }
            set
            {
                RenvonixLibraryItemDefinition.Parent = value;
            }
        }

        /// <summary>
        /// Leaves the result null when the library reports an item for this selection under the new
        /// name. With a parent, the entry under the old name is reset and re-added under the new
        /// one. With no parent, the result is set but the name is left unchanged.
        /// </summary>
        public void updateLibraryItem(string name, out RenvonixLibraryItem renvonixLibraryItem)
        {
            renvonixLibraryItem = null;
            if (this.RenvonixLibraryItemDefinition.itemExistInLibrary(this, name))
            {
                renvonixLibraryItem = null;
                return;
            }
            renvonixLibraryItem = this;
            String tempName = this.renvonixLibraryItemDefinition.Name;
            object parent = this.RenvonixLibraryItemDefinition.Parent;
            if (parent != null)
            {
                RenvonixLibraryFolder library = (RenvonixLibraryFolder)parent;
                library.resetEntry(tempName);
                this.renvonixLibraryItemDefinition.Name = name;
                library.setValue(name, renvonixLibraryItem);
            }
        }

        public RenvonixLibraryItemDefinition getLibraryItemData()
        {
            return this.RenvonixLibraryItemDefinition as RenvonixLibraryItemDefinition;
        }

        /// <summary>
        /// The copy's Parent is not set; with generateUniqueIds true it gets a fresh ID.
        /// </summary>
        public virtual RenvonixLibraryItem Clone(bool generateUniqueIds = true)
        {
            RenvonixLibraryItemDefinition itemDef = (RenvonixLibraryItemDefinition)this.renvonixLibraryItemDefinition.Clone(generateUniqueIds);
            return new RenvonixLibraryItem(itemDef);
        }
    }
}
