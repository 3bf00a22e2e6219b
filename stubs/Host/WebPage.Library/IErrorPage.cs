// Stand-in for the console's error display contract (Selnevel.ManagementConsole.WebPage.Library.IErrorPage):
// what the master page offers a plug-in page that has met an error.
using System;

namespace Selnevel.ManagementConsole.WebPage.Library
{
    public interface IErrorPage
    {
        /// <summary>Replaces the page's content with the message under the title.</summary>
        void DisplayErrorPage(string i_message, string i_title);

        /// <summary>Writes a system error of the plug-in to the console's system log.</summary>
        void AddSystemLogSystemError(string i_pluginName, Exception i_exception);

        /// <summary>Writes to the console's system log that a user without privilege opened a plug-in page.</summary>
        void AddSystemLogNoPrivilege(string i_pluginName);
    }
}
