/*
 * A file-upload user control that labels itself on load and, when asked by its host, checks the
 * posted file and either shows error rows or passes the file to a save routine. Page_Load picks
 * the title by the hosting page's function name and fills the labels from a static resource
 * manager shared by every instance. SaveImportData rejects a blank file name or a file that
 * HasFile reports absent, lists those errors in a repeater panel, and otherwise calls the virtual
 * SaveImportFileInfo. A subclass can change the blank-name message key and the save step without
 * touching the validation flow.
 */
namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.MenuApplicationLibrary.ApplicationListPage
{
    using System;
    using System.Data;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;

    using Selnevel.ManagementConsole.Plugin.Common.Srvc;
    using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
    using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants;
    using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.UILogic;
    using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Utility;
    using Selnevel.ManagementConsole.L10nAssist;

    ///<summary>
    ///ファイル インポートコントロール
    ///</summary>
    public class DamApplicationFileImportPage : System.Web.UI.UserControl
    {
        /// <summary>
        /// Bound to a one-column DataTable holding one row per validation error.
        /// </summary>
        protected global::System.Web.UI.WebControls.Repeater asp_rptErrorDisp;
        
        /// <summary>
        /// Shown only when SaveImportData found an error; ClearError hides it again.
        /// </summary>
        protected global::System.Web.UI.WebControls.Panel asp_pnlErrorDisp;
        
        protected global::System.Web.UI.WebControls.Label asp_lblFileImportTableTitle;
        
        protected global::System.Web.UI.WebControls.Label asp_lblFileName;

        /// <summary>
        /// Casting Context.Profile throws InvalidCastException if the profile in use is not a
        /// DefaultProfile.
        /// </summary>
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        protected global::System.Web.HttpApplication ApplicationInstance {
            get {
                return this.Context.ApplicationInstance;
            }
        }
        
        protected global::System.Web.UI.WebControls.FileUpload FileImportControl;
        
        /// <summary>
        /// Reads the static adapter, which is built once per application domain and reused by every
        /// instance and subclass.
        /// </summary>
        protected static IL10nResourceManager resourceManager {
            get {
                return m_resourceManager;
            }
        }

        /// <summary>
        /// 初期化処理
        /// </summary>
        /// <param name="e"></param>
        protected override void OnInit(EventArgs e) {
            // Starts tracing for this type; Page_Load and the other methods then write their enter
            // and exit lines through SrvcTrace.
            SrvcTrace.TraceStart(typeof(DamApplicationFileImportPage), InfoXMLFilePath.INFOMATION_XML_FILE_NAME);
        }

        /// <summary>
        /// Page_Loadイベント
        /// </summary>
        /// <param name="sender">OBJECT</param>
        /// <param name="e">EventArgs</param>
        protected void Page_Load(object sender, EventArgs e) {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNCTION, SrvcTrace.TraceInString());
            try {
                // Any exception here is logged and swallowed so the page still renders; the labels
                // then keep whatever text the markup gave them.
                initSetting();
            } catch (Exception exception) {
                // アプリケーション層より返されてきたエラーをログ出力する
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(exception));
            } finally {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNCTION, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// 初期化設定を行う
        /// </summary>
        private void initSetting() {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNCTION, SrvcTrace.TraceInString());

            string strFuncName = DamUIUtility.GetFuncName(this.Page);

            // The comparison is exact and case-sensitive, so any other function name, null
            // included, gets the licence-file title.
            if (String.Compare(strFuncName, "Application List") == 0) {
                asp_lblFileImportTableTitle.Text = resourceManager.GetL10nString("FileImportPage_ApplicationFileImputTitle");
            } else {
                asp_lblFileImportTableTitle.Text = resourceManager.GetL10nString("FileImportPage_LicenseFileImputTitle");
            }
            
            asp_lblFileName.Text = resourceManager.GetL10nString("FileImportPage_asp_lblFileName");

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNCTION, SrvcTrace.TraceOutString());

        }

        /// <summary>
        /// 編集内容の保存
        /// </summary>
        /// <param name="o_importCount">import count</param>
        /// <param name="o_importResult">import result</param>
        /// <returns>入力エラーがあった場合 true</returns>
        public bool SaveImportData(out int o_importCount, out ImportResult o_importResult) {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNCTION, SrvcTrace.TraceInString());
            // Stays false unless a validation row is added, so a true return means an input error,
            // not a save failure.
            bool bRet = false;
            // Outputs start as failed (062's Other: a failure with no more specific reason) with a
            // count of zero, so the caller sees failure whenever validation stops the import before
            // the save logic runs.
            o_importResult = ImportResult.Other;
            o_importCount = 0;

            try {
                string errorMessage = string.Empty;
                // Each error becomes a row with a single column, the shape the repeater is bound
                // to.
                DataTable dt = new DataTable();
                dt.Columns.Add(Constants_Common.CONTROL_ERROR_SUMMARY_COLOMN);

                DataRow errorDataRow;

                // A zero-length name means no file was chosen in the browser; the message key
                // comes from FileEmptyMessageKey so a subclass can change it.
                if (FileImportControl.PostedFile.FileName.Length.Equals(Constants_Common.INT_ZERO)) {
                    // 入力内容チェック エラー時
                    errorMessage = resourceManager.GetL10nString(FileEmptyMessageKey);
                    errorDataRow = dt.NewRow();
                    errorDataRow[Constants_Common.CONTROL_ERROR_SUMMARY_COLOMN] = errorMessage;
                    dt.Rows.Add(errorDataRow);
                } else if (!FileImportControl.HasFile) {
                    // 入力内容チェック エラー時
                    errorMessage = resourceManager.GetL10nString("FileImport_Validation_FileNotExists");
                    errorDataRow = dt.NewRow();
                    errorDataRow[Constants_Common.CONTROL_ERROR_SUMMARY_COLOMN] = errorMessage;
                    dt.Rows.Add(errorDataRow);
                } else {
                    // Import files
                    HttpPostedFile importPostedFile = FileImportControl.PostedFile;

                    // Save the ImportFile
                    o_importResult = SaveImportFileInfo(importPostedFile, ref o_importCount);
                }

                // Rows are added only by the two validation branches; the save branch adds none,
                // so a failed save still returns false and the caller must read o_importResult to
                // see it.
                if (dt.Rows.Count > Constants_Common.INT_ZERO) {
                    bRet = true;
                    // エラーが存在した場合
                    asp_rptErrorDisp.DataSource = dt;
                    asp_rptErrorDisp.DataBind();
                    asp_pnlErrorDisp.Visible = true;
                } else {
                    // エラーが無い場合
                    ClearError();
                }

            } catch (Exception exception) {
                // アプリケーション層より返されてきたエラーをログ出力する
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(exception));
                // exceptionを上位に投げる
                throw;
            } finally {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNCTION, SrvcTrace.TraceOutString());
            }
            return bRet;
        }

        /// <summary>The resource key of the message for a blank file name.</summary>
        protected virtual string FileEmptyMessageKey {
            // Default key used for application files; override to show a different blank-name
            // message.
            get { return "FileImport_Validation_ApplicationFileEmpty"; }
        }

        /// <summary>Saves the imported file (application files; DamLicenseFileImportPage saves licence files).</summary>
        protected virtual ImportResult SaveImportFileInfo(HttpPostedFile i_file, ref int io_count) {
            // ロジック層オブジェクト
            ApplicationLogic application = new ApplicationLogic();
            // The page and request are passed on with the count, which the logic layer updates
            // through the ref argument.
            return application.SaveImportFileInfo(i_file, this.Page, Request, ref io_count);
        }

        /// <summary>
        /// エラー情報を削除する
        /// </summary>
        public void ClearError() {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNCTION, SrvcTrace.TraceInString());

            try {
                // エラー情報を削除する
                asp_pnlErrorDisp.Visible = false;
            } catch (Exception exception) {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(exception));
                // Failures are logged and then passed up, as in SaveImportData.
                throw;
            } finally {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNCTION, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// L10Nリソース
        /// </summary>
        private static ResourceManagerAdapter m_resourceManager =
            new ResourceManagerAdapter("Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Resource.L10nResource", 
                                       "Cmcp.Dam.Resource");
    }
}
