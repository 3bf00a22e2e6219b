using System.Web.UI;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Utility
{
    /// <summary>
    /// Reads and writes the values a page keeps in the user's session between requests (the
    /// selections of a wizard's steps, list sort states, the task being edited).
    /// </summary>
    public static class SessionAccesser
    {
        /// <summary>The value stored under the key, or null when there is none.</summary>
        public static object GetData(string i_key, Page i_page)
        {
            return i_page.Session[i_key];
        }

        /// <summary>Stores the value under the key, replacing an earlier one.</summary>
        public static void SetData(string i_key, object i_value, Page i_page)
        {
            i_page.Session[i_key] = i_value;
        }

        /// <summary>Removes the value stored under the key; a missing key is no error.</summary>
        public static void RemoveData(string i_key, Page i_page)
        {
            i_page.Session.Remove(i_key);
        }
    }
}
