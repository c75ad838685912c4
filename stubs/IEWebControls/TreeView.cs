// Stand-in for Microsoft's Internet Explorer WebControls 1.0 TreeView
// (Microsoft.Web.UI.WebControls.TreeView, SelectEventHandler, TreeViewSelectEventArgs), which no
// package registry serves. Only the members the Beldador pages use. The node tree is kept in view
// state; it renders as nested lists: +/- toggles a branch in the browser (the open branches travel
// back in a hidden field), a click on a node without NavigateUrl selects it (posted back at once
// when AutoPostBack, else with the next postback), and node checkboxes post their state back.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Microsoft.Web.UI.WebControls
{
    public delegate void SelectEventHandler(object sender, TreeViewSelectEventArgs e);

    public class TreeViewSelectEventArgs : EventArgs
    {
        private readonly string oldNode, newNode;
        public TreeViewSelectEventArgs(string oldNode, string newNode) { this.oldNode = oldNode; this.newNode = newNode; }
        /// <summary>Dotted index of the node selected before.</summary>
        public string OldNode { get { return oldNode; } }
        /// <summary>Dotted index of the node selected now.</summary>
        public string NewNode { get { return newNode; } }
    }

    public class TreeView : WebControl, IPostBackEventHandler, IPostBackDataHandler
    {
        private const string Script =
@"function bdTvToggle(a,xid,idx){var ul=null;for(var c=a.parentNode.firstChild;c;c=c.nextSibling)if(c.tagName=='UL')ul=c;
var f=document.getElementById(xid),l=f.value?f.value.split(','):[],i=-1;for(var k=0;k<l.length;k++)if(l[k]==idx)i=k;
if(i>=0){l.splice(i,1);if(ul)ul.style.display='none';a.innerHTML='+';}else{l.push(idx);if(ul)ul.style.display='';a.innerHTML='-';}
f.value=l.join(',');return false;}
function bdTvSel(a,sid,idx){var f=document.getElementById(sid);f.value=idx;var r=f.parentNode.getElementsByTagName('a');
for(var k=0;k<r.length;k++)if(r[k].className=='bdtvsel'){r[k].className='';r[k].style.backgroundColor='';}
a.className='bdtvsel';a.style.backgroundColor='#c0d8f0';}";

        private readonly TreeNodeCollection nodes = new TreeNodeCollection();
        private string postedSelection;

        public event SelectEventHandler SelectedIndexChange;

        public TreeNodeCollection Nodes { get { return nodes; } }

        /// <summary>Dotted index of the selected node ("0" until another is chosen).</summary>
        public string SelectedNodeIndex
        {
            get { return (string)ViewState["SelectedNodeIndex"] ?? "0"; }
            set { ViewState["SelectedNodeIndex"] = value; }
        }

        /// <summary>Whether a click on a node posts back at once (true here, so selection handlers run on click).</summary>
        public bool AutoPostBack
        {
            get { return (bool)(ViewState["AutoPostBack"] ?? true); }
            set { ViewState["AutoPostBack"] = value; }
        }

        /// <summary>Default frame/window for nodes with a NavigateUrl and no Target.</summary>
        public string Target
        {
            get { return (string)ViewState["Target"] ?? ""; }
            set { ViewState["Target"] = value; }
        }

        /// <summary>Finds a node by its dotted index ("0.2.1"); null if there is none.</summary>
        public TreeNode GetNodeFromIndex(string index)
        {
            if (string.IsNullOrEmpty(index)) return null;
            TreeNodeCollection level = nodes;
            TreeNode node = null;
            foreach (string part in index.Split('.'))
            {
                int i;
                if (level == null || !int.TryParse(part, out i) || i < 0 || i >= level.Count) return null;
                node = level[i];
                level = node.Nodes;
            }
            return node;
        }

        protected virtual void OnSelectedIndexChange(TreeViewSelectEventArgs e)
        {
            SelectEventHandler h = SelectedIndexChange;
            if (h != null) h(this, e);
        }

        private void Select(string index)
        {
            if (index == SelectedNodeIndex || GetNodeFromIndex(index) == null) return;
            string old = SelectedNodeIndex;
            SelectedNodeIndex = index;
            OnSelectedIndexChange(new TreeViewSelectEventArgs(old, index));
        }

        // ---- view state: the whole node tree ----
        protected override object SaveViewState()
        {
            object[] tree = new object[nodes.Count];
            for (int i = 0; i < tree.Length; i++) tree[i] = nodes[i].Save();
            return new Pair(base.SaveViewState(), tree);
        }

        protected override void LoadViewState(object savedState)
        {
            Pair p = savedState as Pair;
            if (p == null) { base.LoadViewState(savedState); return; }
            base.LoadViewState(p.First);
            nodes.Clear();
            foreach (object n in (object[])p.Second) nodes.Add(TreeNode.Load(n));
        }

        // ---- postback ----
        public bool LoadPostData(string postDataKey, NameValueCollection post)
        {
            string open = post[postDataKey + "$x"];
            List<string> openList = open == null ? null : new List<string>(open.Split(','));
            UpdateFromForm(nodes, "", post, openList);
            postedSelection = post[postDataKey];
            return postedSelection != null && postedSelection != SelectedNodeIndex;
        }

        private void UpdateFromForm(TreeNodeCollection level, string prefix, NameValueCollection post, List<string> open)
        {
            for (int i = 0; i < level.Count; i++)
            {
                TreeNode n = level[i];
                string idx = prefix + i;
                if (n.CheckBox) n.Checked = post[UniqueID + "$c" + idx] != null;
                if (open != null && HasToggle(n)) n.Expanded = open.Contains(idx);
                UpdateFromForm(n.Nodes, idx + ".", post, open);
            }
        }

        public void RaisePostDataChangedEvent() { Select(postedSelection); }

        /// <summary>The argument is the dotted index of the node clicked.</summary>
        public void RaisePostBackEvent(string eventArgument) { Select(eventArgument); }

        // ---- rendering ----
        private static bool HasToggle(TreeNode n)
        {
            return n.Nodes.Count > 0 || n.Expandable == ExpandableValue.Always;
        }

        protected override HtmlTextWriterTag TagKey { get { return HtmlTextWriterTag.Div; } }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            Page.ClientScript.RegisterClientScriptBlock(typeof(TreeView), "bdTreeView", Script, true);
            if (AutoPostBack) Page.ClientScript.GetPostBackEventReference(this, "");
        }

        protected override void RenderContents(HtmlTextWriter w)
        {
            StringBuilder open = new StringBuilder();
            CollectOpen(nodes, "", open);
            w.Write("<input type=\"hidden\" name=\"" + UniqueID + "\" id=\"" + ClientID + "_sel\" value=\""
                + HttpUtility.HtmlAttributeEncode(SelectedNodeIndex) + "\" />");
            w.Write("<input type=\"hidden\" name=\"" + UniqueID + "$x\" id=\"" + ClientID + "_x\" value=\"" + open + "\" />");
            RenderLevel(w, nodes, "", true);
        }

        private void CollectOpen(TreeNodeCollection level, string prefix, StringBuilder sb)
        {
            for (int i = 0; i < level.Count; i++)
            {
                string idx = prefix + i;
                if (level[i].Expanded && HasToggle(level[i])) sb.Append(sb.Length > 0 ? "," : "").Append(idx);
                CollectOpen(level[i].Nodes, idx + ".", sb);
            }
        }

        private void RenderLevel(HtmlTextWriter w, TreeNodeCollection level, string prefix, bool visible)
        {
            w.Write("<ul style=\"list-style:none;margin:0;padding-left:" + (prefix.Length == 0 ? "0" : "18px")
                + (visible ? "" : ";display:none") + "\">");
            for (int i = 0; i < level.Count; i++)
            {
                TreeNode n = level[i];
                string idx = prefix + i;
                bool toggle = HasToggle(n);
                bool open = n.Expanded && toggle;
                w.Write("<li style=\"white-space:nowrap\">");
                if (toggle)
                    w.Write("<a href=\"javascript:void(0)\" style=\"text-decoration:none;font-family:monospace\" onclick=\"return bdTvToggle(this,'"
                        + ClientID + "_x','" + idx + "')\">" + (open ? "-" : "+") + "</a> ");
                else
                    w.Write("<span style=\"font-family:monospace\">&nbsp;</span> ");
                if (n.CheckBox)
                    w.Write("<input type=\"checkbox\" name=\"" + UniqueID + "$c" + idx + "\"" + (n.Checked ? " checked=\"checked\"" : "") + " />");
                string text = HttpUtility.HtmlEncode(n.Text ?? "");
                if (!string.IsNullOrEmpty(n.NavigateUrl))
                {
                    string target = string.IsNullOrEmpty(n.Target) ? Target : n.Target;
                    w.Write("<a href=\"" + HttpUtility.HtmlAttributeEncode(n.NavigateUrl) + "\""
                        + (target.Length > 0 ? " target=\"" + HttpUtility.HtmlAttributeEncode(target) + "\"" : "") + ">" + text + "</a>");
                }
                else
                {
                    bool sel = idx == SelectedNodeIndex;
                    string click = "bdTvSel(this,'" + ClientID + "_sel','" + idx + "');"
                        + (AutoPostBack ? Page.ClientScript.GetPostBackEventReference(this, idx) + ";" : "") + "return false;";
                    w.Write("<a href=\"javascript:void(0)\"" + (sel ? " class=\"bdtvsel\" style=\"background-color:#c0d8f0\"" : "")
                        + " onclick=\"" + HttpUtility.HtmlAttributeEncode(click) + "\">" + text + "</a>");
                }
                if (n.Nodes.Count > 0) RenderLevel(w, n.Nodes, idx + ".", open);
                w.Write("</li>");
            }
            w.Write("</ul>");
        }
    }
}
