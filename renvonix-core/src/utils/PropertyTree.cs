/*
 * Keeps a tree of named properties and subtrees and, when the root is a replicator, records its
 * edits as changes that a replica can replay. Each node holds its properties and child nodes
 * together in one key-ordered map, plus a link to its parent and its depth, and rebuilds its own
 * key path by climbing that chain. Subtree nodes have no change queue of their own, so edits are
 * appended to the root's queue, found by walking up through the parents. The root hands out that
 * queue and replaces it on demand, and a replica applies a batch by resolving each recorded path
 * against its own root.
 */
using System;
using com.renvonix.net;
using com.objectspace.jgl;
using com.objectspace.jgl.predicates;

namespace com.renvonix.utils
{
	
	[Serializable]public class PropertyTree:ICloneable
	{
		/// <summary>
		/// Bit flags held in mode; the code tests them with a mask, so REPLICATOR enables change
		/// recording and REPLICA permits applyPropertyTreeChanges.
		/// </summary>
		public const int REPLICATOR = 0x01;
		public const int REPLICA = 0x02;
		
		/// <summary>
		/// Properties and subtrees share this map, so a property name and a subtree key collide;
		/// iteration follows the LessString key order.
		/// </summary>
		private OrderedMap map = new OrderedMap(new LessString());
		private  System.String treeKey;
		private string treeName;
		private int mode;
		private PropertyTree parentTree;
		/// <summary>
		/// Number of steps from the root: 0 for a root, parent depth + 1 otherwise; it sets the
		/// length of SelfReference.
		/// </summary>
		private int selfDepth;
		[NonSerialized]
		private string[] selfReference;
		/// <summary>
		/// Only a replicator root gets a queue; subtrees leave this null and reach the root's
		/// through Changes.
		/// </summary>
		[NonSerialized]
		private PropertyTreeChanges changes;
		
		/// <summary>
		/// Builds a new list on each call holding only non-subtree entries, as name/value pairs in
		/// key order.
		/// </summary>
		public virtual Sequence Properties
		{
			get
			{
				lock(this)
				{
					com.objectspace.jgl.Array properties = new com.objectspace.jgl.Array();
					for (ForwardIterator it = ((Map) map).start(); (!(it.atEnd())); it.advance())
					{
						Pair p = (Pair) it.get();
						if (! (p.second is PropertyTree))
						{
							properties.add(new NameValuePair((System.String) p.first, p.second));
						}
					}
					return properties;
				}
			}
			
		}
		public virtual PropertyTreeChanges PropertyTreeChanges
		{
			get
			{
				lock(this)
				{
					// this method can ONLY be called on a root node and on a replicator
					ErrorHandling.assert((mode & REPLICATOR) != 0 && selfDepth == 0);
					// The accumulated batch is handed out once and a fresh queue takes its place,
					// so the next call returns only edits made after this one.
					PropertyTreeChanges result = changes;
					changes = new PropertyTreeChanges(treeKey);
					return result;
				}
			}
			
		}
		public virtual Sequence SubTrees
		{
			get
			{
				lock(this)
				{
					com.objectspace.jgl.Array subTrees = new com.objectspace.jgl.Array();
					for (ForwardIterator it = ((Map) map).start(); (!(it.atEnd())); it.advance())
					{
						Pair p = (Pair) it.get();
						if (p.second != null && (p.second is PropertyTree))
						{
							subTrees.add(p.second);
						}
					}
					return subTrees;
				}
			}
			
		}
		public virtual System.String TreeKey
		{
			get
			{
				return treeKey;
			}
			
		}
		public virtual System.String TreeName
		{
			get
			{
				return treeName;
			}
			
		}
		/// <summary>
		/// Replaces the root's queue, which discards pending changes: a new empty queue when the
		/// REPLICATOR bit is set, otherwise null.
		/// </summary>
		public virtual int Mode
		{
			set
			{
				lock(this)
				{
					// should only be called at the root node (when we inflate a root node).
					ErrorHandling.assert(parentTree == null);
					changes = ((value & REPLICATOR) == 0)?null:new PropertyTreeChanges(treeKey);
					ModeRecursively = value; // recursively set the mode for all subtrees.
				}
			}
			
		}
		/// <summary>
		/// Climbs parent links until a node with a queue is found, normally the root.
		/// </summary>
		private PropertyTreeChanges Changes
		{
			get
			{
				if (changes != null)
					return changes;
				
				return parentTree.Changes;
			}
			
		}
		/// <summary>
		/// Builds a new array of keys from the root's child down to this node, leaving out the
		/// root's own key. Example: root R, child A, grandchild B gives ["A","B"] for B and an
		/// empty array for R. A recorded reference is not changed by later calls, since each call
		/// allocates a new array.
		/// </summary>
		private string[] SelfReference
		{
			get
			{
				selfReference = new string[selfDepth];
				PropertyTree tree = this;
				for (int i = selfReference.Length - 1; i >= 0; i--)
				{
					selfReference[i] = tree.treeKey;
					tree = tree.parentTree;
				}
				return selfReference;
			}
			
		}
		/// <summary>
		/// Pushes the mode down to every nested subtree; it leaves their change queues untouched.
		/// </summary>
		private int ModeRecursively
		{
			set
			{
				mode = value;
				for (ForwardIterator it = ((Map) map).start(); (!(it.atEnd())); it.advance())
				{
					Pair p = (Pair) it.get();
					if (p.second is PropertyTree)
					{
						((PropertyTree) p.second).ModeRecursively = value;
					}
				}
			}
			
		}
		
		public PropertyTree(System.String treeKey, System.String treeName, int mode)
		{
			this.treeKey = treeKey;
			this.treeName = treeName;
			this.mode = mode;
			// Only a replicator root gets a queue here; subtrees are made by the private
			// constructor and use the root's queue.
			if ((mode & REPLICATOR) == REPLICATOR)
				changes = new PropertyTreeChanges(treeKey);
		}
		
		private PropertyTree()
		{
		}
		
		/// <summary>
		/// Used for child nodes: the child inherits the parent's mode and sits one level deeper.
		/// </summary>
		private PropertyTree(System.String treeKey, System.String treeName, PropertyTree parentTree)
		{
			this.treeKey = treeKey;
			this.treeName = treeName;
			this.parentTree = parentTree;
			this.mode = parentTree.mode;
			this.selfDepth = parentTree.selfDepth + 1;
		}
		
		public static System.String getKeyForObject(System.Object obj)
		{
			// Joins the local peer endpoint with the object's hash code, separated by "/".
			return Orb.Singleton.LocalPeerEndPoint + "/" + obj.GetHashCode();
		}
		public virtual PropertyTree addSubtree(System.String treeKey, System.String treeName)
		{
			lock(this)
			{
				PropertyTree subTree = new PropertyTree(treeKey, treeName, this);
				// The JGL add leaves the map unchanged when the key already exists, yet the new
				// node is still returned and the change still recorded.
				map.add(treeKey, subTree);
				if ((mode & REPLICATOR) == REPLICATOR)
				{
					// The path recorded is this node's own path, so a replica adds the child under
					// the node at the same path.
					Changes.addAddSubTreeChange(SelfReference, treeKey, treeName);
				}
				return subTree;
			}
		}
		public virtual void  applyPropertyTreeChanges(PropertyTreeChanges sourceChanges)
		{
			lock(this)
			{
				// A replica's edits are not recorded unless its mode also has the REPLICATOR bit.
				ErrorHandling.assert((mode & REPLICA) != 0);
				// this method can only be called on replicas. Replicators NEVER
				// apply property tree changes to themselves.
				sourceChanges.applyChanges(this);
			}
		}
		public virtual void  attachSubTree(PropertyTree subTree)
		{
			// since changes are still enqueued waiting to be replicated,
			// the subtree being attached cannot retain its mode or parentTree.
			// Instead it must inherit the new mode and parentTree.
			// In addition, since changes are still queued at the subTree - they
			// can be discarded.
			// This reduces the amount of code needed to implement the replica.
			lock(this)
			{
				subTree.parentTree = this;
				subTree.changes = null;
				// Recomputes mode and depth for the whole moved subtree so its SelfReference
				// lengths match its new position.
				subTree.syncTreeWithParent(this);
				map.add(subTree.TreeKey, subTree);
				if ((mode & REPLICATOR) == REPLICATOR)
				{
					// A clone is queued rather than the live subtree, so later edits to the
					// attached nodes are recorded separately and not folded into this change.
					Changes.addAttachSubTreeChange(SelfReference, (PropertyTree) subTree.Clone());
				}
			}
		}
		public virtual System.Object Clone()
		{
			lock(this)
			{
				// The clone's root has a null parent but keeps the original depth.
				return cloneTree(this, null);
			}
		}
		public override System.Boolean Equals(System.Object that)
		{
			if (!(that is PropertyTree))
				return false;
			
			// Two trees are equal when their key paths from the root match, whatever their
			// contents.
			return ((PropertyTree) that).ToString().Equals(this.ToString());
		}
		public virtual System.String getProperty(System.String property)
		{
			lock(this)
			{
				// Scans every entry instead of a keyed lookup, skipping subtrees; returns null
				// when no property has that name.
				for (ForwardIterator it = ((Map) map).start(); (!(it.atEnd())); it.advance())
				{
					Pair p = (Pair) it.get();
					if (!(p.second is PropertyTree))
					{
						if (((System.String) p.first).Equals(property))
						{
							return (System.String) p.second;
						}
					}
				}
				return null;
			}
		}
		public virtual PropertyTree getSubTree(System.String subTreeName)
		{
			lock(this)
			{
				// The key must name a subtree: a missing key gives null, and a property stored
				// under it fails the cast.
				return (PropertyTree) map.get(subTreeName);
			}
		}
		public override System.Int32 GetHashCode()
		{
			// Equal trees have paths of equal length and so equal depth, which keeps this
			// consistent with Equals.
			return selfDepth;
		}
		public virtual System.Boolean isInTree(PropertyTree subTree)
		{
			lock(this)
			{
				// Matches by key path, not identity, and the path is root-relative, so the check
				// is meaningful when called on the root. Example: path ["A","B"] is found only if
				// this node has A and A has B.
				System.String[] subTreeReference = subTree.SelfReference;
				return (referenceToSubTree(subTreeReference) != null);
			}
		}
		public virtual void  removeSubTree(System.String treeKey)
		{
			lock(this)
			{
				map.remove(treeKey);
				if ((mode & REPLICATOR) != 0)
				{
					// only notify Changes if replicator.
					Changes.addRemoveSubTreeChange(SelfReference, treeKey);
				}
			}
		}
		public virtual void  setProperty(System.String name, System.Object value)
		{
			lock(this)
			{
				ErrorHandling.assert(!(value is PropertyTree));
				// put replaces an existing entry, including a subtree stored under the same key.
				map.put(name, value);
				if ((mode & REPLICATOR) != 0)
				{
					// only notify Changes if replicator.
					Changes.addSetPropertyChange(SelfReference, name, value);
				}
			}
		}
		public virtual void  setProperty(NameValuePair nameValuePair)
		{
			lock(this)
			{
				// Monitor locks are re-entrant, so the nested call takes the same lock without
				// blocking.
				setProperty(nameValuePair.Name, nameValuePair.Value);
			}
		}
		public override System.String ToString()
		{
			// Root gives an empty string; grandchild B under A gives "A/B/".
			System.Text.StringBuilder treeAbsPath = new System.Text.StringBuilder();
			System.String[] reference = SelfReference;
			for (int i = 0; i < reference.Length; i++)
			{
				treeAbsPath.Append(reference[i] + "/");
			}
			return treeAbsPath.ToString();
		}
		internal virtual PropertyTree referenceToSubTree(System.String[] reference)
		{
			lock(this)
			{
				PropertyTree subTree = this;
				// An empty reference returns this node; any missing key along the way returns
				// null.
				for (int i = 0; i < reference.Length; i++)
				{
					subTree = (PropertyTree) subTree.map.get(reference[i]);
					if (subTree == null)
					{
						return null;
					}
				}
				return subTree;
			}
		}
		/// <summary>
		/// Copies key, name, parent link and depth but not mode or queue, so the clone's mode stays
		/// 0 until attachSubTree resets it.
		/// </summary>
		private static PropertyTree cloneTree(PropertyTree tree, PropertyTree cloneParentTree)
		{
			// get fields that are no part of jgl
			PropertyTree cloneTree = new PropertyTree();
			cloneTree.treeKey = tree.treeKey;
			cloneTree.treeName = tree.treeName;
			cloneTree.parentTree = cloneParentTree;
			cloneTree.selfDepth = tree.selfDepth;
			// get jgl part
			for (ForwardIterator it = ((Map) tree.map).start(); (!(it.atEnd())); it.advance())
			{
				Pair pair = (Pair) it.get();
				Pair clonedPair = new Pair(pair);
				if (pair.second is PropertyTree)
				{
					// clone subTree
					PropertyTree treeElement = (PropertyTree) pair.second;
					// Subtrees are copied recursively with their parent links pointing into the
					// new tree.
					clonedPair.second = PropertyTree.cloneTree(treeElement, cloneTree);
				}
				((Map) cloneTree.map).add(clonedPair);
			}
			return cloneTree;
		}
		
		/// <summary>
		/// The queue is not serialized, so a deserialized replicator root has to rebuild it;
		/// subtrees keep using the root's queue.
		/// </summary>
		[System.Runtime.Serialization.OnDeserialized]
		private void  onDeserialized(System.Runtime.Serialization.StreamingContext context)
		{
			// changes needs to initialized for the deserialized replicator - if the tree is a replicator.
			if ((mode & REPLICATOR) == REPLICATOR && parentTree == null)
				changes = new PropertyTreeChanges(treeKey);
		}
		
		
		private void  syncTreeWithParent(PropertyTree parentTree)
		{
			this.mode = parentTree.mode;
			// Depth is recomputed from the new parent, so a subtree moved to another level reports
			// correct paths.
			this.selfDepth = parentTree.selfDepth + 1;
			for (ForwardIterator it = ((Map) map).start(); (!(it.atEnd())); it.advance())
			{
				Pair pair = (Pair) it.get();
				if (pair.second is PropertyTree)
				{
					PropertyTree treeElement = (PropertyTree) pair.second;
					treeElement.syncTreeWithParent(this);
				}
			}
		}
	}
}
