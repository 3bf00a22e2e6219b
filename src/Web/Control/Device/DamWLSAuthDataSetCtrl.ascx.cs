/*
 * Second step of the WLS authentication device list page. InitDisplayData fills the type list and
 * pre-fills the form from the first selected device's authentication in use. OnPreRender shows the
 * domain row only for NTLM and Basic, and relabels it for Basic. UpdateInputAuthData validates the
 * input and writes it to every selected device. The device ids and the opening type live in
 * ViewState, so InitDisplayData must run after SelectDeviceIdList is set, because it reads the
 * first id. All reads and writes go through DeviceLogic, keyed by the user id from the request
 * context.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using Selnevel.ManagementConsole.L10nAssist;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.UILogic;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Control.Device
{
    /// <summary>
    /// WLS認証データ設定部品: the second step of the WLS authentication device list page. The user
    /// picks one authentication type (NTLM, SDL, DA, and Basic where the setting enables it) and
    /// enters its domain (server name for Basic), account and password once; Update stores them
    /// as the authentication in use for every device selected on the list step.
    /// </summary>
    public class DamWLSAuthDataSetCtrl : System.Web.UI.UserControl
    {
        #region Control

        /// <summary>
        /// Controls declared in the control's markup; ASP.NET sets these fields by matching their
        /// ids, so a renamed id in the markup must be renamed here too.
        /// </summary>
        protected Label asp_lblWlsAuthSetTitle;
        protected Label asp_lblWlsAuthTypeSelect;
        protected DropDownList asp_drpWlsAuthType;
        protected HtmlTableRow asp_trDomainName;
        protected Label asp_lblDomainNameHeader;
        protected TextBox asp_txtDomainName;
        protected Label asp_lblAccountHeader;
        protected TextBox asp_txtAccount;
        protected Label asp_lblPasswordHeader;
        protected TextBox asp_txtPassword;
        protected Repeater asp_rptErrorDisp;
        protected Panel asp_pnlErrorDisp;

        #endregion

        #region Property

        /// <summary>
        /// The ids of the devices the list step selected; the authentication is set for each.
        /// </summary>
        public List<long> SelectDeviceIdList
        {
            get
            {
                // Kept in ViewState so the ids survive the post backs between opening the step and
                // pressing Update; the as cast yields null when nothing, or another type, is
                // stored.
                List<long> list = ViewState[Constants_WlsAuthDataSetCtrl.VIEWSTATE_SELECT_DEVICEIDLIST] as List<long>;
                // The fallback empty list is not written back, so adding to it stores nothing;
                // assign a whole list through the setter instead.
                return list ?? new List<long>();
            }
            set
            {
                ViewState[Constants_WlsAuthDataSetCtrl.VIEWSTATE_SELECT_DEVICEIDLIST] = value;
            }
        }

        /// <summary>The authentication type selected when the step opened.</summary>
        private WlsAuthType CurrentAuthType
        {
            get
            {
                object type = ViewState[Constants_WlsAuthDataSetCtrl.VIEWSTATE_CURRENT_AUTHTYPE];
                // Unknown when nothing is stored yet, as before InitDisplayData has run.
                return (type is WlsAuthType) ? (WlsAuthType)type : WlsAuthType.Unknown;
            }
            set
            {
                ViewState[Constants_WlsAuthDataSetCtrl.VIEWSTATE_CURRENT_AUTHTYPE] = value;
            }
        }

        private long UserID
        {
            get
            {
                // Read on each use from the current request's context under the key "user id"; it
                // keys every authentication record read and written here.
                return WebPage.Resource.HttpContextKey.GetLong(HttpContext.Current, "user id", 0);
            }
        }

        private IL10nResourceManager resourceManager
        {
            get
            {
                // Backed by the static m_resourceManager, so all instances share one adapter.
                return m_resourceManager;
            }
        }

        #endregion

        #region Event

        protected override void OnInit(EventArgs e)
        {
            // Tracing for this type starts before the base class raises Init.
            SrvcTrace.TraceStart(typeof(DamWLSAuthDataSetCtrl), InfoXMLFilePath.INFOMATION_XML_FILE_NAME);
            base.OnInit(e);
        }

        protected override void OnPreRender(EventArgs e)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Detail, SrvcTrace.TraceInString());
            try
            {
                // The domain row serves NTLM (domain name) and Basic (server name) only.
                WlsAuthType type = selectedAuthType();
                // Done in PreRender, after post-back events have run, so after a post back that
                // switched from NTLM to SDL the row is hidden on that render.
                asp_trDomainName.Visible = (type == WlsAuthType.Ntlm || type == WlsAuthType.Basic);
                // Basic reuses the same text box for its server name, so only the header text
                // changes and the entered value stays when the type changes.
                asp_lblDomainNameHeader.Text = resourceManager.GetL10nString(type == WlsAuthType.Basic
                    ? "WLSAuthDataSetCtrl_asp_lblServerNameHeader" : "WLSAuthDataSetCtrl_asp_lblDomainNameHeader");
                base.OnPreRender(e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Detail, SrvcTrace.TraceOutString());
            }
        }

        #endregion

        #region Public method

        /// <summary>
        /// Show the step for the selected devices: the type list, and the type, domain and account
        /// the first selected device uses now (the password is never shown).
        /// </summary>
        public void InitDisplayData()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Detail, SrvcTrace.TraceInString());
            try
            {
                asp_lblWlsAuthSetTitle.Text = resourceManager.GetL10nString("WLSAuthDataSetCtrl_asp_lblWlsAuthSetTitle");
                asp_lblWlsAuthTypeSelect.Text = resourceManager.GetL10nString("WLSAuthDataSetCtrl_asp_lblWlsAuthTypeSelect");
                asp_lblAccountHeader.Text = resourceManager.GetL10nString("WLSAuthDataSetCtrl_asp_lblAccountHeader");
                asp_lblPasswordHeader.Text = resourceManager.GetL10nString("WLSAuthDataSetCtrl_asp_lblPasswordHeader");

                // Cleared first so a second call does not duplicate items; each item value is an
                // enum member name, which selectedAuthType parses back.
                asp_drpWlsAuthType.Items.Clear();
                asp_drpWlsAuthType.Items.Add(new ListItem(resourceManager.GetL10nString("WLSAuthDataSetCtrl_AuthType_NTLM"), WlsAuthType.Ntlm.ToString()));
                asp_drpWlsAuthType.Items.Add(new ListItem(resourceManager.GetL10nString("WLSAuthDataSetCtrl_AuthType_SDL"), WlsAuthType.Sdl.ToString()));
                asp_drpWlsAuthType.Items.Add(new ListItem(resourceManager.GetL10nString("WLSAuthDataSetCtrl_AuthType_DA"), WlsAuthType.Da.ToString()));
                // Basic is offered only when DamSetting enables it, which also decides whether a
                // device stored with Basic can be pre-filled below.
                if (DamSetting.GetEnableBasic())
                {
                    asp_drpWlsAuthType.Items.Add(new ListItem(resourceManager.GetL10nString("WLSAuthDataSetCtrl_AuthType_Basic"), WlsAuthType.Basic.ToString()));
                }

                // Fields start empty so nothing from an earlier display remains when the device
                // has no usable stored authentication.
                asp_txtDomainName.Text = string.Empty;
                asp_txtAccount.Text = string.Empty;
                asp_txtPassword.Text = string.Empty;
                WlsAuthType current = WlsAuthType.Unknown;

                List<long> deviceIds = SelectDeviceIdList;
                if (deviceIds.Count > 0)
                {
                    // Only the first selected device is read; its values stand for the whole
                    // selection, and the password box is never filled.
                    DeviceAuthentication auth = new DeviceLogic().GetUsingAuthInfo(deviceIds[0], UserID);
                    // The stored type must also be in the list: a device using Basic while Basic
                    // is disabled leaves current Unknown and the form empty.
                    if (auth != null && asp_drpWlsAuthType.Items.FindByValue(auth.UseNowAuthType.ToString()) != null)
                    {
                        current = auth.UseNowAuthType;
                        // Each type fills only the fields it has; SDL and DA have no domain, and a
                        // missing info object leaves the fields empty while its type is still
                        // selected.
                        switch (current)
                        {
                            case WlsAuthType.Ntlm:
                                if (auth.AuthNtlm != null) { asp_txtDomainName.Text = auth.AuthNtlm.NetBios; asp_txtAccount.Text = auth.AuthNtlm.Account; }
                                break;
                            case WlsAuthType.Sdl:
                                if (auth.AuthSdl != null) { asp_txtAccount.Text = auth.AuthSdl.Account; }
                                break;
                            case WlsAuthType.Da:
                                if (auth.AuthCpca != null) { asp_txtAccount.Text = auth.AuthCpca.Account; }
                                break;
                            case WlsAuthType.Basic:
                                if (auth.AuthBasic != null) { asp_txtDomainName.Text = auth.AuthBasic.Domain; asp_txtAccount.Text = auth.AuthBasic.Account; }
                                break;
                        }
                    }
                }
                // With current Unknown nothing is selected explicitly, and a DropDownList with
                // items then reports its first item, NTLM, as selected.
                if (current != WlsAuthType.Unknown)
                {
                    asp_drpWlsAuthType.SelectedValue = current.ToString();
                }
                // Recorded after the selection is final, so in the Unknown case it reads NTLM.
                CurrentAuthType = selectedAuthType();
                // Hides any error panel left from an earlier Update attempt.
                clearError();
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Detail, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// Store the entered authentication as the one in use for every selected device (the
        /// user's stored information of the other types stays).
        /// </summary>
        /// <returns>true when stored; false when the input has errors (they are shown)</returns>
        public bool UpdateInputAuthData()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Detail, SrvcTrace.TraceInString());
            try
            {
                DeviceLogic logic = new DeviceLogic();
                long userId = UserID;
                WlsAuthType type = selectedAuthType();

                // The input is built on a throwaway record with device id 0 only for validation,
                // before any device record is read.
                DeviceAuthentication input = createAuth(new DeviceAuthentication(userId, 0), type, userId, 0);
                List<Constants_Common.WlsErrorType> errors = logic.ValidateWlsInputAuthInfo_Task(input);
                // Any error stops the update for all devices: none is written, the messages are
                // shown and the caller gets false.
                if (errors.Count > 0)
                {
                    showError(logic.GetWLSAuthInputErrorMessage(errors));
                    return false;
                }

                List<long> deviceIds = SelectDeviceIdList;
                Dictionary<long, DeviceAuthentication> stored = new Dictionary<long, DeviceAuthentication>();
                // Reads the user's stored records for all selected devices in one call; null
                // entries are skipped, and a later record with the same DeviceID replaces an
                // earlier one.
                foreach (DeviceAuthentication auth in logic.GetAuthInfo(deviceIds, userId, false))
                {
                    if (auth != null)
                    {
                        stored[auth.DeviceID] = auth;
                    }
                }
                List<DeviceAuthentication> authList = new List<DeviceAuthentication>();
                // Loops over the selected ids, not the stored records, so every device gets an
                // entry; a device with no stored record gets a new one for this user.
                foreach (long deviceId in deviceIds)
                {
                    DeviceAuthentication auth;
                    if (!stored.TryGetValue(deviceId, out auth))
                    {
                        auth = new DeviceAuthentication(userId, deviceId);
                    }
                    // createAuth replaces only the chosen type's information, so setting SDL keeps
                    // the device's stored NTLM account while SDL becomes the type in use.
                    authList.Add(createAuth(auth, type, userId, deviceId));
                }
                // All devices are written in one SetAuthInfo call, after the list is complete.
                logic.SetAuthInfo(authList);
                clearError();
                return true;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Detail, SrvcTrace.TraceOutString());
            }
        }

        #endregion

        #region Private method

        private WlsAuthType selectedAuthType()
        {
            // Null only while the list has no items, as before InitDisplayData fills it.
            if (asp_drpWlsAuthType.SelectedItem == null)
            {
                return WlsAuthType.Unknown;
            }
            // Each item value is a WlsAuthType member name, so it parses back to that member.
            return (WlsAuthType)Enum.Parse(typeof(WlsAuthType), asp_drpWlsAuthType.SelectedValue);
        }

        /// <summary>The authentication with the entered information as the type in use.</summary>
        private DeviceAuthentication createAuth(DeviceAuthentication io_auth, WlsAuthType i_type, long i_userId, long i_deviceId)
        {
            // Domain and account are trimmed, so " corp " becomes "corp"; the password is taken as
            // typed, with its spaces.
            string domain = asp_txtDomainName.Text.Trim();
            string account = asp_txtAccount.Text.Trim();
            string password = asp_txtPassword.Text;
            io_auth.AuthKind = AuthKind.Wls;
            io_auth.UseNowAuthType = i_type;
            // Only the chosen type's info object is replaced. For Unknown, only the kind and the
            // type in use are set. SDL and DA ignore the domain text.
            switch (i_type)
            {
                case WlsAuthType.Ntlm:
                    io_auth.AuthNtlm = new NtlmAuthInfo(i_userId, i_deviceId, account, password, domain);
                    break;
                case WlsAuthType.Sdl:
                    io_auth.AuthSdl = new SdlAuthInfo(i_userId, i_deviceId, account, password);
                    break;
                case WlsAuthType.Da:
                    io_auth.AuthCpca = new DaAuthInfo(i_userId, i_deviceId, account, password);
                    break;
                case WlsAuthType.Basic:
                    io_auth.AuthBasic = new BasicAuthInfo(i_userId, i_deviceId, account, password, domain);
                    break;
            }
            return io_auth;
        }

        private void showError(List<string> i_messages)
        {
            // Builds a one-column table with one row per message and binds it to the repeater that
            // lists the messages inside the error panel.
            DataTable dt = new DataTable();
            dt.Columns.Add(Constants_Common.CONTROL_ERROR_SUMMARY_COLOMN);
            foreach (string message in i_messages)
            {
                DataRow row = dt.NewRow();
                row[Constants_Common.CONTROL_ERROR_SUMMARY_COLOMN] = message;
                dt.Rows.Add(row);
            }
            asp_rptErrorDisp.DataSource = dt;
            asp_rptErrorDisp.DataBind();
            asp_pnlErrorDisp.Visible = true;
        }

        private void clearError()
        {
            // Only hides the panel; the repeater keeps its last rows until showError binds new
            // ones.
            asp_pnlErrorDisp.Visible = false;
        }

        #endregion

        /// <summary>
        /// L10Nリソース
        /// </summary>
        private static ResourceManagerAdapter m_resourceManager =
            new ResourceManagerAdapter("Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Resource.L10nResource",
                                       "Cmcp.Dam.Resource");
    }
}
