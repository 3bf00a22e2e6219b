// Stand-in for the console's web helpers (Selnevel.ManagementConsole.Utility.WebUtility).
using System.Web;

namespace Selnevel.ManagementConsole.Utility
{
    public static partial class WebUtility
    {
        /// <summary>
        /// Client script of a button that starts a file download: the post back is let through
        /// and the page's "please wait" state is cleared again, as a download leaves the page in
        /// place. The variant without argument is for Internet Explorer, which needs the form's
        /// target reset first; the one with an argument for the other browsers.
        /// </summary>
        public static string GetOnclickFunctionForDownload()
        {
            return "document.forms[0].target='_self';window.setTimeout(function(){document.body.style.cursor='auto';},0);return true;";
        }

        public static string GetOnclickFunctionForDownload(int i_browser)
        {
            return "window.setTimeout(function(){document.body.style.cursor='auto';}," + i_browser + ");return true;";
        }

        /// <summary>HTML-encodes the text and keeps its runs of spaces.</summary>
        public static string HtmlEncodePlus(string i_text)
        {
            return HttpUtility.HtmlEncode(i_text ?? string.Empty).Replace(" ", "&nbsp;");
        }
    }
}
