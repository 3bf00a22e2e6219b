/*
 * Shows the details of one device (name, product, location, IPv4 and IPv6 address) and sets up a
 * list control of that device's applications. Page_Load runs its checks in a fixed order: plugin
 * active, then license, then the user's privilege for a cached menu entry. Each failed check sets
 * m_isErrorPageDisplayed, so the later checks and the data loading are skipped. When all checks
 * pass, it builds the operation bars, localizes the labels and loads the device named by the query
 * string. Exceptions are routed through RedirectErrorPage, which hands the message to the master
 * page.
 */
using System;
using System.Web;
using Selnevel.ManagementConsole.Framework.AccessPrivilege;
using Selnevel.ManagementConsole.Framework.Access.Model;
using Selnevel.ManagementConsole.Framework.UI.PluginUiControl.OperationBar;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.L10nAssist;
using System.Collections.Generic;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.WebPage.Resource;
using System.Web.UI.WebControls;
using Selnevel.ManagementConsole.WebPage.Library;
using Selnevel.ManagementConsole.Framework.Plugin.Model;
using Selnevel.ManagementConsole.Framework.Plugin.Bll;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Control.Application;
using Selnevel.ManagementConsole.Plugin.Common.SrvcUtil;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.InformationPages
{
    /// <summary>
    /// DeviceInformation画面のクラスです。
    /// </summary>
    public class DamDeviceInfoPage : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState, DamUiLibrary.Utility.IPageChange
    {
        /// <summary>
        /// Controls declared in the page markup; ASP.NET assigns each protected field to the
        /// control whose ID matches its name, so renaming either side leaves the field null and the
        /// first use throws.
        /// </summary>
        protected TopOperationBar asp_topOperationBar;
        protected Label asp_lblDeviceInfoTitle;
        protected Label asp_lblDeviceNameHeader;
        protected Label asp_lblDeviceName;
        protected Label asp_lblProductNameHeader;
        protected Label asp_lblProductName;
        protected Label asp_lblLocationHeader;
        protected Label asp_lblLocation;
        protected Label asp_lblIPAddressHeader;
        protected Label asp_lblIPAddress;
        protected Label asp_lblIPV6AddressHeader;
        protected Label asp_lblIPV6Address;
        protected DamDeviceApplicationListCtrl asp_DamDeviceApplicationListCtrl;
        protected BottomOperationBar asp_bottomOperationBar;

        /// <summary> エラー画面表示済みフラグ </summary>
        private bool m_isErrorPageDisplayed;

        //定数値
        /// <summary> リソースマネージャ </summary>
        private static ResourceManagerAdapter m_resourceManager = new ResourceManagerAdapter(
                                                                        "Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Resource.L10nResource",
                                                                        "Cmcp.Dam.Resource");

        /// <summary>
        /// Exposes the shared static adapter through the IL10nResourceManager interface; every
        /// label text and the error-page title are looked up through it.
        /// </summary>
        private IL10nResourceManager resourceManager
        {
            get
            {
                return m_resourceManager;
            }
        }

        /// <summary>ユーザID</summary>
        private long UserID { get { return WebPage.Resource.HttpContextKey.GetLong(HttpContext.Current, "user id", 0); } }

        /// <summary> メニューパス </summary>
        private static readonly List<string> m_installedAppDetailMenuPath = DamUiLibrary.Constants.Constants_Common.MenuPath_DamDeviceList;

        /// <summary>インストールアプリ詳細表示時のメニュー情報 </summary>
        private static volatile MenuInformation m_installedAppMenuInfo = null;

        /// <summary>m_syncPluginMenuInfo を lockするためのオブジェクト</summary>
        private static Object m_syncPluginMenuInfo = new Object();

        /// <summary>インストールアプリ一覧画面のメニュー情報取得</summary>
        private static MenuInformation InstalledAppDetailMenuInformation
        {
            get
            {
                // Double-checked locking: the outer test avoids taking the lock once the value is
                // cached, and the inner test stops two threads that both saw null from each
                // building it. The field is volatile so that a thread skipping the lock sees the
                // assigned reference.
                if( m_installedAppMenuInfo == null) {
                    lock(m_syncPluginMenuInfo) {
                        if( m_installedAppMenuInfo == null) {
                            PluginMenu plugMenu = new PluginMenu();
                            MenuInformation menu = plugMenu.GetMenuInformation( m_installedAppDetailMenuPath);
                            // A missing menu entry throws instead of caching null, so the cache
                            // stays empty and the next request tries again; in Page_Load this
                            // surfaces as the system error page.
                            if( menu == null) {
                                throw new SrvcNullReferenceException();
                            }
                            m_installedAppMenuInfo = menu;
                        }
                    }
                }

                return m_installedAppMenuInfo;
            }
        }

        #region IPageChange メンバ

        /// <summary>
        /// エラー画面遷移
        /// </summary>
        /// <param name="i_message">表示メッセージ</param>
        /// <param name="i_isWriteSystemLog">システムログ出力有無</param>
        /// <param name="i_ex">例外</param>
        public void ChangeErrorPage(string i_message, Boolean i_isWriteSystemLog, Exception i_ex)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHODIO, SrvcTrace.TraceInString());
            // If showing the requested error page itself throws, the error is logged and a second
            // attempt is made with the generic system-error message and logging on; an exception
            // from that second attempt propagates to the caller.
            try {
                this.RedirectErrorPage(i_message, i_isWriteSystemLog, i_ex);
            } catch (Exception ex) {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                this.RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            } finally {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHODIO, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// 指定したページへ画面遷移
        /// </summary>
        /// <param name="i_changePageID">指定画面遷移ID</param>
        public void ChangePage(DamUiLibrary.Constants.Constants_Common.ChangePageID i_changePageID)
        {
            // Part of the IPageChange contract; the body writes only the entry and exit trace
            // lines.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHODIO, SrvcTrace.TraceInString());

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHODIO, SrvcTrace.TraceOutString());
        }
        #endregion

        /// <summary>
        /// 初期化を実行
        /// </summary>
        /// <param name="e"></param>
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            // Runs during Init, which ASP.NET raises before Load, so tracing is started before
            // Page_Load and the methods it calls write any trace lines.
            SrvcTrace.TraceStart( typeof(DamDeviceInfoPage), InfoXMLFilePath.INFOMATION_XML_FILE_NAME);
        }

        /// <summary>
        /// ページロード
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHODIO, SrvcTrace.TraceInString());
            try
            {
                //プラグイン情報の取得
                Framework.Plugin.Bll.Plugin plugin = new Framework.Plugin.Bll.Plugin();
                // Any exception here, including a null pluginInfo being dereferenced below, is
                // caught by the general handler and shown as a system error.
                PluginInformation pluginInfo =
                        plugin.GetPluginInformation(DamUiLibrary.Constants.Constants_Common.PLUGINNAME_DEVICEAPPLICATIONMANAGEMENT);
                //メンテナンス中判定
                if (!pluginInfo.Active)
                {
                    // The flag is set inside RedirectErrorPage, which makes the license and
                    // privilege blocks below skip.
                    this.RedirectErrorPage(PredefinedErrorMessage.PluginPaused.ErrorMessage, false, null);
                }

                //ライセンス判定
                if (!m_isErrorPageDisplayed)
                {
                    DamUiLibrary.Utility.Licensee lic = new DamUiLibrary.Utility.Licensee();
                    if (!lic.VerifyLicense())
                    {
                        this.RedirectErrorPage(PredefinedErrorMessage.NoLicenseError.ErrorMessage, false, null);
                    }
                }

                //権限判定
                if (!m_isErrorPageDisplayed)
                {
                    if (InstalledAppDetailMenuInformation != null)
                    {
                        AccessPrivilege accessPrivilege = new AccessPrivilege();
                        // The user's privilege is looked up for the plugin menu of the cached menu
                        // entry and compared with that entry's minimum below; the comparison uses
                        // the enum's underlying values.
                        AccessInformation.Privilege usersPrivilege = accessPrivilege.GetPrivilege(UserID, InstalledAppDetailMenuInformation.PluginMenuId);

                        if (usersPrivilege < InstalledAppDetailMenuInformation.MinimumPrivilege)
                        {
                            // Labels and the title are still localized so the page frame looks
                            // normal around the inline error, but operationBarSetting and
                            // setDeviceData are never called on this path.
                            this.initSetting();

                            //以下、権限なしエラー表示のための制御
                            this.asp_DamDeviceApplicationListCtrl.Visible = false;
                            // Unlike the other checks, this error is written into the current page
                            // rather than through the master's error page, so the flag has to be
                            // set by hand on the next line.
                            DamUiLibrary.Utility.DamUIUtility.ShowNoPrivilegeErrorMessage(this.Page, PredefinedErrorMessage.NoPrivilegeError.ErrorMessage);
                            m_isErrorPageDisplayed = true;
                        }
                    }
                }

                // Reached with the flag clear only when the plugin is active, the license is valid
                // and the privilege check did not fail.
                if (!m_isErrorPageDisplayed)
                {
                    //オペレーションバーの準備
                    this.operationBarSetting();

                    //画面初期化
                    this.initSetting();

                    //デバイス情報取得
                    this.setDeviceData();
                }
            }
            catch (SrvcDataBaseException ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.SrvcErrorString(ex));
                this.RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            catch (System.Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                this.RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHODIO, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// 画面状態の初期化
        /// </summary>
        private void initSetting()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHODIO, SrvcTrace.TraceInString());
            // パンくず制御
            this.asp_topOperationBar.Title = this.resourceManager.GetL10nString("DeviceInfomation_Asp_InstalledApplicationTitle");

            this.asp_lblDeviceInfoTitle.Text = resourceManager.GetL10nString("DeviceInfomation_Asp_DeviceInfo_Title");
            this.asp_lblDeviceNameHeader.Text = resourceManager.GetL10nString("DeviceInfomation_Asp_DeviceNameHeader");
            this.asp_lblProductNameHeader.Text = resourceManager.GetL10nString("DeviceInfomation_Asp_ProductNameHeader");
            this.asp_lblLocationHeader.Text = resourceManager.GetL10nString("DeviceInfomation_Asp_LocationHeader");
            this.asp_lblIPAddressHeader.Text = resourceManager.GetL10nString("DeviceInfomation_Asp_IPAddressHeader");
            this.asp_lblIPV6AddressHeader.Text = resourceManager.GetL10nString("DeviceInfomation_Asp_IPV6AddressHeader");

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHODIO, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// オペレーションバーの初期化
        /// </summary>
        private void operationBarSetting()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHODIO, SrvcTrace.TraceInString());
            // Both bars are added to one collection so that the button and help ID set below apply
            // to the top and the bottom bar alike.
            OperationBarCollection operationBarCollection = new OperationBarCollection();
            operationBarCollection.Add(this.asp_topOperationBar);
            operationBarCollection.Add(this.asp_bottomOperationBar);

            // Wires the Close button to closeEvent with the closeSetting constant as its third
            // argument.
            operationBarCollection.AddButton(PredefinedButtonName.Close, new EventHandler(this.closeEvent), DamUiLibrary.Constants.Constants_Common.closeSetting);
            // Help ID attached to the whole collection.
            operationBarCollection.HelpId = DamUiLibrary.Constants.Constants_Common.HELPID_INSTALLED_APPLICATION_INFO;
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHODIO, SrvcTrace.TraceOutString());
            return;
        }

        /// <param name="i_sender">パラメータ</param>
        /// <param name="i_evet">パラメータ</param>
        protected void closeEvent(Object i_sender, EventArgs i_evet)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHODIO, SrvcTrace.TraceInString());
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHODIO, SrvcTrace.TraceOutString());
        }

        // デバイス情報(低レイヤー)取得
        private void setDeviceData()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHODIO, SrvcTrace.TraceInString());
            try
            {
                //リクエストデータを取得する
                string reqdevID = Request.QueryString[DamUiLibrary.Constants.Constants_Common.QUERY_DEVICE_ID];
                string reqdevID_I = Request.QueryString[DamUiLibrary.Constants.Constants_Common.QUERY_KEY_I];

                // GetUrlString_Decript turns the two query-string values into the ID string that
                // the regex check below validates.
                string str_ID = DamUiLibrary.Utility.DamUIUtility.GetUrlString_Decript(this.Page, reqdevID, reqdevID_I);

                //リクエストデータの形式が正しくない場合
                if (!DamUiLibrary.Utility.DamUIUtility.CheckDetailId(str_ID, DamUiLibrary.Constants.Constants_Common.REGEX_DEVICE_ID))
                {
                    DamUiLibrary.Utility.DamUIUtility.ShowDetailIdErrorMessage(this.Page);
                    this.asp_DamDeviceApplicationListCtrl.Visible = false;
                }
                else
                {
                    //DeviceID
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.MIN, ">>>>>>>>>> DeviceID : {0}", str_ID);

                    Device device = new Device();
                    DataAccess.Model.Filter.DeviceFilter filter = new DataAccess.Model.Filter.DeviceFilter();
                    List<long> deviceIDs = new List<long>();
                    // The ID is parsed only after the regex check; text outside long's range would
                    // still make long.Parse throw, which the catch below logs and rethrows to
                    // Page_Load.
                    deviceIDs.Add(long.Parse(str_ID));
                    filter.DeviceIDs = deviceIDs;

                    DamUiLibrary.Data.UILogic.DeviceLogic OLogic = new DamUiLibrary.Data.UILogic.DeviceLogic();
                    List<Device> selDevList = OLogic.GetDeviceList(filter);
                    // If the logic layer returns null, no labels are filled and the list control
                    // keeps its default visibility and settings.
                    if (selDevList != null)
                    {
                        // Only a result whose count equals INT_ONE is displayed; any other count,
                        // including an empty list, is treated like a bad ID and gets the same
                        // error message.
                        if (selDevList.Count == DamUiLibrary.Constants.Constants_Common.INT_ONE)
                        {
                            device = selDevList[DamUiLibrary.Constants.Constants_Common.INT_ZERO];

                            if (device.DeviceSelectInfo != null)
                            {
                                // Label.Text is rendered as given, so each text field is passed
                                // through HtmlEncode first; a null field leaves the label text
                                // unchanged.
                                if (device.DeviceSelectInfo.MachineName != null)
                                    asp_lblDeviceName.Text = DamUiLibrary.Utility.DamUIUtility.HtmlEncode(device.DeviceSelectInfo.MachineName);
                                if (device.DeviceSelectInfo.ProductName != null)
                                    asp_lblProductName.Text = DamUiLibrary.Utility.DamUIUtility.HtmlEncode(device.DeviceSelectInfo.ProductName);
                                if (device.DeviceSelectInfo.Location != null)
                                    asp_lblLocation.Text = DamUiLibrary.Utility.DamUIUtility.HtmlEncode(device.DeviceSelectInfo.Location);

                                // The IPv4 address is held as a number and converted to text by
                                // CnvIPAddr; a value equal to INT_ZERO leaves the label unchanged.
                                if (device.DeviceSelectInfo.IPAddress != DamUiLibrary.Constants.Constants_Common.INT_ZERO)
                                    asp_lblIPAddress.Text = DamUiLibrary.Utility.DamUIUtility.CnvIPAddr(device.DeviceSelectInfo.IPAddress);

                                // Null or empty IPv6 text leaves the label as it is; otherwise the
                                // stored text is passed through IP.ParseOmittedIPv6Address before
                                // display.
                                if (!string.IsNullOrEmpty(device.DeviceSelectInfo.IPv6Address))
                                {
                                    asp_lblIPV6Address.Text = IP.ParseOmittedIPv6Address(device.DeviceSelectInfo.IPv6Address);
                                }
                            }

                            // ListCtrlへ渡すカラムのList作成
                            List<DamUiLibrary.Constants.Constants_DeviceApplicationListCtrl.COLUMN> VisibleColumList
                                       = new List<DamUiLibrary.Constants.Constants_DeviceApplicationListCtrl.COLUMN>();
                            // These seven columns are the set the application list control is told
                            // to show for this page.
                            VisibleColumList.Add(DamUiLibrary.Constants.Constants_DeviceApplicationListCtrl.COLUMN.DETAIL_ICON);
                            VisibleColumList.Add(DamUiLibrary.Constants.Constants_DeviceApplicationListCtrl.COLUMN.STT_STATUS);
                            VisibleColumList.Add(DamUiLibrary.Constants.Constants_DeviceApplicationListCtrl.COLUMN.APP_NAME);
                            VisibleColumList.Add(DamUiLibrary.Constants.Constants_DeviceApplicationListCtrl.COLUMN.VERSION);
                            VisibleColumList.Add(DamUiLibrary.Constants.Constants_DeviceApplicationListCtrl.COLUMN.VENDOR);
                            VisibleColumList.Add(DamUiLibrary.Constants.Constants_DeviceApplicationListCtrl.COLUMN.TYPE);
                            VisibleColumList.Add(DamUiLibrary.Constants.Constants_DeviceApplicationListCtrl.COLUMN.LICENSE_COUNT);

                            asp_DamDeviceApplicationListCtrl.VisibleColumnList = VisibleColumList;
                            // The control receives the same device ID that was used for the
                            // filter, parsed again from the validated string.
                            asp_DamDeviceApplicationListCtrl.DeviceId = long.Parse(str_ID);
                        }
                        else
                        {
                            DamUiLibrary.Utility.DamUIUtility.ShowDetailIdErrorMessage(this.Page);
                            this.asp_DamDeviceApplicationListCtrl.Visible = false;
                        }
                    }
                }
            }
            catch (SrvcDataBaseException ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.SrvcErrorString(ex));
                // Both handlers only trace and rethrow, so choosing and showing the error page is
                // left to Page_Load's catch blocks.
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHODIO, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// エラー画面へ遷移させます。
        /// </summary>
        /// <param name="i_message">メッセージ</param>
        /// <param name="i_isWriteSystemLog">システムログの書き込みスイッチ</param>
        /// <param name="i_ex">例外</param>
        private void RedirectErrorPage(string i_message, Boolean i_isWriteSystemLog, Exception i_ex)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHODIO, SrvcTrace.TraceInString());

            // Null when the page has no master or the master does not implement IErrorPage; in
            // that case nothing is displayed, but the flag below is still set, so Page_Load skips
            // its remaining steps.
            IErrorPage iMasterError = this.Master as IErrorPage;
            if (iMasterError != null)
            {
                // The system log entry is written only when logging is requested and an exception
                // is supplied; the plugin-paused and license cases pass false and null and so are
                // not logged.
                if (i_isWriteSystemLog == true && i_ex != null)
                {
                    iMasterError.AddSystemLogSystemError(DamUiLibrary.Constants.Constants_Common.PLUGINNAME_DEVICEAPPLICATIONMANAGEMENT, i_ex);
                }
                // The error view is titled with the same localized string that initSetting puts on
                // the operation bar.
                iMasterError.DisplayErrorPage(i_message, resourceManager.GetL10nString("DeviceInfomation_Asp_InstalledApplicationTitle"));
            }
            /// エラー画面表示済みフラグにTrueをセットする
            m_isErrorPageDisplayed = true;

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHODIO, SrvcTrace.TraceOutString());
        }
    }
}
