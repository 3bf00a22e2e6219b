/*
 * Runs a wizard step where the user chooses to distribute either every application in a backup or
 * only applications checked in an embedded backup application list. On the first request the
 * control localizes its title and two radio buttons, sets which columns the list shows and its
 * display mode, and wires each radio button's client click to show or hide the list's container.
 * Before each render it emits a startup script that applies the same show-or-hide state from
 * whichever radio button is checked. The host page calls DispBackupAppInfo with a backup ID to
 * fill the list, OnNextButton to turn the checks into a backup type and ID lists, and
 * SetSelectItem to restore an earlier choice. Errors in the page events and in OnNextButton are
 * logged and handed to the page's error-page switch when the page implements IPageChange.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using Selnevel.ManagementConsole.L10nAssist;

using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.UILogic;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Utility;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using WebPageResource = Selnevel.ManagementConsole.WebPage.Resource.PredefinedErrorMessage;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Control.Backup
{
    /// <summary>
    /// 配信対象アプリケーション選択コントロールクラス
    /// </summary>
    public class DamDistributeTypeSelectCtrl : System.Web.UI.UserControl
    {
        #region 定義

        /// <summary>
        /// 初期化時にファイル名を保存するリソースマネージャです。
        /// </summary>
        private static ResourceManagerAdapter
            m_resourceManager = new ResourceManagerAdapter(
                "Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Resource.L10nResource",
                "Cmcp.Dam.Resource");

        #endregion 定義

        #region コントロール

        /// <summary>
        /// バリデーションエラー一覧
        /// </summary>
        protected System.Web.UI.WebControls.Repeater asp_lptValDistributeSelectSummary;

        /// <summary>
        /// バリデーションエラー表示パネル
        /// </summary>
        protected System.Web.UI.WebControls.Panel asp_pnlValDistributeTypeSelect;

        /// <summary>
        /// アプリケーション選択タイトル
        /// </summary>
        protected System.Web.UI.WebControls.Label asp_lblSelectAppTitle;

        /// <summary>
        /// すべてのアプリケーションを配信するラジオボタン
        /// </summary>
        protected System.Web.UI.WebControls.RadioButton asp_rdbAllApplication;

        /// <summary>
        /// 選択したアプリケーションを配信するラジオボタン
        /// </summary>
        protected System.Web.UI.WebControls.RadioButton asp_rdbSelectApplication;

        /// <summary>
        /// バックアップアプリケーション一覧コントロール
        /// </summary>
        protected Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Control.Application.DamBackupApplicationListCtrl BackupApplicationList;

        #endregion コントロール

        #region プロパティ

        /// <summary>
        /// ビヘイビアでないページでプロファイルを取得するためのプロパティです。
        /// </summary>
        protected new System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                // Casts the request context's profile to DefaultProfile; the new modifier hides
                // the inherited Profile member, so code in this control reads the profile straight
                // from the HTTP context.
                return (System.Web.Profile.DefaultProfile)this.Context.Profile;
            }
        }

        /// <summary>
        /// Webサーバアプリケーションのアクセスを取得します。
        /// </summary>
        protected HttpApplication ApplicationInstance
        {
            get
            {
                // Also hides the inherited member and returns the application object of the
                // current request's context.
                return this.Context.ApplicationInstance;
            }
        }

        /// <summary>
        /// リソースマネージャ
        /// </summary>
        private IL10nResourceManager resourceManager
        {
            // Exposes the static adapter through its interface, so every string lookup below uses
            // one instance created when the type is initialized and shared by all instances of
            // this control.
            get { return m_resourceManager; }
        }

        #endregion プロパティ

        #region イベント

        /// <summary>
        /// コントロールが呼ばれたときのイベント
        /// </summary>
        /// <param name="e">引数が入っている</param>
        protected override void OnInit(EventArgs e)
        {
            // Starts tracing for this control type with the plug-in's information XML file name,
            // before any other event on the control writes its In and Out trace lines.
            SrvcTrace.TraceStart(typeof(DamDistributeTypeSelectCtrl), Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition.InfoXMLFilePath.INFOMATION_XML_FILE_NAME);
        }

        /// <summary>
        /// ページロード処理
        /// </summary>
        /// <param name="sender">システム側のパラメータ</param>
        /// <param name="e">システム側のパラメータ</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LevelDetail, SrvcTrace.TraceInString());
            try
            {
                // 初回のみ
                if (this.IsPostBack == false)
                {
                    // 画面の初期化を行う。
                    this.initSetting();

                    // コントロールを表示時設定
                    List<DamUiLibrary.Constants.Constants_BackupApplicationListCtrl.dt_AppColumn> visColList =
                        new List<DamUiLibrary.Constants.Constants_BackupApplicationListCtrl.dt_AppColumn>();
                    // The list is told to show just these four columns, added in this order: name,
                    // version, and the selected configuration and preference information.
                    visColList.Add(DamUiLibrary.Constants.Constants_BackupApplicationListCtrl.dt_AppColumn.Name);
                    visColList.Add(DamUiLibrary.Constants.Constants_BackupApplicationListCtrl.dt_AppColumn.Version);
                    visColList.Add(DamUiLibrary.Constants.Constants_BackupApplicationListCtrl.dt_AppColumn.SelectedConfigurationInfo);
                    visColList.Add(DamUiLibrary.Constants.Constants_BackupApplicationListCtrl.dt_AppColumn.SelectedPreferenceInfo);
                    // These list settings run only when IsPostBack is false; nothing in this
                    // control sets the column list, display type, title or radio scripts again on
                    // a postback.
                    BackupApplicationList.VisibleColumnList = visColList;

                    // 表示方法を配布に設定
                    this.BackupApplicationList.PageDispType = DamUiLibrary.Constants.BackupAppListDisplayType.DistributeSelect;

                    // タイトル変更
                    this.BackupApplicationList.SetH2Title(resourceManager.
                        GetL10nString("DistTypeSetting_asp_lblDistAppListH2Title"));

                    // ラジオボタンスクリプトの設定
                    setRadioButtonScript();
                }
            }
            catch (Exception ex)
            {
                // Any failure while setting up the first request is logged here instead of
                // propagating to ASP.NET.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LevelError, SrvcTrace.ErrorString(ex));

                // Passes the system error message and the exception on with system logging
                // requested; if the page does not implement IPageChange, nothing further happens
                // and the request continues.
                this.RedirectErrorPage(
                    WebPageResource.SystemError.ErrorMessage,
                    true,
                    ex);
            }
            finally
            {
                // Runs on success and on failure, so the trace always has a matching Out line for
                // this event.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LevelDetail, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// ページレンダリング前の処理
        /// </summary>
        /// <param name="e">イベント引数</param>
        protected override void OnPreRender(EventArgs e)
        {
            // PreRender runs after postback event handlers, so the script built here sees radio
            // states changed during this request, for example by DispBackupAppInfo or
            // SetSelectItem.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LevelDetail, SrvcTrace.TraceInString());
            try
            {
                // デフォルトスクリプトの設定
                setDefaultScript();
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LevelError, SrvcTrace.ErrorString(ex));

                // Same error path as Page_Load: the failure is logged and handed to the page's
                // error-page switch.
                this.RedirectErrorPage(
                    WebPageResource.SystemError.ErrorMessage,
                    true,
                    ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LevelDetail, SrvcTrace.TraceOutString());
            }
        }
        #endregion イベント

        #region メソッド

        /// <summary>
        /// 画面の初期化を行う。
        /// </summary>
        private void initSetting()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LevelDetail, SrvcTrace.TraceInString());

            // アプリケーションタイトル転送
            this.asp_lblSelectAppTitle.Text =
                resourceManager.GetL10nString("DistTypeSetting_asp_lblSelectAppTypeTitle");

            // The two radio labels come from the localized resource, as does the section title
            // above.
            this.asp_rdbAllApplication.Text =
                resourceManager.GetL10nString("DistTypeSetting_asp_radAllApplication");
            this.asp_rdbSelectApplication.Text =
                resourceManager.GetL10nString("DistTypeSetting_asp_radSelectApplication");

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LevelDetail, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// ラジオボタンスクリプトの設定
        /// </summary>
        private void setRadioButtonScript()
        {
            // Both onclick handlers fill the same function template and differ only in the display
            // value: the all-applications button passes the none value and the select button
            // passes the block value, with the same container div name in both. Clicking either
            // one therefore switches the list's visibility on the client.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LevelDetail, SrvcTrace.TraceInString());

            // 配信対象アプリケーション選択JS-スクリプトテキスト設定(onclick)
            // SetNoneModeRadioCtrlScript　対象コントロールを非表示にする。
            string selectAllScript =
                string.Format(
                Constants_TargetAppSelectCtrl.STRING_JAVASCRIPT_FUNCTIONNAME,
                Constants_Common.JS_NONE,
                Constants_TargetAppSelectCtrl.STRING_CONTROL_VISIBLEDIVNAME);


            // SetBlockModeRadioCtrlScript　対象コントロールを表示にする。
            string selectScript =
                string.Format(
                Constants_TargetAppSelectCtrl.STRING_JAVASCRIPT_FUNCTIONNAME,
                Constants_Common.JS_BLOCK,
                Constants_TargetAppSelectCtrl.STRING_CONTROL_VISIBLEDIVNAME);


            // ラジオボタンの「変更なし」に上記「SetNoneModeRadioCtrlScript」を登録
            this.asp_rdbAllApplication.Attributes.Add(
                Constants_Common.JS_ONCLICK, selectAllScript);

            // ラジオボタンの「変更する」に上記「SetBlockModeRadioCtrlScript」を登録
            this.asp_rdbSelectApplication.Attributes.Add(
                Constants_Common.JS_ONCLICK, selectScript);

            // The attributes are added only on the first request, as Page_Load calls this method
            // only then.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LevelDetail, SrvcTrace.TraceOutString());

        }

        /// <summary>
        /// デフォルトスクリプトの設定
        /// </summary>
        private void setDefaultScript()
        {
            // Writes one call of the same function between the script start and end markers, so
            // the container's visibility on load matches the radio state. The none value is used
            // only when the all-applications button is checked; any other state, including neither
            // button checked, shows the list.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LevelDetail, SrvcTrace.TraceInString());

            // クライアント側スクリプトを管理します。
            System.IO.StringWriter script = new System.IO.StringWriter(
                new System.Text.StringBuilder());

            // スクリプト開始
            script.WriteLine(Constants_Common.JS_TEXT_START);

            // チェック:アプリケーション全体を対象にする
            if (this.asp_rdbAllApplication.Checked)
            {
                // 変更しないJS
                string noneScript =
                string.Format(
                Constants_TargetAppSelectCtrl.STRING_JAVASCRIPT_FUNCTIONNAME,
                Constants_Common.JS_NONE,
                Constants_TargetAppSelectCtrl.STRING_CONTROL_VISIBLEDIVNAME)
                ;
                // Hides the list container, because every application is the target and there is
                // nothing to pick.
                script.WriteLine(noneScript);
            }
            else
            {
                // 変更するJS
                string blockScript =
                string.Format(
                Constants_TargetAppSelectCtrl.STRING_JAVASCRIPT_FUNCTIONNAME,
                Constants_Common.JS_BLOCK,
                Constants_TargetAppSelectCtrl.STRING_CONTROL_VISIBLEDIVNAME)
                ;
                // Shows the list container so individual applications can be checked.
                script.WriteLine(blockScript);
            }

            // スクリプト最後
            script.WriteLine(Constants_Common.JS_TEXT_END);

            // スクリプトを出力
            script.Flush();
            // Registers under this control's type and the key constant; ClientScriptManager keeps
            // only the first startup script registered with a given type and key on the page.
            this.Page.ClientScript.RegisterStartupScript(this.GetType(),
                Constants_TargetAppSelectCtrl.STRING_JAVASCRIPT_KEY, script.ToString());

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LevelDetail, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// バックアップの適用ソフト情報を取得して表示する
        /// </summary>
        /// <param name="i_backupId">バックアップID</param>
        private void setBackupAppInfo(long i_backupId)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LevelDetail, SrvcTrace.TraceInString());

            // Both ID lists are cleared first, so a backup that is not found, or has a
            // non-positive ID or type value, leaves the list empty instead of showing the previous
            // backup's applications. Only a backup passing those checks is read further.
            try
            {
                // 選択済の適用ソフトIDをクリア
                this.BackupApplicationList.ConfAppIDList = new List<string>();
                this.BackupApplicationList.PrefAppIDList = new List<string>();

                // UILogic
                BackupLogic backupLogic = new BackupLogic();

                // バックアップ情報テーブルからデータ取得
                DataAccess.Model.Backup backupModel = backupLogic.GetBackup(i_backupId);

                // バックアップ情報が取得できたら
                if (backupModel != null
                    && backupModel.BackupID > 0
                    && (int)backupModel.Type > 0)
                {
                    // バックアップファイルアクセスロジック
                    FileAccessResult backupDetailData = backupLogic.GetBackupDetail(backupModel);

                    // 表示用アプリケーションリスト
                    List<string> appIDList = new List<string>();

                    // 設定ファイル
                    if (backupDetailData.ConfigAppIdList != null
                        && backupDetailData.ConfigAppIdList.Count > 0)
                    {
                        // ConfigAppIdListをAppIDListに追加
                        appIDList.AddRange(backupDetailData.ConfigAppIdList);
                    }

                    // Leaサーバ登録アプリケーションリストを取得 
                    List<string> lappIDList = backupLogic.GetLEABackupAppList(backupModel);

                    // Leaサーバ登録アプリケーションリストが存在した場合
                    if (lappIDList.Count > 0)
                    {
                        // Configuration IDs from the backup file come first, then LEA server IDs
                        // not already present are appended. For example, configuration [A, B] and
                        // server [B, C] give [A, B, C]. All of them feed the configuration column.
                        foreach (string appid in lappIDList)
                        {
                            // 重複してない場合のみAppIDListに追加
                            if (!appIDList.Contains(appid))
                            {
                                // Contains keeps each ID once, so an application in both sources
                                // gets one configuration row.
                                appIDList.Add(appid);
                            }
                        }
                    }

                    // 設定ファイル対象コントロールに登録
                    this.BackupApplicationList.ConfAppIDList = appIDList;

                    // 操作プリファレンス
                    if (backupDetailData.PrefAppIdList != null
                        && backupDetailData.PrefAppIdList.Count > 0)
                    {
                        // 操作プリファレンス対象コントロールに登録
                        this.BackupApplicationList.PrefAppIDList = backupDetailData.PrefAppIdList;
                    }
                }
            }
            catch (Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcDataBaseException s_ex)
            {
                // Database errors are logged with the service-specific formatter and rethrown
                // unchanged, so the public caller decides how to report them.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LevelError,SrvcTrace.SrvcErrorString(s_ex));
                throw;
            }
            catch (Exception ex)
            {
                // Any other failure is logged and rethrown as well; this method never redirects on
                // its own.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LevelError, SrvcTrace.ErrorString(ex));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LevelDetail, SrvcTrace.TraceOutString());
            }
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LevelDetail, SrvcTrace.TraceOutString());
        }
        #endregion メソッド

        #region I/F
        /// <summary>
        /// 配信対象アプリケーション選択情報の保存
        /// </summary>
        public void SaveCheckInfo()
        {
            // Delegates to the list control to persist the current checks. Failures are logged and
            // rethrown to the host page.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LevelDetail, SrvcTrace.TraceInString());
            try
            {
                this.BackupApplicationList.SaveCheckInfo();
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LevelError, SrvcTrace.ErrorString(ex));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LevelDetail, SrvcTrace.TraceOutString());
            }
        }
        /// <summary>
        /// 適用ソフト情報表示
        /// </summary>
        /// <param name="i_backupId">取得対象バックアップID</param>
        public void DispBackupAppInfo(long i_backupId)
        {
            // Non-positive IDs leave the list, the checks and the radio buttons untouched.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LevelDetail, SrvcTrace.TraceInString());

            try
            {
                if (i_backupId > 0)
                {
                    // 情報をセットする。
                    setBackupAppInfo(i_backupId);

                    // すべて変更するを選択する
                    this.asp_rdbAllApplication.Checked = true;
                    // Loading a backup resets the step. All applications is selected, and the
                    // list's individual checks are cleared with two empty lists, so choices made
                    // for a previously shown backup do not carry over.
                    this.asp_rdbSelectApplication.Checked = false;

                    // 個別適用アプリケーション一覧を初期化
                    this.BackupApplicationList.SetSelectItem(new List<string>(), new List<string>());
                    
                }
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LevelError, SrvcTrace.ErrorString(ex));
                // Errors from setBackupAppInfo, already logged there, are logged again and passed
                // up.
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LevelDetail, SrvcTrace.TraceOutString());
            }
        }
        /// <summary>
        /// 次へほたん押下時の処理を行う
        /// </summary>
        /// <param name="o_backupType">アプリケーション・設定・操作PF区分(ビット加算)</param>
        /// <param name="o_selConfAppIDList">選択した設定ファイルアプリIDリスト</param>
        /// <param name="o_selPrefAppIDList">選択した操作PFアプリIDリスト</param>
        /// <param name="o_dispAppInfoList">表示用アプリケーション情報リスト</param>
        /// <param name="o_isAllTargetApp">すべてのアプリケーションを対象にするか</param>
        /// <returns>入力エラーがあればTrue、なければFalseを返す</returns>
        public bool OnNextButton(out BackupType o_backupType,out List<string> o_selConfAppIDList,out List<string> o_selPrefAppIDList,out List<DataAccess.Model.Application> o_dispAppInfoList,out bool o_isAllTargetApp)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LevelDetail, SrvcTrace.TraceInString());

            // Returns true only when a validation message was shown. False comes back both for
            // valid input and after an exception has been handed to the error page.
            bool isError = false;

            // 変数初期化
            o_backupType = 0;
            // C# requires out parameters to be set on every return, including the catch paths. An
            // exception before GetSelectItem leaves these empty lists, type 0 and all-applications
            // true.
            o_selConfAppIDList = new List<string>();
            o_selPrefAppIDList = new List<string>();
            o_dispAppInfoList = new List<DataAccess.Model.Application>();
            o_isAllTargetApp = true;

            try
            {
                // 選択分を保存
                this.BackupApplicationList.SaveCheckInfo();

                // Only a checked select button turns on select mode; if neither button is checked,
                // all applications are still targeted.
                bool isAllTargetApp = true;

                // 「配信するアプリケーション,設定,または操作手順」が選択した時
                if (this.asp_rdbSelectApplication.Checked == true)
                {
                    // 選択する
                    isAllTargetApp = false;
                }

                // GetSelectItem receives the same mode flag that is returned, so the lists it
                // fills match the mode the caller sees.
                o_isAllTargetApp = isAllTargetApp;

                // チェック状態から選択アプリIDを取得
                this.BackupApplicationList.GetSelectItem(isAllTargetApp, out o_selConfAppIDList, out o_selPrefAppIDList,out o_dispAppInfoList);

                // The backup type is derived from which lists are non-empty. Three configuration
                // IDs and two preference IDs give Configuration | Preference; three and zero give
                // Configuration; zero and two give Preference. With both lists empty the type
                // stays 0.
                List<string> validErrorList = new List<string>();

                // バックアップ種別をチェック状態に合わせて変更する　バックアップ種別は1,2,3のみ（排他的処理）
                if (o_selConfAppIDList.Count > 0 && o_selPrefAppIDList.Count > 0)
                {
                    // バックアップ対象が一つ以上のときは配信対象
                    o_backupType = BackupType.Configuration | BackupType.Preference;
                }
                else if (o_selConfAppIDList.Count > 0 && o_selPrefAppIDList.Count == 0)
                {
                    // バックアップ対象が一つ以上のときは配信対象
                    o_backupType = BackupType.Configuration;
                }
                else if (o_selConfAppIDList.Count == 0 && o_selPrefAppIDList.Count > 0)
                {
                    // バックアップ対象が一つ以上のときは配信対象
                    o_backupType = BackupType.Preference;
                }
                else if (o_selConfAppIDList.Count == 0 && o_selPrefAppIDList.Count == 0)
                {
                    // 全ソフトを選択していない、個別ソフトを0にしている場合はエラー
                    if (isAllTargetApp == false)
                    {
                        // An empty selection counts as an error only in select mode; in
                        // all-applications mode it passes, with type 0.
                        validErrorList.Add(resourceManager.
                            GetL10nString("TaskWizard_SelectedDistributeApp_NoData"));
                    }
                }

                // エラーが存在しているならば
                if (validErrorList.Count > 0)
                {
                    // dispErrorMessage binds the messages to the summary repeater and makes the
                    // error panel visible.
                    isError = true;

                    //一覧に表示する。
                    this.dispErrorMessage(validErrorList);
                }
            }
            catch (Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcDataBaseException s_ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LevelError,
                    SrvcTrace.SrvcErrorString(s_ex));

                // Database errors go to the error page as a system error, not to the validation
                // summary.
                this.RedirectErrorPage(
                    WebPageResource.SystemError.ErrorMessage,
                    true,
                    s_ex);

                // Returning false here looks the same to the caller as valid input, so the caller
                // has to rely on the error-page switch having taken over.
                return false;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LevelError,
                    SrvcTrace.ErrorString(ex));

                this.RedirectErrorPage(
                    WebPageResource.SystemError.ErrorMessage,
                    true,
                    ex);

                return false;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LevelDetail, SrvcTrace.TraceOutString());
            }

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LevelDetail, SrvcTrace.TraceOutString());

            // Reached only when no exception occurred; the value reflects the validation list
            // alone.
            return isError;
        }
        /// <summary>
        /// アプリチェック状態設定
        /// </summary>
        /// <param name="i_getBackupType">アプリケーション・設定・操作PF区分(ビット加算)</param>
        /// <param name="i_selConfAppIDList">選択した設定ファイルアプリIDリスト</param>
        /// <param name="i_selPrefAppIDList">選択した操作PFアプリIDリスト</param>
        /// <param name="i_isAllTargetApp">すべてのアプリケーションTrue:対象、False:対象IDのみ選択状態</param>
        public void SetSelectItem(BackupType i_getBackupType, List<string> i_selConfAppIDList,List<string> i_selPrefAppIDList,bool i_isAllTargetApp)
        {
            // Only select mode changes anything here. It checks the select button and, when either
            // list has items, passes both lists to the list control. In all-applications mode the
            // radio buttons and the checks stay as they are.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LevelDetail, SrvcTrace.TraceInString());

            try
            {
                // 次へボタンから帰ってきた時のみの処理
                if (i_isAllTargetApp == false)
                {
                    // 配信方法を設定する
                    this.asp_rdbAllApplication.Checked = false;
                    this.asp_rdbSelectApplication.Checked = true;


                    // One non-empty list is enough; the other is passed on as it arrived, whether
                    // empty or null.
                    if ((i_selPrefAppIDList != null && i_selPrefAppIDList.Count > 0) || (i_selConfAppIDList != null && i_selConfAppIDList.Count > 0))
                    {
                        // 1件以上あるかつ空じゃない
                        this.BackupApplicationList.SetSelectItem(i_selConfAppIDList, i_selPrefAppIDList);
                    }
                }
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LevelError, SrvcTrace.ErrorString(ex));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LevelDetail, SrvcTrace.TraceOutString());
            }
        }
                
        /// <summary>
        /// クエリによる可視性の変更
        /// </summary>
        /// <param name="i_bool"> 表示非表示</param>
        public void VisibleErrorPanel(bool i_bool)
        {
            // Public so the host page can show or hide the validation panel; dispErrorMessage uses
            // it too.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LevelDetail, SrvcTrace.TraceInString());
            try
            {
                // バリデーションエラー分の可視設定
                this.asp_pnlValDistributeTypeSelect.Visible = i_bool;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LevelError, SrvcTrace.ErrorString(ex));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LevelDetail, SrvcTrace.TraceOutString());
            }
        }
        #endregion I/F
        #region 共通メソッド（1ページ用）
        /// <summary>
        /// エラーメッセージ表示
        /// </summary>
        /// <param name="i_errMessageList">表示するエラーメッセージリスト</param>
        private void dispErrorMessage(List<string> i_errMessageList)
        {
            // Builds a one-column table, named by the error-message column constant, with one row
            // per non-null message, and binds it to the summary repeater. For example, ["a", null]
            // gives one row. A list holding only nulls still shows the panel with an empty
            // summary; a null or empty list hides it.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LevelDetail, SrvcTrace.TraceInString());
            try
            {
                // 表示するメッセージがあるなら
                if (i_errMessageList != null && i_errMessageList.Count > 0)
                {
                    // バリデーションエラー内容をテーブルに設定し一覧にバインディング
                    DataTable errTable = new DataTable();
                    // 列生成
                    errTable.Columns.Add(
                        new DataColumn(Constants_Common.CONTROL_ERROR_MESSAGE_COLOMN, typeof(string)));

                    foreach (string errMessage in i_errMessageList)
                    {
                        // Null entries are skipped rather than written as empty rows.
                        if (errMessage != null)
                        {
                            DataRow errRow;
                            // 表示するインスタンスの数だけ追加
                            errRow = errTable.NewRow();
                            errRow[Constants_Common.CONTROL_ERROR_MESSAGE_COLOMN]
                                = errMessage;
                            errTable.Rows.Add(errRow);
                        }
                    }
                    // Binding replaces whatever the repeater showed before with this table's rows.
                    this.asp_lptValDistributeSelectSummary.DataSource = errTable;
                    this.asp_lptValDistributeSelectSummary.DataBind();
                    // 表示設定
                    this.VisibleErrorPanel(true);
                }
                else
                {
                    // 表示を見えなくする
                    this.VisibleErrorPanel(false);
                }
            }
            catch (Exception ex)
            {

                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LevelError,
                        SrvcTrace.ErrorString(ex));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LevelDetail, SrvcTrace.TraceOutString());
            }
        }
        /// <summary>
        /// エラーページへの遷移
        /// </summary>
        /// <param name="i_message">エラーページの「詳細」に表示するメッセージ</param>
        /// <param name="i_isWriteSystemLog">システムログ書き込み区分
        /// (<c>true</c>:システムログ書き込みを行う、
        /// <c>false</c>:システムログ書き込みを行わない)</param>
        /// <param name="i_ex">システムログに書き込む例外情報</param>
        private void RedirectErrorPage(string i_message, bool i_isWriteSystemLog, Exception i_ex)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LevelDetail, SrvcTrace.TraceInString());
            // The switch to the error page is left to the hosting page. If the page does not
            // implement IPageChange, this method only traces, and the calling catch block carries
            // on; OnNextButton, for example, then returns false.
            if (this.Page is DamUiLibrary.Utility.IPageChange)
            {
                ((DamUiLibrary.Utility.IPageChange)Page).ChangeErrorPage(
                    i_message,
                    i_isWriteSystemLog,
                    i_ex);
            }
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LevelDetail, SrvcTrace.TraceOutString());
        }
        #endregion 共通メソッド
    }
}
