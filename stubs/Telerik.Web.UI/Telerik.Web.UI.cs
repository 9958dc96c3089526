// Stand-in for Telerik UI for ASP.NET AJAX (Telerik.Web.UI), which no registry serves: only what the Administration page uses.
// Ajax requests and tree clicks are plain postbacks here; the page renders whole.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Telerik.Web.UI
{
    public class RadScriptManager : Control { }
    public class RadCodeBlock : Control { }
    public class RadAjaxPanel : Control { }

    public class AjaxRequestEventArgs : EventArgs
    {
        public string Argument { get; set; }
    }

    public class AjaxSettingsCollection : List<KeyValuePair<Control, Control>>
    {
        public void AddAjaxSetting(Control initiator, Control updated)
        {
            Add(new KeyValuePair<Control, Control>(initiator, updated));
        }
    }

    public class RadAjaxManager : Control, IPostBackEventHandler
    {
        public event EventHandler<AjaxRequestEventArgs> AjaxRequest;
        readonly AjaxSettingsCollection ajaxSettings = new AjaxSettingsCollection();
        public AjaxSettingsCollection AjaxSettings { get { return ajaxSettings; } }

        public void RaisePostBackEvent(string eventArgument)
        {
            if (AjaxRequest != null) { AjaxRequest(this, new AjaxRequestEventArgs { Argument = eventArgument }); }
        }
    }

    [ParseChildren(true)]
    public class RadTreeNode
    {
        internal RadTreeView TreeView;
        bool selected;
        internal readonly Style Style = new Style();
        readonly List<RadTreeNode> nodes = new List<RadTreeNode>();

        public RadTreeNode() { Enabled = true; }
        public string Text { get; set; }
        public string Value { get; set; }
        public bool Expanded { get; set; }
        public bool Enabled { get; set; }
        public string ToolTip { get; set; }
        public Color ForeColor { get { return Style.ForeColor; } set { Style.ForeColor = value; } }
        public FontInfo Font { get { return Style.Font; } }

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public List<RadTreeNode> Nodes { get { return nodes; } }

        public bool Selected
        {
            get { return selected; }
            set
            {
                if (value && TreeView != null) { foreach (RadTreeNode node in TreeView.AllNodes()) { node.selected = false; } }
                selected = value;
            }
        }
    }

    public class RadTreeNodeEventArgs : EventArgs
    {
        public RadTreeNodeEventArgs(RadTreeNode node) { Node = node; }
        public RadTreeNode Node { get; private set; }
    }

    public class RadTreeView : WebControl, IPostBackEventHandler
    {
        readonly List<RadTreeNode> nodes = new List<RadTreeNode>();
        public event EventHandler<RadTreeNodeEventArgs> NodeExpand;
        public event EventHandler<RadTreeNodeEventArgs> NodeCollapse;

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public List<RadTreeNode> Nodes { get { return nodes; } }

        internal IEnumerable<RadTreeNode> AllNodes() { return All(nodes); }

        IEnumerable<RadTreeNode> All(List<RadTreeNode> list)
        {
            foreach (RadTreeNode node in list)
            {
                node.TreeView = this;
                yield return node;
                foreach (RadTreeNode child in All(node.Nodes)) { yield return child; }
            }
        }

        public RadTreeNode FindNodeByText(string text) { return AllNodes().FirstOrDefault(n => n.Text == text); }
        public RadTreeNode FindNodeByValue(string value) { return AllNodes().FirstOrDefault(n => n.Value == value); }

        public void RaisePostBackEvent(string eventArgument)
        {
            RadTreeNode node = FindNodeByValue(eventArgument);
            node.Expanded = !node.Expanded;
            EventHandler<RadTreeNodeEventArgs> handler = node.Expanded ? NodeExpand : NodeCollapse;
            if (handler != null) { handler(this, new RadTreeNodeEventArgs(node)); }
        }

        protected override object SaveViewState()
        {
            return AllNodes().Select(n => (object)new object[] { n.Selected, n.Expanded, n.Enabled, n.ToolTip, ColorTranslator.ToHtml(n.ForeColor), n.Font.Italic }).ToArray();
        }

        protected override void LoadViewState(object savedState)
        {
            object[] states = (object[])savedState;
            int i = 0;
            foreach (RadTreeNode node in AllNodes())
            {
                object[] state = (object[])states[i++];
                node.Selected = (bool)state[0];
                node.Expanded = (bool)state[1];
                node.Enabled = (bool)state[2];
                node.ToolTip = (string)state[3];
                node.ForeColor = ColorTranslator.FromHtml((string)state[4]);
                if ((bool)state[5]) { node.Font.Italic = true; }
            }
        }

        protected override HtmlTextWriterTag TagKey { get { return HtmlTextWriterTag.Div; } }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            RenderNodes(writer, nodes);
        }

        void RenderNodes(HtmlTextWriter writer, List<RadTreeNode> list)
        {
            writer.RenderBeginTag(HtmlTextWriterTag.Ul);
            foreach (RadTreeNode node in list)
            {
                writer.RenderBeginTag(HtmlTextWriterTag.Li);
                if (node.Nodes.Count > 0)
                {
                    writer.AddAttribute(HtmlTextWriterAttribute.Href, Page.ClientScript.GetPostBackClientHyperlink(this, node.Value));
                    writer.RenderBeginTag(HtmlTextWriterTag.A);
                    writer.Write(node.Expanded ? "-" : "+");
                    writer.RenderEndTag();
                }
                if (node.ToolTip != null) { writer.AddAttribute(HtmlTextWriterAttribute.Title, node.ToolTip); }
                if (node.Selected) { writer.AddAttribute(HtmlTextWriterAttribute.Class, "rtSelected"); }
                node.Style.AddAttributesToRender(writer);
                writer.RenderBeginTag(node.Enabled ? HtmlTextWriterTag.A : HtmlTextWriterTag.Span);
                writer.WriteEncodedText(node.Text);
                writer.RenderEndTag();
                if (node.Expanded && node.Nodes.Count > 0) { RenderNodes(writer, node.Nodes); }
                writer.RenderEndTag();
            }
            writer.RenderEndTag();
        }
    }
}
