/*
 * Keeps an ordered collection of loose items and named groups, where each group holds its own
 * ordered member list. The contents list holds root-level items and groups in display order, and
 * the name map finds groups by name. Every registration path (addGroup, createNewGroup,
 * createNewGroupAt, insertGroupAtIndex) writes both and gives the group a back reference, so a
 * later setName re-keys the map. Many operations use a flat index: root items and group members
 * counted in contents order, with the groups themselves not counted. Subclasses supply concrete
 * groups through the newGroup factory.
 */
using System;
using com.objectspace.jgl;

namespace com.renvonix.utils {
    public abstract class GroupManager {
        /// <summary>
        /// Root-level sequence of loose items and groups in display order; its order defines the
        /// flat index used by getFlatListOfItems, insertItemAtIndex and removeItemAtIndex.
        /// </summary>
        protected DList contents;
        /// <summary>
        /// Maps each registered group's name to the group; onRenamedGroup re-keys it so that
        /// lookups by the current name keep working.
        /// </summary>
        protected HashMap groupNameToGroup;
        /// <summary>
        /// Factory the subclass implements; createNewGroup and createNewGroupAt call it only after
        /// checking that the name is unused.
        /// </summary>
        protected abstract Group newGroup(string groupName, int groupType);
        /// <summary>
        /// The given list becomes the live contents, so entries already in it count as root
        /// entries; the name map starts empty.
        /// </summary>
        public GroupManager(DList list) {
            contents = list;
            groupNameToGroup = new HashMap();
        }
        /// <summary>
        /// Groups are refused here because this path does not register them in the name map;
        /// addGroup or createNewGroup do that.
        /// </summary>
        public virtual bool addItem(object item) {
            if (item is IGroup) {
                return false;
            }
            contents.add(item);
            return true;
        }
        public virtual bool addItemToGroup(object item, Group group) {
            if(item is IGroup) {
                return false;
            }
            // Some group must be registered under the passed group's current name, otherwise the
            // call returns false; the item is appended to the end of the group.
            object groupItem = groupNameToGroup.get(group.getName());
            if (groupItem == null) {
                return false;
            }
            group.addItem(item);
            return true;
        }
        public virtual bool addGroup(Group group) {
            if(group == null) {
                return false;
            }
            // Names are unique: a second group with an existing name is refused and nothing
            // changes.
            object groupItem = groupNameToGroup.get(group.getName());
            if (groupItem != null) {
                return false;
            }
            contents.add(group);
            groupNameToGroup.add(group.getName(), group);
            // The back reference lets a later setName on the group update this manager's map.
            group.setGroupManager(this);
            return true;
        }
        /// <summary>
        /// Returns null when the name is taken; otherwise the new group is appended after all
        /// current root entries.
        /// </summary>
        public virtual Group createNewGroup(string groupName, int groupType) {
            Group newGroup = (Group)groupNameToGroup.get(groupName);
            if (newGroup != null) {
                return null;
            }
            newGroup = this.newGroup(groupName, groupType);
            contents.add(newGroup);
            groupNameToGroup.add(groupName, newGroup);
            newGroup.setGroupManager(this);
            return newGroup;
        }
        public virtual void clear() {
            // The loop casts each enumerated map entry to Group and empties its member list before
            // both containers are cleared.
            foreach( Group group in groupNameToGroup) {
                group.clear();
            }
            contents.clear();
            groupNameToGroup.clear();
        }
        /// <summary>
        /// Places a new group where itemOrGroup sits at root level and can move that item into it.
        /// Returns null if the name is taken, the argument is null, or it is not a root entry.
        /// Example: contents [a,b,c] with createNewGroupAt(b, true, "G", t) gives [a,G{b},c].
        /// </summary>
        public virtual IGroup createNewGroupAt(object itemOrGroup, bool moveItemToGroup, string groupName, int groupType) {
            Group newGroup = (Group)groupNameToGroup.get(groupName);
            if (newGroup != null) {
                return null;
            }
            if (itemOrGroup == null) {
                return null;
            }
            DListIterator indexItem = contents.find(itemOrGroup);
            if (indexItem.Equals( contents.end()) ) {
                return null;
            }
            // A group is never moved inside another group, so in that case the new group is only
            // inserted in front of it.
            if (itemOrGroup is IGroup) {
                moveItemToGroup = false;
            }
            newGroup = this.newGroup(groupName, groupType);            
            // Inserting at the found iterator puts the new group in front of the item, so the
            // group takes over the item's slot.
            contents.insert(indexItem, newGroup);
            groupNameToGroup.add(groupName, newGroup);
            newGroup.setGroupManager(this);
            if (moveItemToGroup) {
                newGroup.addItem(itemOrGroup);
                contents.remove(itemOrGroup);
            }
            return newGroup;
        }
        /// <summary>
        /// Dissolves a root-level group: its members are spliced in front of the group's slot, then
        /// the group is removed from contents and from the map. Example: [a,G{x,y},b] becomes
        /// [a,x,y,b]. Returns null if the group is not at root level.
        /// </summary>
        public IGroup removeGroup(IGroup group) {
            DListIterator groupItem = contents.find(group);
            if (groupItem.Equals(contents.end()) ) {
                return null;
            }
            DList items = ((Group)group).getItemList();
            contents.insert(groupItem, items.begin(), items.end());
            contents.remove(group);
            groupNameToGroup.remove(group.getName());
            return group;
        }
        /// <summary>
        /// Takes the largest number between the first '&lt;' and the first '&gt;' of every
        /// registered name starting with baseName, and returns baseName with that number plus one.
        /// Example: "Part&lt;1&gt;" and "Part&lt;3&gt;" with base "Part" give "Part&lt;4&gt;", and
        /// no numbered match gives "Part&lt;1&gt;". Prefix matching means "PartX&lt;7&gt;" also
        /// counts. Bracket text that does not parse as an int is ignored.
        /// </summary>
        public string generateNewGroupName(string baseName) {
            int maxValue = 0;
            System.Collections.IEnumerator enumerator = groupNameToGroup.keys();
            while (enumerator.MoveNext()) {
                string groupName = (string)enumerator.Current;
                if (groupName.StartsWith(baseName)) {
                    int index1 = groupName.IndexOf('<');
                    int index2 = groupName.IndexOf('>');
                    int number;
                    if(index1 != -1 && index2 != -1) {
                        if(int.TryParse(groupName.Substring(index1+1,index2-index1-1),out number)) {
                            maxValue = (number > maxValue) ? number : maxValue;
                        }
                    }
                }
            }
            maxValue++;
            return baseName + "<" + maxValue.ToString() + ">";
        }
        public IGroup getGroupFromName(string groupName) {
            object groupItem = groupNameToGroup.get(groupName);
            if(groupItem != null) {
                return (IGroup)groupItem;
            }
            return null;
        }
        /// <summary>
        /// Builds a new list in flat order: each root item as it is, or each group's members in
        /// order, with the groups themselves left out. Example: [a,G{x,y},b] gives [a,x,y,b].
        /// </summary>
        public DList getFlatListOfItems() {
            DList flatList = new DList();
            DListIterator iterator = contents.begin();
            while (!iterator.atEnd()) {
                object item = iterator.get();
                if (item is Group) {
                    DListIterator itemIterator = ((Group)item).getItemList().begin();
                    while (!itemIterator.atEnd()) {
                        flatList.add(itemIterator.get());
                        itemIterator.advance();
                    }
                } else {
                    flatList.add(item);
                }
                iterator.advance();
            }
            return flatList;
        }
        /// <summary>
        /// Returns only the non-group root entries, leaving out groups and their members.
        /// </summary>
        public DList getRootItems() {
            DList list = new DList();
            DListIterator iterator = contents.begin();
            while (!iterator.atEnd()) {
                object item = iterator.get();
                if (!(item is IGroup)) {
                    list.add(item);
                }
                iterator.advance();
            }
            return list;
        }
        /// <summary>
        /// Returns root items and groups in order, without expanding the members of any group.
        /// </summary>
        public DList getRootItemsAndGroups() {
            DList list = new DList();
            DListIterator iterator = contents.begin();
            while (!iterator.atEnd()) {
                list.add(iterator.get());
                iterator.advance();
            }
            return list;
        }
        public DList getAllGroups() {
            DList list = new DList();
            DListIterator iterator = contents.begin();
            while (!iterator.atEnd()) {
                object item = iterator.get();
                if (item is IGroup) {
                    list.add(item);
                }
                iterator.advance();
            }
            return list;
        }
        /// <summary>
        /// Searches every registered group's member list and returns the first group that contains
        /// the item; root items and unknown items give null.
        /// </summary>
        public IGroup getGroupOfItem(object item) {
            foreach (Group group in groupNameToGroup) {
                if(group.getItemList().contains(item)) {
                    return group;
                }
            }
            return null;
        }
        /// <summary>
        /// Returns what the group's getMemberItems gives, a clone of its list, or null when no
        /// group has that name.
        /// </summary>
        public Sequence getItemsInGroup(string groupName) {
            IGroup group = this.getGroupFromName(groupName);
            if(group != null) {
                return group.getMemberItems();
            }
            return null;
        }
        /// <summary>
        /// Rebuilds the flat list on every call; returns null when the index is at or past its
        /// size.
        /// </summary>
        public object getItemAtIndex(int index) {
            DList flatItemList = this.getFlatListOfItems();
            if(index < flatItemList.size()) {
                return flatItemList.at(index);
            }
            return null;
        }
        /// <summary>
        /// The position is in flat order, where groups take no index; callers in this class treat a
        /// negative result as not found.
        /// </summary>
        public int getIndexOfitem(object item) {
            DList flatItemList = this.getFlatListOfItems();
            return flatItemList.indexOf(item);
        }
        /// <summary>
        /// Counts every root entry, items and groups alike, so the result differs from the flat
        /// index used by getIndexOfitem.
        /// </summary>
        public int getIndexOfGroup(IGroup group) {
            return contents.indexOf(group);
        }
        // Needed by certain drag and drop operations, i.e. reordering groups
        // vertically
        public bool insertGroupAtIndex(int index, IGroup group) {
            // The index is a position in contents, counting root items and groups. A duplicate
            // name or an index past size returns false, and an index equal to size appends.
            string groupName = group.getName();
            Group newGroup = (Group)groupNameToGroup.get(groupName);
            if (newGroup != null) {
                return false;
            }
            if(index > contents.size()) {
                return false;
            }
            contents.insert(index, (Group)group);
            groupNameToGroup.add(groupName, group);
            ((Group)group).setGroupManager(this);
            return true;
        }
        /// <summary>
        /// Inserts at a flat index, counted in the order of getFlatListOfItems. With toGroup null
        /// the item usually lands at root level in front of the entry at that position, but an
        /// index that falls on an existing group member inserts into that member's group whatever
        /// toGroup is. With toGroup set, an index equal to the group's first flat position, or one
        /// past its last member, inserts into that group; this also covers an empty group. Returns
        /// false if no position matches.
        /// </summary>
        public bool insertItemAtIndex(int index, object itemToInsert, Group toGroup = null) {            
            int currentFlatIndex = 0;
            DListIterator iterator = contents.begin();
            while (!iterator.atEnd()) {
                // At the start of each root entry, a null toGroup puts the item in front of that
                // entry, including in front of a group whose first member has this index.
                if (currentFlatIndex == index && toGroup == null) {
                    contents.insert(iterator, itemToInsert);
                    return true;
                }
                object item = iterator.get();
                if (item is Group) {
                    DList groupItemList = ((Group)item).getItemList();
                    DListIterator groupIterator = groupItemList.begin();
                    // Inserts at the head of toGroup; this is the only way into an empty group,
                    // whose position equals the next flat index.
                    if (currentFlatIndex == index && item == toGroup) {
                        groupItemList.insert(groupIterator, itemToInsert);
                        return true;
                    }
                    while (!groupIterator.atEnd()) {
                        // Any index that lands on a member inserts in front of that member, inside
                        // this group.
                        if (currentFlatIndex == index) {
                            groupItemList.insert(groupIterator, itemToInsert);
                            return true;
                        }
                        currentFlatIndex++;
                        groupIterator.advance();
                    }
                    // Worked example: with contents [a,G{x,y},b], index 3 and toGroup G end here
                    // and append to G. With toGroup null the loop advances instead, and the check
                    // at the next root entry puts the item before b.
                    if(currentFlatIndex == index && item == toGroup) {
                        groupItemList.insert(groupIterator, itemToInsert);
                        return true;
                    }
                } else {
                    if (currentFlatIndex == index && toGroup == null) {
                        contents.insert(iterator, itemToInsert);
                        return true;
                    }
                    currentFlatIndex++;
                }
                iterator.advance();
            }
            // Reached after every entry has been passed; an index equal to the flat count appends
            // at root level, but only when toGroup is null.
            if (currentFlatIndex == index && toGroup == null) {
                contents.insert(iterator, itemToInsert);
                return true;
            }
            return false;
        }        
        /// <summary>
        /// Walks the same flat order as insertItemAtIndex and removes the entry at that index from
        /// its group or from contents, returning what the list's remove returns; returns null when
        /// no position matches.
        /// </summary>
        public object removeItemAtIndex(int index) {            
            int currentFlatIndex = 0;
            DListIterator iterator = contents.begin();            
            while (!iterator.atEnd()) {
                object item = iterator.get();
                if (item is Group) {
                    DList groupItemList = ((Group)item).getItemList();
                    DListIterator groupIterator = groupItemList.begin();
                    while (!groupIterator.atEnd()) {
                        if (currentFlatIndex == index) {                            
                            return groupItemList.remove(groupIterator);
                        }
                        currentFlatIndex++;
                        groupIterator.advance();
                    }
                } else {
                    if (currentFlatIndex == index) {                        
                        return contents.remove(iterator);
                    }
                    currentFlatIndex++;
                }
                iterator.advance();
            }
            return null;            
        }
        /// <summary>
        /// Moves a root-level item into a named group and returns the item's flat index before the
        /// move, or -1. A non-negative flatIndex is counted after the item has left contents and
        /// goes through insertItemAtIndex with the group as target; a negative one appends the item
        /// to the group.
        /// </summary>
        public int moveItemToGroup(object item, string toGroupName, int flatIndex) {
            if (item is IGroup) {
                return -1;
            }
            object groupItem = groupNameToGroup.get(toGroupName);
            if (groupItem == null) {
                return -1;
            }
            int currentFlatIndex = getIndexOfitem(item);
            if(currentFlatIndex < 0) {
                return -1;
            }
            // Kept so that a failed insert can put the item back at its old root position.
            int rootIndex = contents.indexOf(item);
            int result = contents.remove(item);
            // A removal count below one means the item is not a root entry, for example because it
            // is already a member of some group.
            if(result < 1) {
                return -1;
            }
            if(flatIndex >= 0) {                
                if (!this.insertItemAtIndex(flatIndex, item, (Group)groupItem)) {
                    contents.insert(rootIndex, item);
                    return -1;
                }
            } else {
                ((Group)groupItem).addItem(item);
            }
            
            return currentFlatIndex;
        }
        /// <summary>
        /// Moves an item out of the named root-level group and returns its flat index before the
        /// move, or -1.
        /// </summary>
        public int moveItemOutOfGroup(object item, string fromGroupName, int flatIndex) {
            object groupItem = groupNameToGroup.get(fromGroupName);
            if (groupItem == null) {
                return -1;
            }
            DListIterator groupIterator = contents.find(groupItem);
            if (groupIterator.Equals(contents.end())) {
                return -1;
            }
            int currentFlatIndex = getIndexOfitem(item);
            if (currentFlatIndex < 0) {
                return -1;
            }
            // Remembered so that the item can be reinserted at the same member position if
            // insertItemAtIndex fails.
            int groupIndex = ((Group)groupItem).getItemList().indexOf(item);
            if (!((Group)groupItem).removeItem(item)) {
                return -1;
            }
            // A non-negative flatIndex is counted after the item has left the group, and
            // insertItemAtIndex is called without a target group.
            if(flatIndex >= 0) {
                if (!this.insertItemAtIndex(flatIndex,item)) {
                    ((Group)groupItem).getItemList().insert(groupIndex, item);
                    return -1;
                }
            } else {                
                // A negative flatIndex puts the item at root level directly in front of the group
                // it left.
                contents.insert(groupIterator, item);            
            }
            return currentFlatIndex;
        }
        /// <param name="groupName">"null" if item is at root level.</param>
        /// <param name="target">"null" if want item to move to the very top.</param>
        /// <returns>"null" if no more target after the move</returns>
        public object positionItemAt(object item, string groupName, object target) {
            // Reorders the item within one list: contents when groupName is null, otherwise that
            // group's members. The item is taken out and inserted in front of target, or appended
            // when target is null. Returns the entry that followed the item before the move, or
            // null if it was last. Example: [a,b,c,d] with item b and target d becomes [a,c,b,d]
            // and returns c.
            DList itemList = null;
            if (groupName == null) {
                itemList = this.contents;
            } else {
                object groupItem = groupNameToGroup.get(groupName);
                if (groupItem == null) {
                    return null;
                }
                itemList = ((Group)groupItem).getItemList();
            }
            int initialIndex = itemList.indexOf(item);
            if(initialIndex < 0) {
                return null;
            }
            object prevTarget = null;
            // Captured before the removal, because the removal shifts every later index.
            if(initialIndex < itemList.size()-1) {
                prevTarget = itemList.at(initialIndex + 1);
            }
            DListIterator sourceIterator = itemList.find(item);
            if( sourceIterator.Equals(itemList.end()) ) {
                return null;
            }
            if (itemList.remove(sourceIterator) != item) {
                return null;
            }            
            DListIterator targetIterator = itemList.end();
            if (target != null) {
                targetIterator = itemList.find(target);
                // A target that is not found after the removal, including the item itself,
                // restores the item at its old index and returns null.
                if (targetIterator.Equals(itemList.end())) {
                    itemList.insert(initialIndex, item);
                    return null;
                }
            }
            itemList.insert(targetIterator, item);
            return prevTarget;
        }
        /// <summary>
        /// Does the same reordering as positionItemAt, limited to contents. The group goes in front
        /// of target, or to the end when target is null, and the entry that followed it is
        /// returned; a missing target restores the old index and returns null.
        /// </summary>
        public object positionGroupAt(IGroup group, object target) {
            int initialIndex = contents.indexOf(group);
            if (initialIndex < 0) {
                return null;
            }
            object prevTarget = null;
            if (initialIndex < contents.size() - 1) {
                prevTarget = contents.at(initialIndex + 1);
            }
            contents.remove(initialIndex);
            DListIterator targetIterator = contents.end();
            if (target != null) {
                targetIterator = contents.find(target);
                if (targetIterator.Equals(contents.end())) {
                    contents.insert(initialIndex, group);
                    return null;
                }
            }
            contents.insert(targetIterator, group);
            return prevTarget;
        }
        /// <summary>
        /// Called by Group.setName. Moves the map entry from the old name to the new one and
        /// returns false if no group is stored under oldName.
        /// </summary>
        private bool onRenamedGroup(string oldName, string newName) {
            Group group = (Group)groupNameToGroup.get(oldName);
            if(group == null) {
                return false;
            }
            groupNameToGroup.remove(oldName);
            groupNameToGroup.add(newName, group);
            return true;
        }
        #region secondary classes
        /// <summary>
        /// Base for concrete groups, holding a name and an ordered member list. The manager edits
        /// the live list through the internal members, while outside callers get a clone from
        /// getMemberItems.
        /// </summary>
        public abstract class Group : IGroup {
            private string groupName;
            private DList groupItems;
            private GroupManager groupManager;
            public Group(string name) {
                this.groupName = name;
                this.groupItems = new DList();
            }
            public virtual string getName() {
                return groupName;
            }
            public virtual int getNumItems() {
                return groupItems.size();
            }
            public virtual Sequence getMemberItems() {
                return (DList)groupItems.Clone();
            }
            public virtual void addItem(object item) {
                groupItems.add(item);
            }
            internal virtual bool removeItem(object item) {
                if (groupItems.remove(item) > 0) {
                    return true;
                }
                return false;
            }
            /// <summary>
            /// Returns the live list, so the manager's insert, remove and splice operations through
            /// it change the group itself.
            /// </summary>
            internal virtual DList getItemList() {
                return groupItems;
            }
            internal virtual void clear() {
                groupItems.clear();
            }
            /// <summary>
            /// Set by the manager on registration; until then setName changes only the stored name.
            /// </summary>
            internal virtual void setGroupManager(GroupManager groupManager) {
                this.groupManager = groupManager;
            }
            /// <summary>
            /// The name is changed first, then the manager moves the map entry from the old key to
            /// the new one.
            /// </summary>
            public virtual void setName(string name) {
                string oldName = this.groupName;
                this.groupName = name;
                if (groupManager != null) {
                    groupManager.onRenamedGroup(oldName, name);
                }
            }
        }
        #endregion
    }
}
