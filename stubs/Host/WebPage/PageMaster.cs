// Stand-in for the console's master page (Selnevel.ManagementConsole.WebPage.PageMaster): the frame
// of every console page that the plug-in's pages sit in. It keeps the active menu and the topic
// path (the trail of links above the page), sets the window title, and shows errors in place of
// the page's content, writing them to the console's system log.
using System;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;
using Selnevel.ManagementConsole.Framework.SystemLog.Bll;
using Selnevel.ManagementConsole.Framework.SystemLog.Model;
using Selnevel.ManagementConsole.WebPage.Library;

namespace Selnevel.ManagementConsole.WebPage
{
    public partial class PageMaster : MasterPage, IErrorPage
    {
        private readonly List<KeyValuePair<string, string>> m_topicPath = new List<KeyValuePair<string, string>>();
        private string m_errorMessage;
        private string m_errorTitle;

        /// <summary>The console menu shown as selected.</summary>
        public int ActiveMenuId { get; set; }

        /// <summary>The window title of the page.</summary>
        public string Title
        {
            get { return Page.Title; }
            set { Page.Title = value; }
        }

        /// <summary>The name of the last item of the topic path (the current page).</summary>
        public string TopicPathLastItemName
        {
            get { return m_topicPath.Count == 0 ? string.Empty : m_topicPath[m_topicPath.Count - 1].Value; }
        }

        /// <summary>Starts the topic path at the menu: the menu's own link.</summary>
        public void CreateTopicPath(int i_menuId)
        {
            m_topicPath.Clear();
            ActiveMenuId = i_menuId;
            m_topicPath.Add(new KeyValuePair<string, string>("~/Menu/MenuTop.aspx?MenuId=" + i_menuId, Page.Title ?? string.Empty));
        }

        /// <summary>Adds an item (a link, or plain text when the url is empty) to the topic path.</summary>
        public void AddTopicPath(string i_url, string i_name)
        {
            m_topicPath.Add(new KeyValuePair<string, string>(i_url ?? string.Empty, i_name ?? string.Empty));
        }

        public void ClearTopicPath()
        {
            m_topicPath.Clear();
        }

        public void DisplayErrorPage(string i_message, string i_title)
        {
            m_errorMessage = i_message;
            m_errorTitle = i_title;
        }

        public void AddSystemLogSystemError(string i_pluginName, Exception i_exception)
        {
            new SystemLog().Add(i_pluginName, "SystemError", SystemLogInformation.Priority.Error,
                i_exception == null ? "System error" : i_exception.ToString());
        }

        public void AddSystemLogNoPrivilege(string i_pluginName)
        {
            new SystemLog().Add(i_pluginName, "NoPrivilege", SystemLogInformation.Priority.Warning,
                "User " + Context.User?.Identity?.Name + " has no privilege: " + Request.RawUrl);
        }

        protected override void Render(HtmlTextWriter writer)
        {
            writer.RenderBeginTag(HtmlTextWriterTag.Div);
            foreach (KeyValuePair<string, string> item in m_topicPath)
            {
                if (item.Key.Length > 0)
                {
                    writer.AddAttribute(HtmlTextWriterAttribute.Href, ResolveUrl(item.Key));
                    writer.RenderBeginTag(HtmlTextWriterTag.A);
                    writer.WriteEncodedText(item.Value);
                    writer.RenderEndTag();
                }
                else
                {
                    writer.WriteEncodedText(item.Value);
                }
                writer.Write(" &gt; ");
            }
            writer.RenderEndTag();
            if (m_errorMessage != null)
            {
                writer.RenderBeginTag(HtmlTextWriterTag.H2);
                writer.WriteEncodedText(m_errorTitle ?? string.Empty);
                writer.RenderEndTag();
                writer.RenderBeginTag(HtmlTextWriterTag.P);
                writer.WriteEncodedText(m_errorMessage);
                writer.RenderEndTag();
                return;
            }
            base.Render(writer);
        }
    }
}
