// Stand-in for the console's dialog helper (Selnevel.ManagementConsole.Framework.UI.PluginUiControl.DialogHelper):
// builds the client script of a message box that a button runs before it posts back.
using System.Web;

namespace Selnevel.ManagementConsole.Framework.UI.PluginUiControl.DialogHelper
{
    public partial class DialogHelper
    {
        public enum Icon
        {
            ERROR,
            WARNING,
            Alert,
            Question,
            Warning = WARNING,
        }

        public enum Button
        {
            OK,
            Yes,
            YesNo,
        }

        /// <summary>
        /// Script that shows <paramref name="i_message"/>; it evaluates to true when the user
        /// agrees (Yes / YesNo answered yes) and to false for a plain OK box. With
        /// <paramref name="i_addReturn"/> the script is a complete "return ...;" statement; the
        /// two scripts, when given, run after a yes and after a no.
        /// </summary>
        public static string MakeConfirmScript(Icon i_icon, string i_message, Button i_button,
            bool i_addReturn = true, string i_onYes = null, string i_onNo = null)
        {
            string text = HttpUtility.JavaScriptStringEncode(i_message ?? string.Empty);
            string ask = i_button == Button.OK
                ? "(alert('" + text + "'), false)"
                : "confirm('" + text + "')";
            string expression = ask;
            if (!string.IsNullOrEmpty(i_onYes) || !string.IsNullOrEmpty(i_onNo))
            {
                expression = "(" + ask + " ? (function(){" + (i_onYes ?? string.Empty) + "; return true;})()"
                    + " : (function(){" + (i_onNo ?? string.Empty) + "; return false;})())";
            }
            return i_addReturn ? "return " + expression + ";" : expression;
        }
    }
}
