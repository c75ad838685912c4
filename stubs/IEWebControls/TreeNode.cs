// Stand-in for Microsoft's Internet Explorer WebControls 1.0 (Microsoft.Web.UI.WebControls.TreeNode,
// TreeNodeCollection, ExpandableValue), which no package registry serves. Only the members the
// Beldador pages use.
using System;
using System.Collections;

namespace Microsoft.Web.UI.WebControls
{
    public enum ExpandableValue { Auto, Always, CheckOnce }

    public class TreeNode
    {
        private readonly TreeNodeCollection nodes;
        internal TreeNodeCollection Owner;

        public TreeNode()
        {
            nodes = new TreeNodeCollection(this);
            Text = "";
            Expandable = ExpandableValue.Auto;
        }

        public string Text { get; set; }
        /// <summary>Free data carried by the node (the pages keep a record id here).</summary>
        public string NodeData { get; set; }
        public string NavigateUrl { get; set; }
        public string Target { get; set; }
        public string ID { get; set; }
        public bool CheckBox { get; set; }
        public bool Checked { get; set; }
        public bool Expanded { get; set; }
        public ExpandableValue Expandable { get; set; }
        public TreeNodeCollection Nodes { get { return nodes; } }

        /// <summary>The node this one hangs under, or null for a top-level node.</summary>
        public TreeNode Parent { get { return Owner == null ? null : Owner.OwnerNode; } }

        /// <summary>Dotted position of the node in its tree, e.g. "0.2.1".</summary>
        public string GetNodeIndex()
        {
            if (Owner == null) return "";
            string me = Owner.IndexOf(this).ToString();
            TreeNode p = Parent;
            return p == null ? me : p.GetNodeIndex() + "." + me;
        }

        // Compact form kept in the TreeView's view state.
        internal object Save()
        {
            object[] kids = new object[nodes.Count];
            for (int i = 0; i < kids.Length; i++) kids[i] = nodes[i].Save();
            int flags = (CheckBox ? 1 : 0) | (Checked ? 2 : 0) | (Expanded ? 4 : 0);
            return new object[] { Text, NodeData, NavigateUrl, Target, ID, flags, (int)Expandable, kids };
        }

        internal static TreeNode Load(object state)
        {
            object[] a = (object[])state;
            TreeNode n = new TreeNode();
            n.Text = (string)a[0];
            n.NodeData = (string)a[1];
            n.NavigateUrl = (string)a[2];
            n.Target = (string)a[3];
            n.ID = (string)a[4];
            int flags = (int)a[5];
            n.CheckBox = (flags & 1) != 0;
            n.Checked = (flags & 2) != 0;
            n.Expanded = (flags & 4) != 0;
            n.Expandable = (ExpandableValue)(int)a[6];
            foreach (object kid in (object[])a[7]) n.Nodes.Add(Load(kid));
            return n;
        }
    }

    public class TreeNodeCollection : IEnumerable
    {
        private readonly ArrayList list = new ArrayList();
        internal readonly TreeNode OwnerNode;

        public TreeNodeCollection() { }
        internal TreeNodeCollection(TreeNode owner) { OwnerNode = owner; }

        public int Count { get { return list.Count; } }
        public TreeNode this[int index] { get { return (TreeNode)list[index]; } }

        public void Add(TreeNode node) { AddAt(list.Count, node); }

        public void AddAt(int index, TreeNode node)
        {
            if (node == null) throw new ArgumentNullException("node");
            if (node.Owner != null) node.Owner.Remove(node);
            list.Insert(index, node);
            node.Owner = this;
        }

        public void Remove(TreeNode node)
        {
            int i = list.IndexOf(node);
            if (i >= 0) RemoveAt(i);
        }

        public void RemoveAt(int index)
        {
            ((TreeNode)list[index]).Owner = null;
            list.RemoveAt(index);
        }

        public void Clear()
        {
            foreach (TreeNode n in list) n.Owner = null;
            list.Clear();
        }

        public int IndexOf(TreeNode node) { return list.IndexOf(node); }
        public bool Contains(TreeNode node) { return list.Contains(node); }
        public IEnumerator GetEnumerator() { return list.GetEnumerator(); }
    }
}
