/*
 * Shows the details of one license entry, chosen by an encrypted type and ID in the query string.
 * Page_Load runs a chain of gates in order: plugin active, product license valid, and user
 * privilege checked against a menu entry cached in a static field. A gate is skipped once
 * m_isErrorPageDisplayed is set, so the first failure stops the rest. When every gate passes,
 * setLicenseInfoData decodes the type and ID, fetches the record and fills one of three panels, or
 * reports a detail ID error. RedirectErrorPage hands errors to the master page and sets the flag
 * that the gates read.
 */
using System;
using System.Text;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using Selnevel.ManagementConsole.Framework.Plugin.Bll;
using Selnevel.ManagementConsole.Framework.Plugin.Model;
using Selnevel.ManagementConsole.L10nAssist;
using Selnevel.ManagementConsole.Framework.UI.PluginUiControl.OperationBar;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Utility;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.UILogic;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.WebPage.Resource;
using Selnevel.ManagementConsole.WebPage.Library;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Control.License;
using System.Collections.Generic;
using Selnevel.ManagementConsole.Framework.Access.Model;
using Selnevel.ManagementConsole.Framework.AccessPrivilege;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.InformationPages
{
    /// <summary>
    /// ライセンス情報ページ
    /// </summary>
    public partial class DamLicenseInfoPage : Page, IRequiresSessionState, IPageChange
    {

        #region members

        /// <summary>Resourceマネージャ(排他制御の必要あり)</summary>
        private static ResourceManagerAdapter m_resourceManager = new ResourceManagerAdapter(
                "Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Resource.L10nResource",
                "Cmcp.Dam.Resource");
        /// <summary>ライセンス詳細(デバイス)メニューパス</summary>
        private static readonly List<string> m_licenseDetailMenuPath
                = Constants_Common.MenuPath_LicenseList;
        /// <summary>ライセンス情報メニューオブジェクト(排他制御の必要あり)</summary>
        private volatile static MenuInformation m_licMenuInfo = null;
        /// <summary>プラグインメニュー情報の同期オブジェクト</summary>
        private static object m_syncPluginMenuInfo = new object();

        /// <summary>エラーページに処理を移譲したフラグ</summary>
        private bool m_isErrorPageDisplayed = false;

        #endregion

        #region プロパティ

        /// <summary>
        /// Resourceマネージャー
        /// </summary>
        private IL10nResourceManager resourceManager
        {
            // The adapter is static, so every instance of this page shares one resource manager
            // for localized titles and messages.
            get { return m_resourceManager; }
        }

        /// <summary>
        /// ログインユーザーID
        /// </summary>
        private long UserID
        {
            // Reads the login user ID from the current HTTP context under the key "user id",
            // falling back to 0 when it is absent. Page_Load passes this value to the privilege
            // lookup.
            get { return Selnevel.ManagementConsole.WebPage.Resource.HttpContextKey.GetLong(System.Web.HttpContext.Current, "user id", 0L); }
        } 

        /// <summary>
        /// ライセンス詳細メニュー情報を取得
        /// </summary>
        private static MenuInformation LicDetailMenuInformation
        {
            get
            {
                // Double-checked locking. The outer test avoids the lock once the entry is cached,
                // and the field is volatile, so a thread that sees a non-null reference reads the
                // assigned object.
                if (m_licMenuInfo == null)
                {
                    lock (m_syncPluginMenuInfo)
                    {
                        // The test is repeated inside the lock because another request may have
                        // filled the cache while this one waited. Without it the plugin menu would
                        // be queried again and the field overwritten.
                        if (m_licMenuInfo == null)
                        {
                            PluginMenu pluginMenu = new PluginMenu();
                            // Looks up the menu entry for the license list path. Page_Load
                            // compares the user's privilege against its PluginMenuId and
                            // MinimumPrivilege.
                            MenuInformation menuInfo = pluginMenu.GetMenuInformation(m_licenseDetailMenuPath);
                            if (menuInfo == null)
                            {
                                // A missing entry throws instead of caching null, so the next
                                // request tries the lookup again. In Page_Load the exception
                                // reaches the catch and shows the system error page.
                                throw new SrvcNullReferenceException();
                            }
                            // Only a non-null entry is ever stored, so once the cache is set it
                            // stays set for every later request.
                            m_licMenuInfo = menuInfo;
                        }
                    }
                }
                return m_licMenuInfo;
            }
        }

        #endregion


        #region IPageChange メンバ

        /// <summary>
        /// エラーページ表示切替処理
        /// </summary>
        /// <param name="i_message">表示するメッセージ</param>
        /// <param name="i_isWriteSystemLog">システムログ書き込む場合はtrue</param>
        /// <param name="i_ex">発生した例外（システムログ登録しない場合はnull可）</param>
        public void ChangeErrorPage(string i_message, bool i_isWriteSystemLog, Exception i_ex)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD_IN_OUT, SrvcTrace.TraceInString());
            try
            {
                // If the redirect itself throws, the catch tries again with the predefined system
                // error message. This time it always asks for a system log and passes the
                // exception from the first attempt.
                RedirectErrorPage(i_message, i_isWriteSystemLog, i_ex);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                // An exception raised by this second attempt is not caught here and propagates to
                // the caller.
                this.RedirectErrorPage(Selnevel.ManagementConsole.WebPage.Resource.PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD_IN_OUT, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// 画面表示切り替え処理
        /// </summary>
        /// <param name="i_changePageID">表示対象画面のID</param>
        public void ChangePage(Constants_Common.ChangePageID i_changePageID)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD_IN_OUT, SrvcTrace.TraceInString());

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD_IN_OUT, SrvcTrace.TraceOutString());
        }
        #endregion


        #region 標準イベントハンドラ

        /// <summary>
        /// ページ初期化処理
        /// </summary>
        /// <param name="e"></param>
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);

            // Starts tracing for this page type with the information XML file name. This runs
            // before Page_Load and the other methods, which all write trace lines.
            SrvcTrace.TraceStart(
                    typeof(DamLicenseInfoPage),
                    InfoXMLFilePath.INFOMATION_XML_FILE_NAME
                    );
        }


        /// <summary>
        /// [Page_Load]
        /// ライセンス情報画面情報読み込み処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD_IN_OUT, SrvcTrace.TraceInString());

            // Each gate below runs only while m_isErrorPageDisplayed is false. The flag starts
            // false on every new page instance and is set by RedirectErrorPage or the privilege
            // check, so the first failed gate stops the remaining gates and the data load.
            try
            {
                // プラグイン起動中かどうか
                if(m_isErrorPageDisplayed == false)
                {
                    Selnevel.ManagementConsole.Framework.Plugin.Bll.Plugin checker = new Selnevel.ManagementConsole.Framework.Plugin.Bll.Plugin();
                    // Asks for the status of the device application management plugin. A paused
                    // plugin gets the plugin-paused message, shown without a system log entry.
                    PluginInformation pluginInfo = checker.GetPluginInformation(Constants_Common.PLUGINNAME_DEVICEAPPLICATIONMANAGEMENT);
                    // pluginInfo is used without a null test, so a null result throws and ends in
                    // the system error page through the catch below.
                    if(!pluginInfo.Active)
                    {
                        // タイトル、メッセージを表示。ボタンは非表示。
                        // 「指定プラグインは起動していません。」
                        RedirectErrorPage(PredefinedErrorMessage.PluginPaused.ErrorMessage, false, null);
                    }
                }

                // ライセンスチェック
                if(m_isErrorPageDisplayed == false)
                {
                    Licensee License = new Licensee();
                    // A license that fails verification gets the no-license message, shown without
                    // a system log entry.
                    if (!License.VerifyLicense())
                    {
                        // タイトル、メッセージを表示。ボタンは非表示。
                        // 「指定されたプラグインのライセンスは不正です。/n管理者に問い合わせてください。」
                        RedirectErrorPage(PredefinedErrorMessage.NoLicenseError.ErrorMessage, false, null);
                    }
                }

                // 権限チェック
                if(m_isErrorPageDisplayed == false)
                {
                    // The getter either returns a cached non-null entry or throws. A missing menu
                    // entry therefore ends in the catch below rather than skipping the privilege
                    // check.
                    if (LicDetailMenuInformation != null)
                    {
                        AccessPrivilege accessPriv = new AccessPrivilege();
                        AccessInformation.Privilege privilege = accessPriv.GetPrivilege(UserID, LicDetailMenuInformation.PluginMenuId);
                        // Privilege values are compared by their order. A user whose privilege
                        // ranks below the menu's minimum is refused.
                        if(privilege < LicDetailMenuInformation.MinimumPrivilege)
                        {
                            // プライオリティがない場合はエラーページ表示。
                            DamUIUtility.ShowNoPrivilegeErrorMessage(
                                this.Page,PredefinedErrorMessage.NoPrivilegeError.ErrorMessage);
                            // The no-privilege message is shown through DamUIUtility and not
                            // through RedirectErrorPage. The flag must therefore be set here so
                            // the license data is not loaded.
                            m_isErrorPageDisplayed = true;
                        }
                    }
                }

                // 各コントロールへのセット
                if(m_isErrorPageDisplayed == false)
                {
                    // Reached only when all three gates passed.
                    setLicenseInfoData();
                }
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                // Any exception from the gates ends here, and so does any exception from
                // setLicenseInfoData, which logs and rethrows. Each is shown as the system error
                // page with a system log entry.
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD_IN_OUT, SrvcTrace.TraceOutString());
            }
        }

        #region 画面初期化処理

        /// <summary>
        /// コントロールバー初期化処理
        /// </summary>
        private void operationBarSetting(string i_helpId)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD_IN_OUT, SrvcTrace.TraceInString());

            // Both bars go into one collection, so the close button and the help ID below are
            // applied to the top and bottom bars together.
            OperationBarCollection opeBars = new OperationBarCollection();
            opeBars.Add(this.asp_topOperationBar);
            opeBars.Add(this.asp_bottomOperationBar);
            opeBars.AddButton(
                    PredefinedButtonName.Close
                    , new EventHandler(closeEvent)
                    , Constants_Common.closeSetting
                    );

            // The caller picks the help ID to match the license type being shown.
            opeBars.HelpId = i_helpId;

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD_IN_OUT, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// 画面上の「閉じる」ボタン用イベントハンドラ
        /// </summary>
        /// <param name="i_sender"></param>
        /// <param name="i_evet"></param>
        protected void closeEvent(object i_sender, EventArgs i_evet)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD_IN_OUT, SrvcTrace.TraceInString());

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD_IN_OUT, SrvcTrace.TraceOutString());
        }
        #endregion


        #region コントロールへの値セット処理

        /// <summary>
        /// ライセンス情報をサーバから取得し、
        /// ライセンス情報コントロールへセットする
        /// </summary>
        private void setLicenseInfoData()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD_IN_OUT, SrvcTrace.TraceInString());

            try
            {
                // The key for an encrypted query value arrives under the value's own parameter
                // name followed by QUERY_KEY. Both are passed to GetUrlString_Decript to recover
                // the plain value.
                StringBuilder query_key = new StringBuilder();
                query_key.Append(Constants_Common.query_TypeID);
                query_key.Append(Constants_Common.QUERY_KEY);
                string qId = Request.QueryString[Constants_Common.query_TypeID];
                string qId_key = Request.QueryString[query_key.ToString()];
                string typeId = DamUIUtility.GetUrlString_Decript(this.Page, qId, qId_key);

                // isError is cleared only when a branch finds a record with a nonzero key. An
                // unknown type, a rejected ID, a null result or an empty list all leave it true
                // and lead to the detail ID message.
                bool isError = true;
                // A null or empty decoded type skips every branch, so no title or help ID is set
                // before the error message.
                if (!string.IsNullOrEmpty(typeId))
                {
                    StringBuilder query_key2 = new StringBuilder();
                    query_key2.Append(Constants_Common.QUERY_LICENSE_ID);
                    query_key2.Append(Constants_Common.QUERY_KEY);
                    string qDetail = Request.QueryString[Constants_Common.QUERY_LICENSE_ID];
                    string qDetail_key = Request.QueryString[query_key2.ToString()];
                    // The detail ID is decoded the same way, from the license ID parameter and its
                    // key parameter.
                    string detailId = DamUIUtility.GetUrlString_Decript(this.Page, qDetail, qDetail_key);
                    LicenseLogic licLogic = new LicenseLogic();


                    // The decoded type is compared, case-sensitively and using the current
                    // culture, against the names of the LicType members. A value matching none of
                    // the three names falls through with isError still true.
                    if (string.Compare(typeId, Constants_Common.LicType.license.ToString()) == 0)
                    {
                        // The title and help ID are set as soon as the type matches, even if the
                        // ID then fails validation.
                        asp_topOperationBar.Title = resourceManager.GetL10nString("LicenseInfo_asp_lblTitle");
                        operationBarSetting(Constants_Common.HELPID_LICENSE_DETAIL);

                        // 機器アプリケーションライセンス
                        if (DamUIUtility.CheckDetailId(detailId, Constants_Common.REGEX_DEVICE_ID))
                        {
                            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.CommonInfo, ">>>>>>>>>> LicenseID : {0}", detailId );
                            // The ID is parsed only after CheckDetailId has accepted it against
                            // REGEX_DEVICE_ID.
                            ApplicationLicense licObj = licLogic.GetLicenseInfo(long.Parse(detailId));

                            // ライセンス情報存在チェック
                            if (licObj != null && licObj.Key != 0)
                            {
                                // The panel is shown only for a record whose Key is nonzero. A key
                                // of 0 is treated the same as a missing record.
                                this.asp_divLicenseInfo.Visible = true;
                                this.asp_DamLicenseInfoCtrl.SetLicenseInfo(licObj);
                                isError = false;
                            }
                        }
                    }
                    else if (string.Compare(typeId, Constants_Common.LicType.nativeOption.ToString()) == 0)
                    {
                        asp_topOperationBar.Title = resourceManager.GetL10nString("NativeLicenseInfo_asp_lblTitle");
                        operationBarSetting(Constants_Common.HELPID_IROPTIONLICENSE_DETAIL);

                        // デバイス内oneライセンス
                        if (DamUIUtility.CheckDetailId(detailId, Constants_Common.REGEX_DEVICE_ID))
                        {
                            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.CommonInfo, ">>>>>>>>>> NativeLicenseID : {0}", detailId);

                            // The native license lookup takes a list of keys, so the single ID is
                            // wrapped in a one-element list and only the first result is used.
                            List<long> nativeLicensePackKeylist = new List<long>();
                            nativeLicensePackKeylist.Add(long.Parse(detailId));

                            List<NativeOptionLicense> nativeLicList = licLogic.GetNativeLicenseList(nativeLicensePackKeylist);
                            // A null or empty list leaves isError true.
                            if (nativeLicList != null && nativeLicList.Count > 0)
                            {
                                NativeOptionLicense nativeInfo = nativeLicList[0];
                                // ライセンス情報存在チェック
                                if (nativeInfo != null && nativeInfo.Key != 0)
                                {
                                    this.asp_divNativeInfo.Visible = true;
                                    this.asp_DamNativeLicenseInfoCtrl.SetNativeLicenseInfo(nativeInfo);
                                    isError = false;
                                }
                            }
                        }
                    }
                    else if (string.Compare(typeId, Constants_Common.LicType.nativeOptionPack.ToString()) == 0)
                    {
                        asp_topOperationBar.Title = resourceManager.GetL10nString("NativeLicensePackageInfo_asp_lblTitle");
                        operationBarSetting(Constants_Common.HELPID_IROPTIONLICENSEPACKAGE_DETAIL);

                        // デバイス内onパックライセンス
                        if (DamUIUtility.CheckDetailId(detailId, Constants_Common.REGEX_DEVICE_ID))
                        {
                            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.CommonInfo, ">>>>>>>>>> LicensePackageID : {0}", detailId);

                            List<long> licensePackKeylist = new List<long>();
                            // Same one-key pattern as above. For example, a detail ID of "42"
                            // becomes the list [42], and element 0 of the returned list is checked
                            // and shown.
                            licensePackKeylist.Add(long.Parse(detailId));

                            List<LicensePackage> nativeLicPackList = licLogic.GetLicensePackageList(licensePackKeylist);
                            if (nativeLicPackList != null && nativeLicPackList.Count > 0)
                            {
                                LicensePackage nativeLicPackInfo = nativeLicPackList[0];
                                // ライセンス情報存在チェック
                                if (nativeLicPackInfo != null && nativeLicPackInfo.Key != 0)
                                {
                                    // Only one of the three panels is ever made visible per
                                    // request, the one matching the decoded type.
                                    this.asp_divPackageInfo.Visible = true;
                                    this.asp_DamLicensePackageInfoCtrl.SetLicensePackageInfo(nativeLicPackInfo);
                                    isError = false;
                                }
                            }
                        }
                    }
                }

                // One message covers every failure in this method, whether the type, the ID or the
                // record is at fault.
                if (isError)
                {
                    // キーがチェックルールに違反する
                    DamUIUtility.ShowDetailIdErrorMessage(this.Page);
                }
            }
            catch (SrvcDataBaseException ex)
            {
                // Database errors are logged with SrvcErrorString and other errors with
                // ErrorString. Both are rethrown so that Page_Load's catch shows the system error
                // page.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.SrvcErrorString(ex));
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD_IN_OUT, SrvcTrace.TraceOutString());
            }
        }

        #endregion

        #region エラーページ遷移処理

        /// <summary>
        /// エラーページ遷移メソッド
        /// </summary>
        /// <param name="i_message">エラーページに表示するメッセージ</param>
        /// <param name="i_isWriteSystemLog">システムログ書き込む場合はtrue</param>
        /// <param name="i_ex">発生した例外（システムログ登録しない場合はnull可）</param>
        private void RedirectErrorPage(string i_message, bool i_isWriteSystemLog, Exception i_ex)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD_IN_OUT, SrvcTrace.TraceInString());

            // The error page is provided by the master page. When the master does not implement
            // IErrorPage, nothing is displayed, but the flag below is still set.
            IErrorPage errorPageIF = this.Master as IErrorPage;
            // The title passed to the error page comes from the LicenseInfoCtrl_asp_lbltableTitle
            // resource for every message.
            if (errorPageIF != null)
            {
                // システムログの登録
                if (i_isWriteSystemLog && i_ex != null)
                {
                    // A log entry is written only when asked for and when an exception is
                    // supplied. The plugin and license gates pass false and null, so they leave no
                    // entry.
                    errorPageIF.AddSystemLogSystemError(
                            Constants_Common.PLUGINNAME_DEVICEAPPLICATIONMANAGEMENT,
                            i_ex );
                }
                // エラーページに遷移
                errorPageIF.DisplayErrorPage(
                        i_message,
                        resourceManager.GetL10nString("LicenseInfoCtrl_asp_lbltableTitle")
                        );
            }

            // The flag is set outside the IErrorPage test. This is what makes Page_Load skip its
            // later gates after any call here.
            m_isErrorPageDisplayed = true;

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD_IN_OUT, SrvcTrace.TraceOutString());
        }
        #endregion

        #endregion

    }
}
