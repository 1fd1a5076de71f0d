/*
 * Extension helpers for DevExpress tree lists that identify nodes by path strings and walk nodes
 * depth first. These paths let the expanded nodes be saved and restored across a reload.
 */
using DevExpress.XtraTreeList.Nodes;
using System;
using System.Collections.Generic;
using System.Linq;

namespace com.renvonix.utils
{
    public static class GenericTreeViewExtensions
    {
        public static readonly String TREE_VIEW_PATH_SEPARATOR = "\\";
        public static String TREELIST_DEFAULT_COLUMN = "AD_TREELIST_COLUMN";

        /// <summary>
        /// Walks from the node up to its root, putting each node's default-column text in front,
        /// with a separator before every non-root segment. For root "A", child "B" and grandchild
        /// "C" the result is "A\B\C"; a null node gives an empty string.
        /// </summary>
        public static String GetFullPath(this TreeListNode node)
        {
            if (node == null)
                return String.Empty;
            String path = String.Empty;
            while (node != null)
            {
                String nodePath = node.GetDisplayText(TREELIST_DEFAULT_COLUMN) + path;
                path = node.ParentNode == null ? nodePath : (TREE_VIEW_PATH_SEPARATOR + nodePath);
                node = node.ParentNode;
            }
            return path;
        }
        
        /// <summary>
        /// Depth first search by delegation
        /// </summary> 
        public static TreeListNode findRecursively(this TreeListNodes source, Predicate<TreeListNode> match)
        {
            foreach (TreeListNode item in source)
            {
                if (match(item))
                {
                    return item;
                }
                else
                {
                    TreeListNode found = item.Nodes.findRecursively(match);
                    if (found != null) return found;
                }
            }
            return null;
        }

        /// <summary>
        /// Searches only the direct children, not their subtrees.
        /// </summary>
        public static TreeListNode find(this TreeListNodes source, Predicate<TreeListNode> match)
        {
            foreach (TreeListNode item in source)
                if (match(item))
                    return item;
            return null;
        }

        /// <summary>
        /// Nodes with identical paths cannot be told apart, so they share one saved state.
        /// </summary>
        public static List<String> GetExpansionState(this TreeListNodes nodes)
        {
            return nodes.Descendants().Where(n => n.Expanded).Select(n => n.GetFullPath()).ToList();
        }

        /// <summary>
        /// Yields lazily in pre-order, with recursion as deep as the tree.
        /// </summary>
        public static IEnumerable<TreeListNode> Descendants(this TreeListNodes nodes)
        {
            foreach (TreeListNode node in nodes.OfType<TreeListNode>())
            {
                yield return node;
                foreach (var child in Descendants(node.Nodes))
                {
                    yield return child;
                }
            }
        }

        /// <summary>
        /// Only nodes whose path is in the list are expanded; nodes not in the list keep their
        /// current state.
        /// </summary>
        public static void SetExpansionState(this TreeListNodes nodes, List<String> savedExpansionState)
        {
            foreach (var node in nodes.Descendants().Where(n => savedExpansionState.Contains(n.GetFullPath())))
                node.Expand(false);
        }
    }
}
