// Stand-in for the console's paging navigator (Selnevel.ManagementConsole.Framework.UI.PluginUiControl.PagingNavigator):
// the page links above and below a list; a PagingNavigators object keeps several navigators in step.
using System;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Selnevel.ManagementConsole.Framework.UI.PluginUiControl.PagingNavigator
{
    /// <summary>One row of page links.</summary>
    public partial class PagingNavigator : WebControl, INamingContainer, IPostBackEventHandler
    {
        /// <summary>The list sizes a user can choose; the value is the number of rows on a page.</summary>
        public enum ItemsCountOfPage
        {
            Items5 = 5,
            Items10 = 10,
            Items20 = 20,
            Items50 = 50,
            Items100 = 100,
        }

        public PagingNavigator() : base(HtmlTextWriterTag.Div)
        {
            CurrentPage = 1;
            ItemsPerPage = ItemsCountOfPage.Items5;
            RenderToolbarDiv = true;
        }

        /// <summary>The page shown, from 1; 0 when the list is empty.</summary>
        public int CurrentPage { get; set; }
        public int TotalItems { get; set; }
        public ItemsCountOfPage ItemsPerPage { get; set; }
        /// <summary>Whether the navigator draws its own tool bar frame.</summary>
        public bool RenderToolbarDiv { get; set; }

        /// <summary>Number of pages for the current total and page size.</summary>
        public int PageCount
        {
            get { return (TotalItems + (int)ItemsPerPage - 1) / (int)ItemsPerPage; }
        }

        /// <summary>Raised when the user picks another page.</summary>
        public event EventHandler PagingChanged;

        public void RaisePostBackEvent(string eventArgument)
        {
            int page;
            if (int.TryParse(eventArgument, out page) && page >= 1 && page <= PageCount)
            {
                CurrentPage = page;
                if (PagingChanged != null)
                {
                    PagingChanged(this, EventArgs.Empty);
                }
            }
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            for (int page = 1; page <= PageCount; page++)
            {
                if (page == CurrentPage)
                {
                    writer.Write(page);
                }
                else
                {
                    writer.AddAttribute(HtmlTextWriterAttribute.Href,
                        Page.ClientScript.GetPostBackClientHyperlink(this, page.ToString()));
                    writer.RenderBeginTag(HtmlTextWriterTag.A);
                    writer.Write(page);
                    writer.RenderEndTag();
                }
                writer.Write(" ");
            }
        }
    }

    /// <summary>The navigators of one list; settings go to all, a page change in one moves all.</summary>
    public partial class PagingNavigators
    {
        private readonly List<PagingNavigator> m_navigators = new List<PagingNavigator>();
        private int m_totalItems;
        private int m_currentPage = 1;
        private PagingNavigator.ItemsCountOfPage m_itemsPerPage = PagingNavigator.ItemsCountOfPage.Items5;

        public event EventHandler PagingChanged;

        public void Add(PagingNavigator i_navigator)
        {
            i_navigator.TotalItems = m_totalItems;
            i_navigator.CurrentPage = m_currentPage;
            i_navigator.ItemsPerPage = m_itemsPerPage;
            i_navigator.PagingChanged += NavigatorPagingChanged;
            m_navigators.Add(i_navigator);
        }

        public int TotalItems
        {
            get { return m_totalItems; }
            set
            {
                m_totalItems = value;
                m_navigators.ForEach(n => n.TotalItems = value);
                int pages = m_navigators.Count > 0 ? m_navigators[0].PageCount
                    : (value + (int)m_itemsPerPage - 1) / (int)m_itemsPerPage;
                if (pages == 0)
                {
                    CurrentPage = 0;
                }
                else if (m_currentPage < 1 || m_currentPage > pages)
                {
                    CurrentPage = m_currentPage < 1 ? 1 : pages;
                }
            }
        }

        public int CurrentPage
        {
            get { return m_currentPage; }
            set
            {
                m_currentPage = value;
                m_navigators.ForEach(n => n.CurrentPage = value);
            }
        }

        public PagingNavigator.ItemsCountOfPage ItemsPerPage
        {
            get { return m_itemsPerPage; }
            set
            {
                m_itemsPerPage = value;
                m_navigators.ForEach(n => n.ItemsPerPage = value);
            }
        }

        private void NavigatorPagingChanged(object sender, EventArgs e)
        {
            CurrentPage = ((PagingNavigator)sender).CurrentPage;
            if (PagingChanged != null)
            {
                PagingChanged(sender, e);
            }
        }
    }
}
