// Stands for the DevExpress tree list nodes (DevExpress.XtraTreeList.Nodes.TreeListNode and
// TreeListNodes). Only what com.renvonix.utils.GenericTreeViewExtensions uses, plus a way to build a
// tree: plain nodes holding one display value per column, no control behind them.
using System.Collections;
using System.Collections.Generic;

namespace DevExpress.XtraTreeList.Nodes
{
	/// <summary>
	/// A node of a tree list: display values by column, child nodes, expanded flag.
	/// </summary>
	public class TreeListNode
	{
		private readonly Dictionary<object, object> values = new Dictionary<object, object>();

		public TreeListNode()
		{
			Nodes = new TreeListNodes(this);
		}

		public TreeListNodes Nodes { get; private set; }

		public TreeListNode ParentNode { get; internal set; }

		public bool Expanded { get; set; }

		public void SetValue(object column, object value)
		{
			values[column] = value;
		}

		/// <summary>
		/// The value of the column as text; an empty string when the column has none.
		/// </summary>
		public string GetDisplayText(object column)
		{
			object value;
			return values.TryGetValue(column, out value) && value != null ? value.ToString() : string.Empty;
		}

		/// <summary>
		/// Expands this node, and all nodes below it when expandChildren is true.
		/// </summary>
		public void Expand(bool expandChildren)
		{
			Expanded = true;
			if (expandChildren)
				foreach (TreeListNode child in Nodes)
					child.Expand(true);
		}
	}

	/// <summary>
	/// The child nodes of a node (or the root nodes of a tree list).
	/// </summary>
	public class TreeListNodes : IEnumerable
	{
		private readonly List<TreeListNode> nodes = new List<TreeListNode>();
		private readonly TreeListNode owner;

		public TreeListNodes() : this(null)
		{
		}

		internal TreeListNodes(TreeListNode owner)
		{
			this.owner = owner;
		}

		public int Count
		{
			get { return nodes.Count; }
		}

		public TreeListNode Add(TreeListNode node)
		{
			node.ParentNode = owner;
			nodes.Add(node);
			return node;
		}

		public IEnumerator GetEnumerator()
		{
			return nodes.GetEnumerator();
		}
	}
}
