// Stand-in for the console's tool bar (Selnevel.ManagementConsole.Framework.UI.PluginUiControl.ToolBar):
// a row of image buttons and separators above a list.
using System;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Selnevel.ManagementConsole.Framework.UI.PluginUiControl.ToolBar
{
    /// <summary>An item of a tool bar.</summary>
    public abstract partial class ToolBarItem
    {
        internal abstract Control CreateControl(int i_index);

        /// <summary>Copies settings made after the item was added onto its control.</summary>
        internal virtual void Apply()
        {
        }
    }

    /// <summary>A tool bar button: an id, a caption and a click handler.</summary>
    public partial class ToolBarButton : ToolBarItem
    {
        public enum ImagePosition
        {
            LEFT,
            RIGHT,
            Left = LEFT,
            Right = RIGHT,
        }

        public ToolBarButton(string i_id, string i_text, EventHandler i_clicked)
        {
            Id = i_id;
            Text = i_text;
            Clicked = i_clicked;
            Enable = true;
        }

        public string Id { get; private set; }
        public string Text { get; set; }
        public EventHandler Clicked { get; private set; }
        public bool Enable { get; set; }
        public string CssClass { get; set; }
        /// <summary>Client script run before the post back.</summary>
        public string Script { get; set; }
        public string ImageUrl { get; private set; }
        public ImagePosition ImageAlign { get; private set; }

        private LinkButton m_link;

        /// <summary>Shows an image beside the caption, on the given side.</summary>
        public void SetImageUrl(string i_url, ImagePosition i_position)
        {
            ImageUrl = i_url;
            ImageAlign = i_position;
        }

        internal override Control CreateControl(int i_index)
        {
            LinkButton link = new LinkButton();
            link.ID = "tb_" + (string.IsNullOrEmpty(Id) ? i_index.ToString() : Id);
            if (Clicked != null)
            {
                link.Click += Clicked;
            }
            m_link = link;
            Apply();
            return link;
        }

        internal override void Apply()
        {
            if (m_link == null)
            {
                return;
            }
            string image = string.IsNullOrEmpty(ImageUrl) ? string.Empty
                : "<img src=\"" + System.Web.HttpUtility.HtmlAttributeEncode(ImageUrl) + "\" alt=\"\" />";
            string text = System.Web.HttpUtility.HtmlEncode(Text ?? string.Empty);
            m_link.Text = ImageAlign == ImagePosition.LEFT ? image + text : text + image;
            m_link.Enabled = Enable;
            m_link.CssClass = CssClass;
            m_link.OnClientClick = Script;
        }
    }

    /// <summary>A line between groups of buttons.</summary>
    public partial class Separator : ToolBarItem
    {
        public static readonly Separator Instance = new Separator();

        internal override Control CreateControl(int i_index)
        {
            return new LiteralControl(" | ");
        }
    }

    public partial class ToolBar : WebControl, INamingContainer
    {
        private readonly List<ToolBarItem> m_items = new List<ToolBarItem>();

        public ToolBar() : base(HtmlTextWriterTag.Div)
        {
        }

        public void AddButton(ToolBarItem i_item)
        {
            m_items.Add(i_item);
            Controls.Add(i_item.CreateControl(m_items.Count));
        }

        public void Clear()
        {
            m_items.Clear();
            Controls.Clear();
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            m_items.ForEach(item => item.Apply());
        }
    }
}
