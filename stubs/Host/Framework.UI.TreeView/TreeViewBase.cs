// Stand-in for the console's tree view (Selnevel.ManagementConsole.Framework.UI.TreeView): a tree of
// branches (id, text, image) of which one is selected; picking a branch posts back and raises
// SelectedComponentChanged with the branch's id.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Selnevel.ManagementConsole.Framework.UI.TreeView
{
    /// <summary>One node of the tree.</summary>
    public partial class TreeBranch
    {
        private readonly List<TreeBranch> m_children = new List<TreeBranch>();

        public TreeBranch(int i_id, string i_text, string i_navigateUrl, string i_imageUrl)
        {
            Id = i_id;
            Text = i_text;
            NavigateUrl = i_navigateUrl;
            ImageUrl = i_imageUrl;
        }

        public int Id { get; private set; }
        public string Text { get; set; }
        public string NavigateUrl { get; set; }
        public string ImageUrl { get; set; }
        public bool Selected { get; set; }
        public bool Expanded { get; set; }

        public IList<TreeBranch> Children
        {
            get { return m_children; }
        }

        public void Add(TreeBranch i_child)
        {
            m_children.Add(i_child);
        }

        public void RemoveChildren()
        {
            m_children.Clear();
        }
    }

    public partial class TreeComponentEventArgs : EventArgs
    {
        public TreeComponentEventArgs(int i_componentId)
        {
            ComponentId = i_componentId;
        }

        /// <summary>Id of the branch picked; 0 is the root.</summary>
        public int ComponentId { get; private set; }
    }

    public partial class TreeViewBase : WebControl, INamingContainer, IPostBackEventHandler
    {
        public delegate void TreeViewEventHandler(object sender, TreeComponentEventArgs e);

        private readonly TreeBranch m_root = new TreeBranch(0, string.Empty, null, null);

        public TreeViewBase() : base(HtmlTextWriterTag.Div)
        {
        }

        public event TreeViewEventHandler SelectedComponentChanged;

        public TreeBranch Root
        {
            get { return m_root; }
        }

        public bool RootVisible { get; set; }
        public string ImageUrlExpand { get; set; }
        public string ImageUrlCollapse { get; set; }
        public string ImageUrlNoChild { get; set; }
        public string SelectedCssClass { get; set; }

        /// <summary>Selects the branch with the id (and no other).</summary>
        public int SelectedComponentId
        {
            set { Select(m_root, value); }
        }

        public TreeBranch CreateTreeBranch(int i_id, string i_text, string i_navigateUrl, string i_imageUrl)
        {
            return new TreeBranch(i_id, i_text, i_navigateUrl, i_imageUrl);
        }

        public void RaisePostBackEvent(string eventArgument)
        {
            int id = int.Parse(eventArgument, CultureInfo.InvariantCulture);
            SelectedComponentId = id;
            if (SelectedComponentChanged != null)
            {
                SelectedComponentChanged(this, new TreeComponentEventArgs(id));
            }
        }

        private static void Select(TreeBranch i_branch, int i_id)
        {
            i_branch.Selected = i_branch.Id == i_id;
            foreach (TreeBranch child in i_branch.Children)
            {
                Select(child, i_id);
            }
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            if (RootVisible)
            {
                RenderBranch(writer, m_root);
            }
            else
            {
                foreach (TreeBranch child in m_root.Children)
                {
                    RenderBranch(writer, child);
                }
            }
        }

        private void RenderBranch(HtmlTextWriter writer, TreeBranch i_branch)
        {
            writer.RenderBeginTag(HtmlTextWriterTag.Div);
            string toggle = i_branch.Children.Count == 0 ? ImageUrlNoChild : (i_branch.Expanded ? ImageUrlCollapse : ImageUrlExpand);
            if (!string.IsNullOrEmpty(toggle))
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Src, toggle);
                writer.RenderBeginTag(HtmlTextWriterTag.Img);
                writer.RenderEndTag();
            }
            if (i_branch.Selected && !string.IsNullOrEmpty(SelectedCssClass))
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Class, SelectedCssClass);
            }
            writer.AddAttribute(HtmlTextWriterAttribute.Href, string.IsNullOrEmpty(i_branch.NavigateUrl)
                ? Page.ClientScript.GetPostBackClientHyperlink(this, i_branch.Id.ToString(CultureInfo.InvariantCulture))
                : i_branch.NavigateUrl);
            writer.RenderBeginTag(HtmlTextWriterTag.A);
            writer.WriteEncodedText(i_branch.Text ?? string.Empty);
            writer.RenderEndTag();
            if (i_branch.Expanded || i_branch == m_root)
            {
                foreach (TreeBranch child in i_branch.Children)
                {
                    RenderBranch(writer, child);
                }
            }
            writer.RenderEndTag();
        }
    }
}
