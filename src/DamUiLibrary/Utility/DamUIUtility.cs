using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI;

using Selnevel.ManagementConsole.Framework.KeyRingManagement.Bll;
using Selnevel.ManagementConsole.Framework.KeyRingManagement.Model;
using Selnevel.ManagementConsole.Framework.Plugin.Bll;
using Selnevel.ManagementConsole.Framework.Plugin.Model;
using Selnevel.ManagementConsole.L10nAssist;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Utility
{
    /// <summary>
    /// Helpers the pages share: HTML encoding, the client scripts of the tool bar and operation
    /// bar buttons, the keys that join an item's type, id and archive name, the encrypted ids in
    /// the query strings of the detail pages, and the checks of request values.
    /// </summary>
    public class DamUIUtility
    {
        /// <summary>Separator of the parts of a joined key; it does not occur in types, ids or archive names.</summary>
        private const char KEY_SEPARATOR = '\t';

        /// <summary>Page item of the key ring id of the key that the page's first query parameter was encrypted with.</summary>
        private const string PAGE_URL_KEY_ID = "DamUIUtility_UrlKeyId";

        private static ResourceManagerAdapter m_resourceManager = new ResourceManagerAdapter(
            "Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Resource.L10nResource", "Cmcp.Dam.Resource");

        private static IL10nResourceManager resourceManager
        {
            get { return m_resourceManager; }
        }

        #region HTML and text

        /// <summary>The text HTML-encoded (System.Net's encoder, which reads no web configuration).</summary>
        public static string HtmlEncode(string i_text)
        {
            return System.Net.WebUtility.HtmlEncode(i_text ?? string.Empty);
        }

        /// <summary>The date an item was added, as the lists show it.</summary>
        public static string GetAddDateTimeString(DateTime i_dateTime)
        {
            return i_dateTime.ToString("yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture);
        }

        /// <summary>An IPv4 address held as a number, in dotted form (first byte highest).</summary>
        public static string CnvIPAddr(long i_address)
        {
            return string.Format(CultureInfo.InvariantCulture, "{0}.{1}.{2}.{3}",
                (i_address >> 24) & 0xFF, (i_address >> 16) & 0xFF, (i_address >> 8) & 0xFF, i_address & 0xFF);
        }

        #endregion

        #region Checks

        /// <summary>True when the id from a request matches the pattern of its kind.</summary>
        public static bool CheckDetailId(string i_id, string i_regex)
        {
            return !string.IsNullOrEmpty(i_id) && Regex.IsMatch(i_id, i_regex);
        }

        /// <summary>True when the text does NOT match the pattern (a format error).</summary>
        public static bool CheckRegexStr(string i_text, string i_regex)
        {
            return !Regex.IsMatch(i_text ?? string.Empty, i_regex);
        }

        /// <summary>True when the text's length is outside min..max (a length error).</summary>
        public static bool CheckStringLength(int i_min, int i_max, string i_text)
        {
            int length = (i_text ?? string.Empty).Length;
            return length < i_min || i_max < length;
        }

        #endregion

        #region Joined keys

        /// <summary>Joins an item's type, id and archive name into one key (a list's check key).</summary>
        public static string ConcatTypeAndIdAndArchive(string i_type, string i_id, string i_archiveName)
        {
            return string.Join(KEY_SEPARATOR.ToString(), i_type ?? string.Empty, i_id ?? string.Empty, i_archiveName ?? string.Empty);
        }

        /// <summary>Splits a key made by ConcatTypeAndIdAndArchive.</summary>
        public static void GetTypeAndIdAndArchive(string i_key, ref string o_type, ref string o_id, ref string o_archiveName)
        {
            string[] parts = SplitKey(i_key, 3);
            o_type = parts[0];
            o_id = parts[1];
            o_archiveName = parts[2];
        }

        /// <summary>Joins an application's type, key and a device id into one key.</summary>
        public static string ConcatAppTypeAndAppKeyAndDevID(string i_appType, string i_appKey, string i_deviceId)
        {
            return string.Join(KEY_SEPARATOR.ToString(), i_appType ?? string.Empty, i_appKey ?? string.Empty, i_deviceId ?? string.Empty);
        }

        /// <summary>Splits a key made by ConcatAppTypeAndAppKeyAndDevID.</summary>
        public static void GetAppTypeAndAppKeyAndDevID(string i_key, ref string o_appType, ref string o_appKey, ref string o_deviceId)
        {
            string[] parts = SplitKey(i_key, 3);
            o_appType = parts[0];
            o_appKey = parts[1];
            o_deviceId = parts[2];
        }

        private static string[] SplitKey(string i_key, int i_count)
        {
            string[] parts = (i_key ?? string.Empty).Split(KEY_SEPARATOR);
            if (parts.Length != i_count)
            {
                throw new SrvcBadValueException(ModuleErrId.DamUiLibrary, 0, "Not a joined key: " + i_key);
            }
            return parts;
        }

        #endregion

        /// <summary>The ids of the applications, as the list keys hold them.</summary>
        public List<string> CreateKeyList(List<DataAccess.Model.Application> i_applications)
        {
            List<string> keys = new List<string>();
            foreach (DataAccess.Model.Application application in i_applications ?? new List<DataAccess.Model.Application>())
            {
                keys.Add(application.Key.ToString(CultureInfo.InvariantCulture));
            }
            return keys;
        }

        /// <summary>The ids of the devices, as the list check states hold them.</summary>
        public List<string> CreateKeyList(List<DataAccess.Model.Device> i_devices)
        {
            List<string> keys = new List<string>();
            foreach (DataAccess.Model.Device device in i_devices ?? new List<DataAccess.Model.Device>())
            {
                keys.Add(device.DeviceID.ToString(CultureInfo.InvariantCulture));
            }
            return keys;
        }

        #region Query string ids

        /// <summary>
        /// The first query parameters of a detail page's url ("?ek_id=key&name=value&name_key=iv"),
        /// as the download pages read theirs: the value is encrypted (text in Unicode) with a new
        /// key of the console's key ring, as CryptString does, so an id cannot be read or changed in
        /// the address, and any page of the site can read it.
        /// </summary>
        public static string GetUrlString_Encrypt(Page i_page, string i_value, string i_queryName)
        {
            int keyId;
            byte[] data, iv;
            CryptString.EncryptString(i_value ?? string.Empty, out keyId, out data, out iv);
            i_page.Items[PAGE_URL_KEY_ID] = keyId;
            return "?" + Constants_Common.QUERY_ENCRIPT_KEY + "=" + keyId.ToString(CultureInfo.InvariantCulture) + "&" + Query(i_queryName, data, iv);
        }

        /// <summary>A further query parameter ("&name=value&name_key=iv"), encrypted with the key of the page's GetUrlString_Encrypt.</summary>
        public static string GetUrlString_Encrypt_Second(Page i_page, string i_value, string i_queryName)
        {
            SymmetricEncryptedData encrypted = new SymmetricKeyRing().Get((int)i_page.Items[PAGE_URL_KEY_ID])
                .Encrypt(Encoding.Unicode.GetBytes(i_value ?? string.Empty));
            return "&" + Query(i_queryName, encrypted.Data, encrypted.InitialVector);
        }

        /// <summary>The value of an encrypted query parameter; null when it is missing or does not decrypt with the key of the query's ek_id.</summary>
        public static string GetUrlString_Decript(Page i_page, string i_encrypted, string i_salt)
        {
            if (string.IsNullOrEmpty(i_encrypted) || string.IsNullOrEmpty(i_salt))
            {
                return null;
            }
            try
            {
                string value;
                CryptString.DecryptString(int.Parse(i_page.Request.QueryString[Constants_Common.QUERY_ENCRIPT_KEY], CultureInfo.InvariantCulture),
                    Convert.FromBase64String(i_encrypted), Convert.FromBase64String(i_salt), out value);
                return value;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                return null;
            }
        }

        private static string Query(string i_queryName, byte[] i_data, byte[] i_initialVector)
        {
            return i_queryName + "=" + Uri.EscapeDataString(Convert.ToBase64String(i_data))
                + "&" + i_queryName + Constants_Common.QUERY_KEY + "=" + Uri.EscapeDataString(Convert.ToBase64String(i_initialVector));
        }

        #endregion

        #region Client scripts

        /// <summary>Script of a Cancel button: asks before leaving the wizard named by the title.</summary>
        public static string GetCancelScript(string i_title)
        {
            return "return confirm('" + HttpUtility.JavaScriptStringEncode(
                string.Format(resourceManager.GetL10nString("ConfirmMsg_Cancel_Dialog"), i_title)) + "');";
        }

        /// <summary>Script that shows the "please wait" state while a long post back runs.</summary>
        public static string GetWaitPageScript()
        {
            return "document.body.style.cursor='wait';";
        }

        /// <summary>Script of a Delete button of a check box list: asks first, and does nothing when no row is checked.</summary>
        public static string GetDeleteScript(string i_message, string i_gridClientId)
        {
            return "if(!(function(){" + string.Format(Constants_Common.JS_NONCHECK_NOPOSTBACK, i_gridClientId) + "})()){return false;}"
                + GetDeleteScript_NonScript(i_message);
        }

        /// <summary>Script of a Delete button that only asks first.</summary>
        public static string GetDeleteScript_NonScript(string i_message)
        {
            return "return confirm('" + HttpUtility.JavaScriptStringEncode(i_message ?? string.Empty) + "');";
        }

        /// <summary>Script of a Delete button of a radio button list: asks first, and does nothing when no row is picked.</summary>
        public static string GetRadioDeleteScript(string i_message, string i_gridClientId)
        {
            return GetNonRadioCheckedScript(i_gridClientId) + GetDeleteScript_NonScript(i_message);
        }

        /// <summary>Script that stops the post back when no radio button of the list is picked.</summary>
        public static string GetNonRadioCheckedScript(string i_gridClientId)
        {
            return "var g=document.getElementById('" + i_gridClientId + "');var n=0;"
                + "if(g!=null){var r=g.getElementsByTagName('input');for(var i=0;i<r.length;i++){if(r[i].type=='radio'&&r[i].checked){n++;}}}"
                + "if(n==0){return false;}";
        }

        /// <summary>Script of a "set for all devices" link: asks first, as it also sets the devices of other pages.</summary>
        public static string GetSetAllDevicePassWordScript(string i_message)
        {
            return GetDeleteScript_NonScript(i_message);
        }

        #endregion

        #region Messages of detail windows

        /// <summary>Tells a user without privilege so in a dialog and closes the detail window.</summary>
        public static void ShowNoPrivilegeErrorMessage(Page i_page, string i_message)
        {
            ShowDetailInfoErrorDialog(i_page, i_message);
        }

        /// <summary>Tells that the id in the detail window's address is not valid, and closes the window.</summary>
        public static void ShowDetailIdErrorMessage(Page i_page)
        {
            ShowDetailInfoErrorDialog(i_page, resourceManager.GetL10nString("Error_DetailId_Error"));
        }

        /// <summary>Shows the message in a dialog and closes the detail window.</summary>
        public static void ShowDetailInfoErrorDialog(Page i_page, string i_message)
        {
            i_page.ClientScript.RegisterStartupScript(typeof(DamUIUtility), "DetailInfoError",
                "alert('" + HttpUtility.JavaScriptStringEncode(i_message ?? string.Empty) + "');window.close();", true);
        }

        #endregion

        #region Console information

        /// <summary>The console menu at the path; throws when the console has none there.</summary>
        public static MenuInformation GetMenuInformation(List<string> i_menuPath)
        {
            MenuInformation menuInfo = new PluginMenu().GetMenuInformation(i_menuPath);
            if (menuInfo == null)
            {
                throw new SrvcNullReferenceException();
            }
            return menuInfo;
        }

        /// <summary>The name of the wizard function whose task is being set up (kept in the session by the wizard).</summary>
        public static string GetFuncName(Page i_page)
        {
            return SessionAccesser.GetData(Constants_Common.session_FuncName, i_page) as string ?? string.Empty;
        }

        /// <summary>
        /// The help topic of the setting data file pages: they are steps of the application list
        /// page, whose topic they share.
        /// </summary>
        public static string GetHelpIdSettingDataFilePage()
        {
            return Constants_Common.HELPID_APPLICATIONLIST;
        }

        /// <summary>The path of one of the plug-in's images, under the theme of the page.</summary>
        public static string ImagePath(Page i_page, string i_imageName)
        {
            string theme = string.IsNullOrEmpty(i_page.Theme) ? string.Empty : "App_Themes/" + i_page.Theme + "/";
            return "~/Plugin/DeviceApplicationManagement/" + theme + "Images/" + i_imageName;
        }

        #endregion
    }
}
