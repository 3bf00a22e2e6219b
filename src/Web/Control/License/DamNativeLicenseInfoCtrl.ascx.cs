/*
 * Shows one native option license in an ASP.NET user control. An outside caller passes the license
 * to SetNativeLicenseInfo, which keeps it in view state. At pre-render the control writes the
 * license's name, ID and application into labels and chooses how its target devices are shown. On
 * the first load only, Page_Load fills the static captions from the shared resource managers and
 * sets the nested device grid's columns and title; on every load it re-attaches the callback that
 * toggles the error block. Exceptions in the lifecycle handlers are logged and passed to the
 * hosting page's error page when that page implements IPageChange.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.UILogic;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Control.Device;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Utility;
using Selnevel.ManagementConsole.L10nAssist;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.WebPage.Resource;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Control.License
{
    /// <summary>
    /// ネイティブライセンス情報表示コントロール
    /// </summary>
    public partial class DamNativeLicenseInfoCtrl : System.Web.UI.UserControl
    {
        /// <summary>
        /// L10nリソース情報
        /// </summary>
        private static ResourceManagerAdapter m_resourceManager = new ResourceManagerAdapter(
                "Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Resource.L10nResource",
                "Cmcp.Dam.Resource");

        /// <summary>
        /// イメージライセンスリソース情報
        /// </summary>
        private static ResourceManagerAdapter m_iROptionResourceManager =
            new ResourceManagerAdapter(
                "Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.iROptResource.L10nResource",
                "Cmcp.Dam.iROptResource");

        /// <summary>
        /// L10nResourceManager情報を取得
        /// </summary>
        private IL10nResourceManager resourceManager
        {
            // Both resource managers are static, so one instance of each is shared by every
            // control instance and every request; these properties expose them through the
            // interface used for lookups.
            get { return m_resourceManager; }
        }

        /// <summary>
        /// iROptionResourceManager情報を取得
        /// </summary>
        private IL10nResourceManager iROptionResourceManager
        {
            // Looks up strings in the option resource set; setDisplayLicenseInfo uses it with an
            // application name as the key.
            get { return m_iROptionResourceManager; }
        }

        /// <summary>
        /// コントロールの初期設定
        /// </summary>
        private void initSetting()
        {
            // Each method writes an entry trace first and an exit trace at its end, so the pair
            // brackets the method's work in the trace output.
            SrvcTrace.WriteLine(
            SrvcTrace.TraceLevel.FUNC_DETAIL, SrvcTrace.TraceInString());

            // Called only on the first request, from Page_Load; on postbacks these captions are
            // not set again here and rely on the labels' view state.
            asp_lbltableTitle.Text =// ライセンス情報
                resourceManager.GetL10nString(
                    "NativeLicenseInfoCtrl_asp_lblNativeLicenseInfoTitle");

            asp_lblNativeLicenseNameHeader.Text =// ライセンス名称:
                resourceManager.GetL10nString(
                    "NativeLicenseInfoCtrl_asp_lblNativeLicenseName");

            asp_lblNativeLicenseIDHeader.Text =// ライセンスID:
                resourceManager.GetL10nString(
                    "NativeLicenseInfoCtrl_asp_lblNativeLicenseID");

            asp_lblNativeApplicationNameHeader.Text =//対象ネイティブアプリケーション:
                resourceManager.GetL10nString(
                    "NativeLicenseInfoCtrl_asp_lblTargetApplicationName");

            // The caption key carries the license package control's prefix, so the same text is
            // shared with that control.
            asp_lblTargetDeviceHeader.Text = // 対象デバイスライセンス(※):
                resourceManager.GetL10nString(
                    "LicensePackageInfoCtrl_asp_lblTargetDeviceHeader");

            // This caption sits in the targetdev row, which gridViewSetting shows in place of the
            // device grid when the license's serial list contains the asterisk entry.
            asp_lblTargetDevice.Text =
                resourceManager.GetL10nString(
                    "LicenseGridView_DeviceAll");


            // The text is set once here; IsNonDataDeviceMethod decides later whether the
            // div_errorMessage block is shown.
            asp_lblErrorMessage.Text =// エラーメッセージ
                resourceManager.GetL10nString(
                    "NativeLicenseInfoCtrl_asp_lblErrorMessage");

            SrvcTrace.WriteLine(
                SrvcTrace.TraceLevel.FUNC_DETAIL, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// 選択されたネイティブライセンス情報
        /// </summary>
        private NativeOptionLicense NativeLicenseInfo
        {
            get
            {
                // The getter never returns null: when view state has no entry, or holds an object
                // of another type, a new default NativeOptionLicense is returned and nothing is
                // stored back.
                NativeOptionLicense NativeLicense = new NativeOptionLicense();
                if (ViewState[Constants_LicenseInfoCtrl.viewstate_NativeLicenseInfo] != null &&
                    ViewState[Constants_LicenseInfoCtrl.viewstate_NativeLicenseInfo] is NativeOptionLicense)
                {
                    NativeLicense =
                        (NativeOptionLicense)ViewState[Constants_LicenseInfoCtrl.viewstate_NativeLicenseInfo];
                }
                return NativeLicense;
            }
            set
            {
                // Kept in view state so the license survives postbacks without being passed in
                // again; the stored object must therefore be serializable.
                ViewState[Constants_LicenseInfoCtrl.viewstate_NativeLicenseInfo] = value;
            }
        }

        #region イベント

        /// <summary>
        /// 初期化処理
        /// </summary>
        /// <param name="e"></param>
        protected override void OnInit(EventArgs e)
        {
            // Tracing for this type starts here, in the control's earliest lifecycle step, before
            // Page_Load and OnPreRender write their trace lines.
            base.OnInit(e);

            //ログ出力開始
            SrvcTrace.TraceStart(typeof(DamNativeLicenseInfoCtrl),
                InfoXMLFilePath.INFOMATION_XML_FILE_NAME);
        }

        /// <summary>
        /// Page_Load
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            SrvcTrace.WriteLine(
            SrvcTrace.TraceLevel.FUNC_DETAIL, SrvcTrace.TraceInString());

            // The delegate assignment below sits outside the IsPostBack check because the page's
            // controls are rebuilt on every request, so a delegate held by the grid control is
            // lost and must be attached again each time.
            try
            {
                // First request only: captions and grid column setup are done once.
                if (!IsPostBack)
                {
                    // 初期化
                    initSetting();

                    // TargetDevice情報をCtrlにセットする。
                    setLicenseTargetDevice();
                }

                // 読み取りエラー時以外の場合のコントロールを非表示にする。
                LicenseTargetDeviceCtrl.IsNonDataDeviceMethod =
                    new IsNonDataDevice(IsNonDataDeviceMethod);
            }
            catch (System.Exception ex)
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.ERROR,
                    SrvcTrace.ErrorString(ex));

                // A failure during load is logged, then handed to RedirectErrorPage with the
                // system error message and the system-log flag set; it is not rethrown.
                RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(
                   SrvcTrace.TraceLevel.FUNC_DETAIL, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// Page_PreRender
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void OnPreRender(EventArgs e)
        {
            SrvcTrace.WriteLine(
            SrvcTrace.TraceLevel.FUNC_DETAIL, SrvcTrace.TraceInString());

            // Runs on every request, postbacks included, so a license set by SetNativeLicenseInfo
            // in an event handler of this request is already in view state and is displayed now.
            try
            {
                // 表示を設定する
                setDisplayLicenseInfo();
                // GridView表示切り替え
                gridViewSetting();

                // base.OnPreRender runs after the display is prepared, and only when no exception
                // occurred; on failure the error page path is taken instead.
                base.OnPreRender(e);
            }
            catch (System.Exception ex)
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.ERROR,
                    SrvcTrace.ErrorString(ex));

                RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.FUNC_DETAIL, SrvcTrace.TraceOutString());
            }
        }
        #endregion

        #region メソッド

        /// <summary>
        /// ライセンス情報をセットする
        /// </summary>
        /// <param name="i_licinfo">選択されたネイティブライセンス情報</param>
        public void SetNativeLicenseInfo(NativeOptionLicense i_licinfo)
        {
            SrvcTrace.WriteLine(
            SrvcTrace.TraceLevel.FUNC_DETAIL, SrvcTrace.TraceInString());
            try
            {
                // A null argument is ignored, which leaves any license already stored in view
                // state in place.
                if (i_licinfo != null)
                {
                    NativeLicenseInfo = i_licinfo;
                }
            }
            catch (System.Exception ex)
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.ERROR,
                    SrvcTrace.ErrorString(ex));
                // Rethrown after logging so the caller's own handling decides what happens next.
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.FUNC_DETAIL, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// 初期表示をする
        /// </summary>
        private void setDisplayLicenseInfo()
        {
            SrvcTrace.WriteLine(
            SrvcTrace.TraceLevel.FUNC_DETAIL, SrvcTrace.TraceInString());
            try
            {
                // The property never yields null, so with no license set, the code below runs
                // against a default-constructed NativeOptionLicense.
                NativeOptionLicense NativeLicense = NativeLicenseInfo;

                if (NativeLicense != null)
                {
                    //ライセンス名称
                    asp_lblNativeLicenseName.Text =
                        DamUIUtility.HtmlEncode(
                            NativeLicense.LicenseName);

                    //ライセンスID
                    asp_lblNativeLicenseID.Text =
                        DamUIUtility.HtmlEncode(NativeLicense.LicenseID);

                    //アプリケーション情報
                    ApplicationLogic applogic = new ApplicationLogic();
                    // The application is looked up by the license's ApplicationID; when the lookup
                    // returns null, td_appList is left empty.
                    Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.NativeApplication
                        appinfo = applogic.GetNativeInfo(NativeLicense.ApplicationID);

                    if (appinfo != null)
                    {
                        // ASP.NET does not keep controls added to td_appList at run time across
                        // requests, which is why these labels are built at every pre-render rather
                        // than only on the first load.
                        Label labelApplicationName = new Label();
                        // The application name is used as a key into the option resource set, and
                        // the localized result goes through DamUIUtility.HtmlEncode before
                        // reaching the label.
                        string appName = iROptionResourceManager.GetL10nString(appinfo.ApplicationName);
                        labelApplicationName.Text = DamUIUtility.HtmlEncode(appName);
                        labelApplicationName.CssClass = Constants_Common.css_One_item;

                        Label labelApplicationVersion = new Label();

                        // 複数表示対応
                        td_appList.Controls.Add(labelApplicationName);
                        td_appList.Controls.Add(labelApplicationVersion);
                    }
                }
            }
            catch (System.Exception ex)
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.ERROR,
                    SrvcTrace.ErrorString(ex));
                // Rethrown so that OnPreRender's catch logs it again and routes to the error page.
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.FUNC_DETAIL, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// GridView表示切り替え
        /// </summary>
        private void gridViewSetting()
        {
            SrvcTrace.WriteLine(
            SrvcTrace.TraceLevel.FUNC_DETAIL, SrvcTrace.TraceInString());
            try
            {
                // There are three cases. A serial list containing the asterisk shows the targetdev
                // row instead of the grid. Any other list shows the grid for those serials. A null
                // list or license hides both.
                NativeOptionLicense NativeLicense = NativeLicenseInfo;

                // 読みとり失敗時の場合のコントロールを非表示にする。
                if (NativeLicense != null &&
                    NativeLicense.DeviceSerialNoList != null)
                {
                    // "*" がある場合
                    if (NativeLicense.DeviceSerialNoList.Contains(Constants_Common.ASTERISK))
                    {
                        // Example: a list holding the asterisk entry lands here, so the grid is
                        // hidden and receives neither a serial string nor a license key.
                        LicenseTargetDeviceCtrl.Visible = false;
                        targetdev.Visible = true;
                    }
                    else
                    {
                        LicenseTargetDeviceCtrl.Visible = true;
                        targetdev.Visible = false;

                        // GetAllSerialNoString turns the serial list into the single string that
                        // the grid control's DeviceSerialNo property takes; the license key is
                        // passed along with it.
                        LicenseLogic licenseLogic = new LicenseLogic();
                        // 文字列に変換する
                        string DeviceSerialNoList =
                            licenseLogic.GetAllSerialNoString(NativeLicense.DeviceSerialNoList);

                        LicenseTargetDeviceCtrl.DeviceSerialNo = DeviceSerialNoList;
                        LicenseTargetDeviceCtrl.SelectLicenseKey = NativeLicense.Key;
                    }
                }
                else
                {
                    LicenseTargetDeviceCtrl.Visible = false;
                    targetdev.Visible = false;
                }
            }
            catch (System.Exception ex)
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.ERROR,
                    SrvcTrace.ErrorString(ex));

                // Unlike setDisplayLicenseInfo, this method handles its own failure by going to
                // the error page, so an exception here does not reach OnPreRender's catch.
                RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.FUNC_DETAIL, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// TargetDevice情報をCtrlにセットする
        /// </summary>
        private void setLicenseTargetDevice()
        {
            // Called once, on the first load: it tells the grid control which columns to show and
            // gives the grid its localized title.
            SrvcTrace.WriteLine(
            SrvcTrace.TraceLevel.FUNC_DETAIL, SrvcTrace.TraceInString());

            // 表示列設定
            List<Constants_LicenseTargetDeviceCtrl.COLUMN>
                visibleColumnList =
                    new List<Constants_LicenseTargetDeviceCtrl.COLUMN>();

            // The list is built in this order: model name, model version, model language, device
            // name, IP address, serial number.
            visibleColumnList.Add(
                Constants_LicenseTargetDeviceCtrl.COLUMN.MODEL_NAME);

            visibleColumnList.Add(
                Constants_LicenseTargetDeviceCtrl.COLUMN.MODEL_VERSION);

            visibleColumnList.Add(
                Constants_LicenseTargetDeviceCtrl.COLUMN.MODEL_LANGUAGE);

            visibleColumnList.Add(
                Constants_LicenseTargetDeviceCtrl.COLUMN.DEVICE_NAME);

            visibleColumnList.Add(
                Constants_LicenseTargetDeviceCtrl.COLUMN.IP_ADDRESS);

            visibleColumnList.Add(
                Constants_LicenseTargetDeviceCtrl.COLUMN.SERIAL_NUMBER);

            LicenseTargetDeviceCtrl.VisibleColumnList = visibleColumnList;
            LicenseTargetDeviceCtrl.GridViewTitle =
                resourceManager.GetL10nString(
                    "LicenseTargetDeviceCtrl_GridViewTitle");

            SrvcTrace.WriteLine(
            SrvcTrace.TraceLevel.FUNC_DETAIL, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// 本アプリケーションの対象デバイスでは無い場合の処理
        /// </summary>
        /// <param name="i_data">データの有無</param>
        private void IsNonDataDeviceMethod(bool i_data)
        {
            // Invoked by LicenseTargetDeviceCtrl through the delegate attached in Page_Load; true
            // shows the error message block and false hides it.
            div_errorMessage.Visible = i_data;
        }

        /// <summary>
        /// エラーページに遷移する
        /// </summary>
        /// <param name="i_message">メッセージ</param>
        /// <param name="i_isWriteSystemLog">システムログ書き込みフラグ</param>
        /// <param name="i_ex">例外情報</param>
        private void RedirectErrorPage(string i_message, bool i_isWriteSystemLog, Exception i_ex)
        {
            SrvcTrace.WriteLine(
                SrvcTrace.TraceLevel.FUNC_DETAIL, SrvcTrace.TraceInString());

            // The error page is reached only when the hosting page implements IPageChange. On any
            // other page this method only traces, and because its callers do not rethrow, the
            // exception is just logged.
            if (this.Page is IPageChange)
            {
                // IPageChangeにキャスト
                ((IPageChange)this.Page).ChangeErrorPage(
                    i_message, i_isWriteSystemLog, i_ex);

            }

            SrvcTrace.WriteLine(
             SrvcTrace.TraceLevel.FUNC_DETAIL, SrvcTrace.TraceOutString());
        }
        #endregion
    }
}
