/*
 * Shows one application license in an ASP.NET user control: its name, IDs, expiry, counter limits,
 * free registers, matching applications and target devices. A host passes the license through
 * SetLicenseInfo, which stores it in ViewState so it survives postbacks without being passed
 * again. On the first load, Page_Load fills every header label from localized resources and sets
 * up the target-device child control. On every load, Page_Load hooks up the child's no-data
 * callback. OnPreRender then reads the stored license, fills the value labels and table rows, and
 * decides whether the device grid or the all-devices text is visible. Failures in the page-level
 * steps are traced and passed to the host page's error handling.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Text;
using System.Collections.Generic;

using Selnevel.ManagementConsole.WebPage.Resource;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Utility;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.UILogic;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Control.Device;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Control.License
{
    using Application = DataAccess.Model.Application;
    /// <summary>
    /// ライセンス情報表示部品
    /// </summary>
    public partial class DamLicenseInfoCtrl : System.Web.UI.UserControl
    {

        #region プロパティ
        /// <summary>
        /// プロファイル取得
        /// </summary>
        /// <returns></returns>
        protected new System.Web.Profile.DefaultProfile Profile
        {
            // Hides the inherited Profile member with a typed version. The direct cast throws
            // InvalidCastException if the context profile is some other profile type.
            get { return (System.Web.Profile.DefaultProfile)this.Context.Profile; }
        }

        /// <summary>
        /// HttpApplication実体を取得
        /// </summary>
        /// <returns></returns>
        protected new HttpApplication ApplicationInstance
        {
            // Hides the inherited member and reads the application straight from the current
            // HttpContext.
            get { return this.Context.ApplicationInstance; }
        }

        #endregion

        /// <summary>
        /// Static, so it is built once when the class is first used and then shared by every
        /// instance of this control and by all concurrent requests. It is created from a resource
        /// base name and a second name that the adapter uses to find the localized strings.
        /// </summary>
        private static L10nAssist.ResourceManagerAdapter @m_resourceManager = new L10nAssist.ResourceManagerAdapter("Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Resource.L10nResource", "Cmcp.Dam.Resource");
        /// <summary>
        /// Exposes the shared adapter only through the IL10nResourceManager interface, so lookups
        /// here depend only on GetL10nString.
        /// </summary>
        private L10nAssist.IL10nResourceManager resourceManager
        {
            get { return m_resourceManager; }
        } 

        /// <summary>
        /// 表示部品の初期設定値を設定する
        /// </summary>
        private void initSetting()
        {
            // Runs only on the first, non-postback load. On later postbacks these header texts
            // come back only through the labels' view state, so turning off view state would leave
            // them at their markup values. Each key is looked up separately. A few keys (the
            // target-device header and its wording) reuse entries named after other controls.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceInString());

            //リソースを画面に設定
            //タイトル
            asp_lbltableTitle.Text = resourceManager.GetL10nString("LicenseInfoCtrl_asp_lbltableTitle");

            //ライセンス名ヘッダ
            asp_lblLicenseNameHeader.Text = resourceManager.GetL10nString("LicenseInfoCtrl_asp_lblLicenseNameHeader");
            
            //ライセンスIDヘッダ
            asp_lblLicenseIDHeader.Text = resourceManager.GetL10nString("LicenseInfoCtrl_asp_lblLicenseIDHeader");
            
            //アプリケーションIDヘッダ
            asp_lblApplicationIDHeader.Text = resourceManager.GetL10nString("LicenseInfoCtrl_asp_lblApplicationIDHeader");

            //有効期限ヘッダ
            asp_lblExpirationDateHeader.Text = resourceManager.GetL10nString("LicenseInfoCtrl_asp_lblExpirationDateHeader");

            //対象端末ヘッダ
            asp_lblTargetDeviceHeader.Text = resourceManager.GetL10nString("LicensePackageInfoCtrl_asp_lblTargetDeviceHeader");
            
            //対象端末 文言
            asp_lblTargetDevice.Text = resourceManager.GetL10nString("LicenseGridView_DeviceAll");

            //アプリケーション名ヘッダ
            asp_lblApplicationNameHeader.Text = resourceManager.GetL10nString("LicenseInfoCtrl_asp_lblApplicationNameHeader");
            
            //最大カラー(大)枚数印刷可能ヘッダ
            asp_lblMaximumPrintedImpressions_Color_LargeHeader.Text = resourceManager.GetL10nString("LicenseInfoCtrl_asp_lblMaximumPrintedImpressions_Color_LargeHeader");

            //最大カラー(小)枚数印刷可能ヘッダ
            asp_lblMaximumPrintedImpressions_Color_SmallHeader.Text = resourceManager.GetL10nString("LicenseInfoCtrl_asp_lblMaximumPrintedImpressions_Color_SmallHeader");

            //最大カラー枚数印刷可能ヘッダ
            asp_lblMaximumPrintedImpressions_ColorHeader.Text = resourceManager.GetL10nString("LicenseInfoCtrl_asp_lblMaximumPrintedImpressions_ColorHeader");

            //最大単色(大)枚数印刷可能ヘッダ
            asp_lblMaximumPrintedImpressions_UniColor_LargeHeader.Text = resourceManager.GetL10nString("LicenseInfoCtrl_asp_lblMaximumPrintedImpressions_UniColor_LargeHeader");

            //最大単色(小)枚数印刷可能ヘッダ
            asp_lblMaximumPrintedImpressions_UniColor_SmallHeader.Text = resourceManager.GetL10nString("LicenseInfoCtrl_asp_lblMaximumPrintedImpressions_UniColor_SmallHeader");
            
            //最大単色枚数印刷可能ヘッダ
            asp_lblMaximumPrintedImpressions_UniColorHeader.Text = resourceManager.GetL10nString("LicenseInfoCtrl_asp_lblMaximumPrintedImpressions_UniColorHeader");

            //最大モノクロ(大)枚数印刷可能ヘッダ
            asp_lblMaximumPrintedImpressions_BW_LargeHeader.Text = resourceManager.GetL10nString("LicenseInfoCtrl_asp_lblMaximumPrintedImpressions_BW_LargeHeader");

            //最大モノクロ(小)枚数印刷可能ヘッダ
            asp_lblMaximumPrintedImpressions_BW_SmallHeader.Text = resourceManager.GetL10nString("LicenseInfoCtrl_asp_lblMaximumPrintedImpressions_BW_SmallHeader");

            //最大モノクロ枚数印刷可能ヘッダ
            asp_lblMaximumPrintedImpressions_BWHeader.Text = resourceManager.GetL10nString("LicenseInfoCtrl_asp_lblMaximumPrintedImpressions_BWHeader");
            
            //最大全印刷枚数印刷可能ヘッダ
            asp_lblMaximumPrintedImpressionsHeader.Text = resourceManager.GetL10nString("LicenseInfoCtrl_asp_lblMaximumPrintedImpressionsHeader");

            //最大カラースキャン枚数ヘッダ
            asp_lblMaximumScannedImpressions_ColorHeader.Text = resourceManager.GetL10nString("LicenseInfoCtrl_asp_lblMaximumScannedImpressions_ColorHeader");

            //最大モノクロスキャン枚数ヘッダ
            asp_lblMaximumScannedImpressions_BWHeader.Text = resourceManager.GetL10nString("LicenseInfoCtrl_asp_lblMaximumScannedImpressions_BWHeader");

            //最大全スキャン枚数ヘッダ
            asp_lblMaximumScannedImpressionsHeader.Text = resourceManager.GetL10nString("LicenseInfoCtrl_asp_lblMaximumScannedImpressionsHeader");
            
            //最大カラースキャン枚数1ヘッダ
            asp_lblMaximumColorScan1Header.Text = resourceManager.GetL10nString("LicenseInfoCtrl_asp_lblMaximumColorScan1Header");

            //最大カラースキャン枚数2ヘッダ
            asp_lblMaximumColorScan2Header.Text = resourceManager.GetL10nString("LicenseInfoCtrl_asp_lblMaximumColorScan2Header");

            //最大カラースキャン枚数3ヘッダ
            asp_lblMaximumColorScan3Header.Text = resourceManager.GetL10nString("LicenseInfoCtrl_asp_lblMaximumColorScan3Header");

            //最大カラースキャン枚数4ヘッダ
            asp_lblMaximumColorScan4Header.Text = resourceManager.GetL10nString("LicenseInfoCtrl_asp_lblMaximumColorScan4Header");

            //最大モノクロスキャン枚数1ヘッダ
            asp_lblMaximumBWScan1Header.Text = resourceManager.GetL10nString("LicenseInfoCtrl_asp_lblMaximumBWScan1Header");

            //最大モノクロスキャン枚数2ヘッダ
            asp_lblMaximumBWScan2Header.Text = resourceManager.GetL10nString("LicenseInfoCtrl_asp_lblMaximumBWScan2Header");

            //最大モノクロスキャン枚数3ヘッダ
            asp_lblMaximumBWScan3Header.Text = resourceManager.GetL10nString("LicenseInfoCtrl_asp_lblMaximumBWScan3Header");

            //最大モノクロスキャン枚数4ヘッダ
            asp_lblMaximumBWScan4Header.Text = resourceManager.GetL10nString("LicenseInfoCtrl_asp_lblMaximumBWScan4Header");
            
            //状態管理用レジスタ1ヘッダ
            asp_lblFreeRegister1Header.Text = resourceManager.GetL10nString("LicenseInfoCtrl_asp_lblFreeRegister1Header");

            //状態管理用レジスタ2ヘッダ
            asp_lblFreeRegister2Header.Text = resourceManager.GetL10nString("LicenseInfoCtrl_asp_lblFreeRegister2Header");

            //状態管理用レジスタ3ヘッダ
            asp_lblFreeRegister3Header.Text = resourceManager.GetL10nString("LicenseInfoCtrl_asp_lblFreeRegister3Header");

            //状態管理用レジスタ4ヘッダ
            asp_lblFreeRegister4Header.Text = resourceManager.GetL10nString("LicenseInfoCtrl_asp_lblFreeRegister4Header");

            //状態管理用レジスタ5ヘッダ
            asp_lblFreeRegister5Header.Text = resourceManager.GetL10nString("LicenseInfoCtrl_asp_lblFreeRegister5Header");

            //状態管理用レジスタ6ヘッダ
            asp_lblFreeRegister6Header.Text = resourceManager.GetL10nString("LicenseInfoCtrl_asp_lblFreeRegister6Header");

            //状態管理用レジスタ7ヘッダ
            asp_lblFreeRegister7Header.Text = resourceManager.GetL10nString("LicenseInfoCtrl_asp_lblFreeRegister7Header");

            //状態管理用レジスタ8ヘッダ
            asp_lblFreeRegister8Header.Text = resourceManager.GetL10nString("LicenseInfoCtrl_asp_lblFreeRegister8Header");

            //状態管理用レジスタ9ヘッダ
            asp_lblFreeRegister9Header.Text = resourceManager.GetL10nString("LicenseInfoCtrl_asp_lblFreeRegister9Header");

            //状態管理用レジスタ10ヘッダ
            asp_lblFreeRegister10Header.Text = resourceManager.GetL10nString("LicenseInfoCtrl_asp_lblFreeRegister10Header");

            //状態管理用レジスタ11ヘッダ
            asp_lblFreeRegister11Header.Text = resourceManager.GetL10nString("LicenseInfoCtrl_asp_lblFreeRegister11Header");

            //状態管理用レジスタ12ヘッダ
            asp_lblFreeRegister12Header.Text = resourceManager.GetL10nString("LicenseInfoCtrl_asp_lblFreeRegister12Header");
            
            //エラーメッセージ
            asp_lblErrorMessage.Text = resourceManager.GetL10nString("LicenseInfoCtrl_asp_lblErrorMessage");

            // Trace exit is written only on success; an exception from a lookup propagates to
            // Page_Load's catch without this line running.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// コントロールの初期化時に発生する。
        /// </summary>
        /// <param name="e"></param>
        protected override void OnInit(EventArgs e)
        {
            // The base initialization runs first. Tracing is then started for this type from the
            // information XML file, here in OnInit, so it is ready before Page_Load and every
            // later method writes trace lines.
            base.OnInit(e);

            // Must stay ahead of Page_Load and OnPreRender, which all call SrvcTrace.WriteLine.
            SrvcTrace.TraceStart(typeof(DamLicenseInfoCtrl), InfoXMLFilePath.INFOMATION_XML_FILE_NAME);
        }

        /// <summary>
        /// Page.Load イベント
        /// </summary>
        /// <param name="sender">イベントソース</param>
        /// <param name="e">引数</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Entry trace is outside the try, so it is written even when initialization later
            // fails.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceInString());

            // Any exception from initialization is logged and sent to the host page's error
            // handling instead of propagating to ASP.NET's default error handling.
            try
            {
                //初回表示の場合
                if (!IsPostBack)
                {
                    //初期設定値を設定する
                    initSetting();

                    //対象端末一覧部品設定
                    setLicenseTargetDevice();
                }

                // Assigned on every request, including postbacks, because a delegate held by the
                // child control is not kept across requests. The child calls back with a flag, and
                // IsNonDataDeviceMethod copies that flag directly into the visibility of the error
                // message block.
                LicenseTargetDeviceCtrl.IsNonDataDeviceMethod = new IsNonDataDevice(IsNonDataDeviceMethod);
            }
            catch (Exception ex)
            {
                // The full exception is traced at error level before control is handed to the
                // page.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                // Passes the predefined system-error text and asks for a system log entry. If the
                // host page does not implement IPageChange, nothing else happens and the request
                // goes on.
                this.RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            finally
            {
                // The finally block makes the exit trace pair with the entry trace on both the
                // normal and the failure path.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// Pageがクライアントに表示される直前に発生する。
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPreRender(EventArgs e)
        {
            // PreRender runs after the host page's postback event handlers, so a SetLicenseInfo
            // call made in any of those handlers is already stored when the labels are filled
            // below.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceInString());

            // The two display steps run in this order: labels and rows first, then the
            // target-device decision. Each step reads the license from ViewState on its own.
            try
            {
                //ライセンス情報表示
                this.setDisplayLicenseInfo();

                // グリッドビューの状態を制御する
                this.gridViewSetting();
                

                // Reached only when both display steps finish without throwing. If
                // setDisplayLicenseInfo rethrows, the catch below handles it and this base call is
                // skipped.
                base.OnPreRender(e);
            }
            catch (Exception ex)
            {
                // Catches exceptions rethrown by setDisplayLicenseInfo. gridViewSetting handles
                // its own exceptions and does not rethrow them here.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                // Same error routing as in Page_Load; nothing is rethrown, so page rendering goes
                // on unless the host page changes it.
                this.RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            finally
            {
                // Exit trace is written whether or not an error was routed.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceOutString());
            }
        }

        #region メソッド
        /// <summary>
        /// ライセンス情報設定API
        /// </summary>
        /// <param name="i_licinfo"></param>
        public void SetLicenseInfo(ApplicationLicense i_licinfo)
        {
            // Public entry point for the host page. It only stores the license, and the display is
            // built later in OnPreRender, so it can be called at any point before PreRender.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceInString());

            // Any exception from storing the license is traced and rethrown to the caller
            // unchanged.
            try
            {
                // A null argument is ignored, so any license stored earlier stays in ViewState and
                // is still displayed. The object has to be serializable for ViewState to persist
                // it between requests.
                if (i_licinfo != null)
                {
                    //ライセンス情報をViewStateに保存
                    ViewState[Constants_LicenseInfoCtrl.viewstate_LicenseInfo] = i_licinfo;
                }
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                // A bare throw keeps the original stack trace for the caller.
                throw;
            }
            finally
            {
                // Exit trace runs on both the stored and the rethrown path.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// ライセンス情報の表示設定
        /// </summary>
        private void setDisplayLicenseInfo()
        {
            // Rebuilds the visible license details from the ViewState copy on every render.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceInString());

            // Exceptions are traced and rethrown so OnPreRender's handler routes them to the error
            // page.
            try
            {
                //ライセンス情報を抽出
                ApplicationLicense LicInfo = ViewState[Constants_LicenseInfoCtrl.viewstate_LicenseInfo] as ApplicationLicense;

                // With no license stored, every value label keeps its markup or earlier text, and
                // no application entries are added.
                if (LicInfo != null)
                {
                    //ライセンス名表示
                    asp_lblLicenseName.Text = DamUIUtility.HtmlEncode(LicInfo.LicenseName);

                    //ライセンスID表示
                    asp_lblLicenseID.Text = DamUIUtility.HtmlEncode(LicInfo.LicenseID);

                    //アプリケーションID表示
                    asp_lblApplicationID.Text = DamUIUtility.HtmlEncode(LicInfo.ApplicationID);

                    //有効期限表示
                    string expression = string.Empty;
                    // Expiry text has a fixed precedence: a non-empty ExpiresAfter string wins;
                    // otherwise ContractEndDate is used if it was ever set; otherwise the label is
                    // left unchanged. For example, ExpiresAfter "*" gives the no-limit text, while
                    // ExpiresAfter empty with a set ContractEndDate shows that date.
                    if (!string.IsNullOrEmpty(LicInfo.ExpiresAfter))
                    {
                        // CompareTo returns 0 only when the value equals the asterisk constant.
                        // That asterisk is the marker for an unlimited expiry.
                        if (LicInfo.ExpiresAfter.CompareTo(Constants_Common.ASTERISK) == 0)
                        {
                            // Unlimited case: a fixed localized phrase, with no license data in
                            // it.
                            expression = resourceManager.GetL10nString("License_ExpiresAfter_NonLimit");
                        }
                        else
                        {
                            // Only the license value is HTML-encoded. The localized format string
                            // is used as is and must contain a {0} placeholder, or the value
                            // simply will not appear. Label text is rendered unescaped, so the
                            // encoding keeps license data from being read as markup.
                            expression = string.Format(resourceManager.GetL10nString("License_ExpiresAfter_Format_Date"), DamUIUtility.HtmlEncode(LicInfo.ExpiresAfter));
                        }
                        // Set only inside this branch, so the ContractEndDate fallback below
                        // cannot overwrite it.
                        asp_lblExpirationDate.Text = expression;
                    }
                    else if (LicInfo.ContractEndDate != DateTime.MinValue)
                    {
                        // DateTime.MinValue stands for "never set", so an unset date leaves the
                        // label alone. The date is formatted with the same helper used for
                        // application install dates.
                        asp_lblExpirationDate.Text = ApplicationLogic.GetAppInstallDateTimeString(LicInfo.ContractEndDate);
                    }

                    //カウンタ情報設定
                    if (LicInfo.CounterInfo != null)
                    {
                        // Both counter and register rows are filled only when CounterInfo exists.
                        // Without it, those rows keep whatever visibility they had.
                        this.setCounterValue(LicInfo.CounterInfo);
                        // Runs after setCounterValue. The two methods touch separate rows, so
                        // their order does not matter for the result.
                        this.setFreeRegisterValue(LicInfo.CounterInfo);
                    }

                    //アプリケーションリスト取得
                    ApplicationLogic logic = new ApplicationLogic();
                    // Looks up the applications linked to this license's ApplicationID. A null
                    // result is tolerated by the check below.
                    List<Application> cslist = logic.GetAppList(LicInfo.ApplicationID);

                    //アプリケーション設定
                    if (cslist != null)
                    {
                        // Declared once and reassigned on each loop pass; each pass still makes a
                        // new Label and StringBuilder.
                        Label label;
                        StringBuilder sb;
                        
                        // Each non-null application becomes one entry; null entries in the list
                        // are skipped.
                        foreach (Application cs in cslist)
                        {
                            if (cs != null)
                            {
                                // A new Label is built for every application, so entries never
                                // share state.
                                label = new Label();
                                // A fresh builder per entry keeps the previous entry's text out of
                                // this one.
                                sb = new StringBuilder();

                                // Name and version are encoded separately, so the space put
                                // between them stays literal.
                                sb.Append(DamUIUtility.HtmlEncode(cs.AppName));
                                // For example, name "Scan" and version "1.2" give "Scan 1.2".
                                sb.Append(Constants_Common.STRING_SPACE);
                                // The version is encoded in the same way as the name.
                                sb.Append(DamUIUtility.HtmlEncode(cs.AppVersion));

                                // The built text goes straight into the label, with no further
                                // encoding at render time.
                                label.Text = sb.ToString();
                                // Every entry gets the same single-item CSS class.
                                label.CssClass = Constants_Common.css_One_item;

                                // A second, empty Label follows each entry. No text or class is
                                // set on it here.
                                Label br = new Label();

                                // Dynamically added controls are not recreated on postback.
                                // Because this method runs on every PreRender, the list is rebuilt
                                // from the stored ApplicationID each request, and each entry
                                // appears once.
                                td_appList.Controls.Add(label);
                                // The empty label is added right after its entry, so entries and
                                // empty labels alternate in td_appList.
                                td_appList.Controls.Add(br);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The error is traced here before being rethrown, then traced again by
                // OnPreRender's handler.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                // Rethrown so the caller decides how to show the error.
                throw;
            }
            finally
            {
                // Exit trace runs on both paths.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// カウンタ情報設定
        /// </summary>
        /// <param name="i_licCounter"></param>
        private void setCounterValue(LicenseCounter i_licCounter)
        {
            // Fills the print and scan limit rows. Every block only turns its row on; none of them
            // ever sets a row to hidden.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceInString());

            // One buffer is passed by ref to every GetCounterItemValue call. Its contents are read
            // only when that call returns true, so text left over from an earlier counter is never
            // shown.
            string value = string.Empty;
            // A single LicenseLogic serves all counter conversions in this method.
            LicenseLogic licLogic = new LicenseLogic();

            //最大カラー(大)枚数印刷可能設定
            if (licLogic.GetCounterItemValue(i_licCounter.MaximumPrintedImpressions_Color_Large, ref value))
            {
                this.asp_lblMaximumPrintedImpressions_Color_Large.Text = value;
                // The row becomes visible only when GetCounterItemValue accepts the counter.
                // Otherwise it keeps its markup or earlier visibility.
                this.tr_MaximumPrintedImpressions_Color_Large.Visible = true;
            }

            //最大カラー(小)枚数印刷可能設定
            if (licLogic.GetCounterItemValue(i_licCounter.MaximumPrintedImpressions_Color_Small, ref value))
            {
                this.asp_lblMaximumPrintedImpressions_Color_Small.Text = value;
                this.tr_MaximumPrintedImpressions_Color_Small.Visible = true;
            }

            //最大カラー枚数印刷可能設定
            if (licLogic.GetCounterItemValue(i_licCounter.MaximumPrintedImpressions_Color, ref value))
            {
                this.asp_lblMaximumPrintedImpressions_Color.Text = value;
                this.tr_MaximumPrintedImpressions_Color.Visible = true;
            }

            //最大単色(大)枚数印刷可能設定
            if (licLogic.GetCounterItemValue(i_licCounter.MaximumPrintedImpressions_UniColor_Large, ref value))
            {
                this.asp_lblMaximumPrintedImpressions_UniColor_Large.Text = value;
                // Single-color print limits follow the same show-only-when-accepted rule as the
                // color rows above.
                this.tr_MaximumPrintedImpressions_UniColor_Large.Visible = true;
            }

            //最大単色(小)枚数印刷可能設定
            if (licLogic.GetCounterItemValue(i_licCounter.MaximumPrintedImpressions_UniColor_Small, ref value))
            {
                this.asp_lblMaximumPrintedImpressions_UniColor_Small.Text = value;
                this.tr_MaximumPrintedImpressions_UniColor_Small.Visible = true;
            }

            //最大単色枚数印刷可能設定
            if (licLogic.GetCounterItemValue(i_licCounter.MaximumPrintedImpressions_UniColor, ref value))
            {
                this.asp_lblMaximumPrintedImpressions_UniColor.Text = value;
                this.tr_MaximumPrintedImpressions_UniColor.Visible = true;
            }

            //最大モノクロ(大)枚数印刷可能設定
            if (licLogic.GetCounterItemValue(i_licCounter.MaximumPrintedImpressions_BW_Large, ref value))
            {
                this.asp_lblMaximumPrintedImpressions_BW_Large.Text = value;
                // Monochrome print limits: large, small, then overall, in the same order as the
                // headers set in initSetting.
                this.tr_MaximumPrintedImpressions_BW_Large.Visible = true;
            }

            //最大モノクロ(小)枚数印刷可能設定
            if (licLogic.GetCounterItemValue(i_licCounter.MaximumPrintedImpressions_BW_Small, ref value))
            {
                this.asp_lblMaximumPrintedImpressions_BW_Small.Text = value;
                this.tr_MaximumPrintedImpressions_BW_Small.Visible = true;
            }

            //最大モノクロ枚数印刷可能設定
            if (licLogic.GetCounterItemValue(i_licCounter.MaximumPrintedImpressions_BW, ref value))
            {
                this.asp_lblMaximumPrintedImpressions_BW.Text = value;
                this.tr_MaximumPrintedImpressions_BW.Visible = true;
            }

            //最大全印刷枚数印刷可能設定
            if (licLogic.GetCounterItemValue(i_licCounter.MaximumPrintedImpressions, ref value))
            {
                this.asp_lblMaximumPrintedImpressions.Text = value;
                // The overall print limit is handled independently of the per-color limits above;
                // any of them can show alone.
                this.tr_MaximumPrintedImpressions.Visible = true;
            }

            //最大カラースキャン枚数設定
            if (licLogic.GetCounterItemValue(i_licCounter.MaximumScannedImpressions_Color, ref value))
            {
                this.asp_lblMaximumScannedImpressions_Color.Text = value;
                // Scan limits begin here and use the same rule: label text and row visibility
                // change together.
                this.tr_MaximumScannedImpressions_Color.Visible = true;
            }

            //最大モノクロスキャン枚数設定
            if (licLogic.GetCounterItemValue(i_licCounter.MaximumScannedImpressions_BW, ref value))
            {
                this.asp_lblMaximumScannedImpressions_BW.Text = value;
                this.tr_MaximumScannedImpressions_BW.Visible = true;
            }

            //最大全スキャン枚数設定
            if (licLogic.GetCounterItemValue(i_licCounter.MaximumScannedImpressions, ref value))
            {
                this.asp_lblMaximumScannedImpressions.Text = value;
                this.tr_MaximumScannedImpressions.Visible = true;
            }

            //最大カラースキャン枚数１設定
            if (licLogic.GetCounterItemValue(i_licCounter.MaximumColorScan1, ref value))
            {
                this.asp_lblMaximumColorScan1.Text = value;
                // The numbered color scan limits 1 to 4 are each handled on their own, so any
                // subset of them can appear.
                this.tr_MaximumColorScan1.Visible = true;
            }

            //最大カラースキャン枚数２設定
            if (licLogic.GetCounterItemValue(i_licCounter.MaximumColorScan2, ref value))
            {
                this.asp_lblMaximumColorScan2.Text = value;
                this.tr_MaximumColorScan2.Visible = true;
            }

            //最大カラースキャン枚数３設定
            if (licLogic.GetCounterItemValue(i_licCounter.MaximumColorScan3, ref value))
            {
                this.asp_lblMaximumColorScan3.Text = value;
                this.tr_MaximumColorScan3.Visible = true;
            }

            //最大カラースキャン枚数４設定
            if (licLogic.GetCounterItemValue(i_licCounter.MaximumColorScan4, ref value))
            {
                this.asp_lblMaximumColorScan4.Text = value;
                this.tr_MaximumColorScan4.Visible = true;
            }

            //最大モノクロスキャン枚数１設定
            if (licLogic.GetCounterItemValue(i_licCounter.MaximumBWScan1, ref value))
            {
                this.asp_lblMaximumBWScan1.Text = value;
                // The numbered monochrome scan limits 1 to 4 mirror the color ones.
                this.tr_MaximumBWScan1.Visible = true;
            }

            //最大モノクロスキャン枚数２設定
            if (licLogic.GetCounterItemValue(i_licCounter.MaximumBWScan2, ref value))
            {
                this.asp_lblMaximumBWScan2.Text = value;
                this.tr_MaximumBWScan2.Visible = true;
            }

            //最大モノクロスキャン枚数３設定
            if (licLogic.GetCounterItemValue(i_licCounter.MaximumBWScan3, ref value))
            {
                this.asp_lblMaximumBWScan3.Text = value;
                this.tr_MaximumBWScan3.Visible = true;
            }

            //最大モノクロスキャン枚数４設定
            if (licLogic.GetCounterItemValue(i_licCounter.MaximumBWScan4, ref value))
            {
                this.asp_lblMaximumBWScan4.Text = value;
                this.tr_MaximumBWScan4.Visible = true;
            }

            // There is no try/catch here; an exception goes to setDisplayLicenseInfo's handler,
            // and this exit trace is then skipped.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// 状態管理用レジスタ情報設定
        /// </summary>
        /// <param name="i_licCounter"></param>
        private void setFreeRegisterValue(LicenseCounter i_licCounter)
        {
            // Shows the twelve free registers. Each one is handled the same way: a row is shown
            // only for a non-empty value.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceInString());

            string value = string.Empty;
            LicenseLogic licLogic = new LicenseLogic();

            // Null and empty strings are treated alike, so an empty register's row is never turned
            // on here.
            if (!string.IsNullOrEmpty(i_licCounter.FreeRegister1))
            {
                // Register values are raw strings, so they are HTML-encoded before going into the
                // label.
                this.asp_lblFreeRegister1.Text = DamUIUtility.HtmlEncode(i_licCounter.FreeRegister1);
                // As with the counters, this method only makes rows visible and never hides one.
                this.tr_FreeRegister1.Visible = true;
            }

            if (!string.IsNullOrEmpty(i_licCounter.FreeRegister2))
            {
                this.asp_lblFreeRegister2.Text = DamUIUtility.HtmlEncode(i_licCounter.FreeRegister2);
                this.tr_FreeRegister2.Visible = true;
            }

            if (!string.IsNullOrEmpty(i_licCounter.FreeRegister3))
            {
                this.asp_lblFreeRegister3.Text = DamUIUtility.HtmlEncode(i_licCounter.FreeRegister3);
                this.tr_FreeRegister3.Visible = true;
            }

            if (!string.IsNullOrEmpty(i_licCounter.FreeRegister4))
            {
                this.asp_lblFreeRegister4.Text = DamUIUtility.HtmlEncode(i_licCounter.FreeRegister4);
                this.tr_FreeRegister4.Visible = true;
            }

            if (!string.IsNullOrEmpty(i_licCounter.FreeRegister5))
            {
                this.asp_lblFreeRegister5.Text = DamUIUtility.HtmlEncode(i_licCounter.FreeRegister5);
                this.tr_FreeRegister5.Visible = true;
            }

            if (!string.IsNullOrEmpty(i_licCounter.FreeRegister6))
            {
                this.asp_lblFreeRegister6.Text = DamUIUtility.HtmlEncode(i_licCounter.FreeRegister6);
                this.tr_FreeRegister6.Visible = true;
            }

            // Registers are independent of each other; for example, register 7 can show while
            // register 6 stays hidden.
            if (!string.IsNullOrEmpty(i_licCounter.FreeRegister7))
            {
                this.asp_lblFreeRegister7.Text = DamUIUtility.HtmlEncode(i_licCounter.FreeRegister7);
                this.tr_FreeRegister7.Visible = true;
            }

            if (!string.IsNullOrEmpty(i_licCounter.FreeRegister8))
            {
                this.asp_lblFreeRegister8.Text = DamUIUtility.HtmlEncode(i_licCounter.FreeRegister8);
                this.tr_FreeRegister8.Visible = true;
            }

            if (!string.IsNullOrEmpty(i_licCounter.FreeRegister9))
            {
                this.asp_lblFreeRegister9.Text = DamUIUtility.HtmlEncode(i_licCounter.FreeRegister9);
                this.tr_FreeRegister9.Visible = true;
            }

            if (!string.IsNullOrEmpty(i_licCounter.FreeRegister10))
            {
                this.asp_lblFreeRegister10.Text = DamUIUtility.HtmlEncode(i_licCounter.FreeRegister10);
                this.tr_FreeRegister10.Visible = true;
            }

            if (!string.IsNullOrEmpty(i_licCounter.FreeRegister11))
            {
                this.asp_lblFreeRegister11.Text = DamUIUtility.HtmlEncode(i_licCounter.FreeRegister11);
                this.tr_FreeRegister11.Visible = true;
            }

            // The last register follows the same rule as the first eleven.
            if (!string.IsNullOrEmpty(i_licCounter.FreeRegister12))
            {
                this.asp_lblFreeRegister12.Text = DamUIUtility.HtmlEncode(i_licCounter.FreeRegister12);
                this.tr_FreeRegister12.Visible = true;
            }

            // No try/catch; exceptions go to the caller's handler, and this exit trace is then
            // skipped.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// 該当アプリケーション設定
        /// </summary>
        /// <param name="i_applicationID">アプリケーションID</param>
        private void settingDropDownList(string i_applicationID)
        {
            // Looks up the applications for an ID and walks through them.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceInString());

            try
            {
                // Starts as an empty list, so with no ID the count check below finds zero entries.
                List<Application> Applist = new List<Application>();

                // The lookup runs only for a non-null, non-empty ID.
                if (i_applicationID != null && i_applicationID.Length > 0)
                {
                    ApplicationLogic logic = new ApplicationLogic();
                    Applist = logic.GetAppList(i_applicationID);
                }

                // Iterates only when the list has entries; null items are skipped inside the loop.
                if (Applist.Count != 0)
                {
                    //受け取ったList<Application>のイテレート
                    foreach (Application app in Applist)
                    {
                        if (app != null)
                        {
                            string.Format(Constants_Common.STRING_FORMAT_A_COLON_B, app.AppName, app.AppVersion);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Traces, then rethrows to the caller.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// グリッドビューの状態を制御する
        /// </summary>
        private void gridViewSetting()
        {
            // Chooses between the device grid and the all-devices text. It runs on every
            // PreRender, so the choice follows whatever license is currently stored.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceInString());

            // Unlike setDisplayLicenseInfo, this method routes its own exceptions to the error
            // page and does not rethrow.
            try
            {
                //ライセンス情報設定
                ApplicationLicense licInfo = ViewState[Constants_LicenseInfoCtrl.viewstate_LicenseInfo] as ApplicationLicense;
                // Both the license and its serial-number list must exist. Otherwise the else
                // branch hides both the grid and the all-devices text.
                if (licInfo != null && licInfo.DeviceSerialNoList != null)
                {
                    // An asterisk entry anywhere in the list means the license covers all devices.
                    // For example, {"*"} or {"A1","*"} both show the text and hide the grid.
                    if (licInfo.DeviceSerialNoList.Contains(Constants_Common.ASTERISK))
                    {
                        //『全ての端末に適用する』場合は、対象端末の一覧を表示しない
                        LicenseTargetDeviceCtrl.Visible = false;
                        // targetdev is the alternative to the grid; exactly one of the two is
                        // shown in this branch.
                        targetdev.Visible = true;
                    }
                    else
                    {
                        //対象端末一覧表示
                        LicenseTargetDeviceCtrl.Visible = true;
                        // In the specific-device case the text is hidden and the grid shown, the
                        // reverse of the branch above.
                        targetdev.Visible = false;

                        // List<string> to string
                        LicenseLogic licLogic = new LicenseLogic();
                        // Joins the list into the single string the child control accepts; the
                        // join format is set by GetAllSerialNoString.
                        string targetDeviceSerialNo = licLogic.GetAllSerialNoString(licInfo.DeviceSerialNoList);
                        // These three values are pushed to the child on every render, so it always
                        // matches the stored license.
                        LicenseTargetDeviceCtrl.DeviceSerialNo = targetDeviceSerialNo;
                        // Passes the license key along with the serials.
                        LicenseTargetDeviceCtrl.SelectLicenseKey = licInfo.Key;
                        // Passes the raw ExpiresAfter string, not the formatted text shown in the
                        // label.
                        LicenseTargetDeviceCtrl.LicenseExpiresAfter = licInfo.ExpiresAfter;
                    }
                }
                else
                {
                    // With no license or no serial list, neither the grid nor the all-devices text
                    // is shown.
                    LicenseTargetDeviceCtrl.Visible = false;
                    targetdev.Visible = false;
                }
            }
            catch (Exception ex)
            {
                // The error is traced here, not in OnPreRender.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                // Errors are not rethrown, so OnPreRender goes on to call base.OnPreRender after
                // this.
                this.RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            finally
            {
                // Exit trace runs on every path.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// 対象端末一覧部品設定
        /// </summary>
        private void setLicenseTargetDevice()
        {
            // Called only on the first load from Page_Load. It sets which columns the child grid
            // shows and its title.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceInString());

            // The columns are added in a fixed order: serial number, model name, IP address, last
            // sent date and device name, then the two NEEDLINK entries.
            List<Constants_LicenseTargetDeviceCtrl.COLUMN> link = new List<Constants_LicenseTargetDeviceCtrl.COLUMN>();
            link.Add(Constants_LicenseTargetDeviceCtrl.COLUMN.COLUMN_SERIALNO);
            link.Add(Constants_LicenseTargetDeviceCtrl.COLUMN.COLUMN_MODELNAME);
            link.Add(Constants_LicenseTargetDeviceCtrl.COLUMN.COLUMN_IPADDRESS);
            link.Add(Constants_LicenseTargetDeviceCtrl.COLUMN.COLUMN_LASTSENTDATE);
            link.Add(Constants_LicenseTargetDeviceCtrl.COLUMN.COLUMN_DEVICENAME);

            link.Add(Constants_LicenseTargetDeviceCtrl.COLUMN.COLUMN_SERIALNO_NEEDLINK);
            link.Add(Constants_LicenseTargetDeviceCtrl.COLUMN.COLUMN_MODELNAME_NEEDLINK);

            // The whole list is handed over at once; the child reads it from its VisibleColumnList
            // property.
            LicenseTargetDeviceCtrl.VisibleColumnList = link;

            // グリッドビュータイトル
            LicenseTargetDeviceCtrl.GridViewTitle = resourceManager.GetL10nString("LicenseTargetDeviceCtrl_GridViewTitle");

            // No try/catch; exceptions here are caught by Page_Load's handler.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// デバイスリストに表示データがない場合のイベント処理
        /// </summary>
        /// <param name="i_data">データの有無</param>
        private void IsNonDataDeviceMethod(bool i_data)
        {
            // データがない場合、メッセージボックスは表示をする。
            div_errorMessage.Visible = i_data;
        }

        #endregion
        
        #region エラー処理
        /// <summary>
        /// エラーページに遷移する
        /// </summary>
        /// <param name="i_message">エラー表示文言</param>
        /// <param name="i_isWriteSystemLog">システムログに出力する場合はtrue</param>
        /// <param name="i_ex">発生したExceptionを格納したオブジェクト</param>
        private void RedirectErrorPage(string i_message, bool i_isWriteSystemLog, Exception i_ex)
        {
            // Hands the message, the logging flag and the exception to the host page.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceInString());

            // Only a page implementing IPageChange can show the error page. Any other page gets no
            // redirect, and the calling method simply finishes its catch block.
            if (this.Page is IPageChange)
            {
                ((IPageChange)this.Page).ChangeErrorPage(i_message, i_isWriteSystemLog, i_ex);
            }

            // Exit trace runs whether or not the page handled the error.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceOutString());
        }

        #endregion
    }
}
