/*
 * Holds an ordered list of tree edits recorded by a replicator and replays them on another tree.
 * Each edit stores its kind, the key path from the root to the node it touched, and only the
 * arguments that kind needs. applyChanges resolves each path from the target root and calls the
 * matching PropertyTree method in recorded order.
 */
using System;
using com.objectspace.jgl;

namespace com.renvonix.utils
{
	
	[Serializable]public class PropertyTreeChanges
	{
		[Serializable]
    private class Change
    {
			internal const int ADD_SUBTREE = 0;
			internal const int ATTACH_SUBTREE = 1;
			internal const int REMOVE_SUBTREE = 2;
			internal const int SET_PROPERTY = 3;
			internal readonly int type;
			/// <summary>
			/// Key path from the root to the node the edit applies to; empty means the root itself.
			/// </summary>
			internal readonly System.String[] reference;
			internal readonly System.String treeKey;
			internal readonly System.String name;
			internal readonly System.Object value;
			/// <summary>
			/// For ATTACH_SUBTREE this is a clone taken at record time, not the live subtree.
			/// </summary>
			internal readonly PropertyTree subTree;
			
			
			internal Change(int type, System.String[] reference, System.String treeKey, System.String name, System.Object value, PropertyTree subTree)
			{
				this.type = type;
				this.reference = reference;
				this.treeKey = treeKey;
				this.name = name;
				this.value = value;
				this.subTree = subTree;
			}
		}
		
		private readonly com.objectspace.jgl.Array changes = new com.objectspace.jgl.Array();
		/// <summary>
		/// Key of the root whose edits this queue records.
		/// </summary>
		public readonly System.String treeKey;
		
		internal PropertyTreeChanges(System.String treeKey)
		{
			this.treeKey = treeKey;
		}
		internal virtual void  addAddSubTreeChange(System.String[] reference, System.String treeKey, System.String treeName)
		{
			changes.add(new Change(Change.ADD_SUBTREE, reference, treeKey, treeName, null, null));
		}
		internal virtual void  addAttachSubTreeChange(System.String[] reference, PropertyTree subTree)
		{
			changes.add(new Change(Change.ATTACH_SUBTREE, reference, null, null, null, subTree));
		}
		internal virtual void  addRemoveSubTreeChange(System.String[] reference, System.String treeKey)
		{
			changes.add(new Change(Change.REMOVE_SUBTREE, reference, treeKey, null, null, null));
		}
		internal virtual void  addSetPropertyChange(System.String[] reference, System.String name, System.Object value)
		{
			changes.add(new Change(Change.SET_PROPERTY, reference, null, name, value, null));
		}
		public virtual void  applyChanges(PropertyTree targetTree)
		{
			// Order matters: an ADD_SUBTREE must run before any later edit whose path passes
			// through that subtree.
			for (int i = 0; i < changes.size(); i++)
			{
				Change change = (Change) changes.at(i);
				PropertyTree subTree = targetTree.referenceToSubTree(change.reference);
				// Edits before the failing one stay applied, and the list is not cleared
				// afterwards.
				if (subTree == null)
				{
					throw new System.Exception("Subtree not found");
				}
				// A type matching no case is skipped silently.
				switch (change.type)
				{
					
					case Change.ADD_SUBTREE: 
						subTree.addSubtree(change.treeKey, change.name); 
						break;
					
					case Change.ATTACH_SUBTREE:
						subTree.attachSubTree(change.subTree);
						break;
					
					case Change.REMOVE_SUBTREE:
						subTree.removeSubTree(change.treeKey);
						break;
					
					case Change.SET_PROPERTY:
						subTree.setProperty(change.name, change.value);
						break;
					
				}
			}
		}
	}
}
