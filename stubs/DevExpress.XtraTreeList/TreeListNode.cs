// Stands for the DevExpress tree list nodes (DevExpress.XtraTreeList.Nodes.TreeListNode and
// TreeListNodes). Only what com.renvonix.utils.GenericTreeViewExtensions uses: plain nodes, no
// control behind them and nothing here fills them.
using System.Collections;
using System.Collections.Generic;

namespace DevExpress.XtraTreeList.Nodes
{
	/// <summary>
	/// A node of a tree list: child nodes, expanded flag.
	/// </summary>
	public class TreeListNode
	{
		public TreeListNode()
		{
			Nodes = new TreeListNodes();
		}

		public TreeListNodes Nodes { get; private set; }

		public TreeListNode ParentNode { get; private set; }

		public bool Expanded { get; set; }

		/// <summary>
		/// The value of the column as text; no values are held, so an empty string.
		/// </summary>
		public string GetDisplayText(object column)
		{
			return string.Empty;
		}

		/// <summary>
		/// Expands this node (callers expand no children with it).
		/// </summary>
		public void Expand(bool expandChildren)
		{
			Expanded = true;
		}
	}

	/// <summary>
	/// The child nodes of a node (or the root nodes of a tree list).
	/// </summary>
	public class TreeListNodes : IEnumerable
	{
		private readonly List<TreeListNode> nodes = new List<TreeListNode>();

		public IEnumerator GetEnumerator()
		{
			return nodes.GetEnumerator();
		}
	}
}
