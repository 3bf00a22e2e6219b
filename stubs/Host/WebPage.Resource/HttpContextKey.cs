// Stand-in for the console's request value reader (Selnevel.ManagementConsole.WebPage.Resource.HttpContextKey):
// reads a value the console put in the request (its items, e.g. the task to edit) or in the
// user's session (e.g. "user id", "paging page size"), falling back to the default given.
using System;
using System.Globalization;
using System.Web;

namespace Selnevel.ManagementConsole.WebPage.Resource
{
    public static partial class HttpContextKey
    {
        public static int GetInt(HttpContext i_context, string i_key, int i_default)
        {
            object value = Find(i_context, i_key);
            return value == null ? i_default : Convert.ToInt32(value, CultureInfo.InvariantCulture);
        }

        public static long GetLong(HttpContext i_context, string i_key, long i_default)
        {
            object value = Find(i_context, i_key);
            return value == null ? i_default : Convert.ToInt64(value, CultureInfo.InvariantCulture);
        }

        public static string GetString(HttpContext i_context, string i_key, string i_default)
        {
            object value = Find(i_context, i_key);
            return value == null ? i_default : Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        private static object Find(HttpContext i_context, string i_key)
        {
            if (i_context == null)
            {
                return null;
            }
            object value = i_context.Items[i_key];
            if (value == null && i_context.Session != null)
            {
                value = i_context.Session[i_key];
            }
            return value;
        }
    }
}
