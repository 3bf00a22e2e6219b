/*
 * Shows one license package's name and ID, plus a child grid of the licenses it contains. The
 * hosting page passes the package in through SetLicensePackageInfo, which stores it in view state
 * so it survives postbacks. On the first request only the localized header labels are set. On
 * every pre-render the name and ID labels are filled and the child list is given its visible
 * columns and license data. Errors during load and pre-render are traced and handed to the hosting
 * page's error-page switch.
 */
using System;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Utility;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.WebPage.Resource;
using MsControl = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants.Constants_NativeLicenseListCtrl;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Control.License
{
    /// <summary>
    /// License package information
    /// </summary>
    public class DamLicensePackageInfoCtrl : UserControl
    {
        #region controls
        protected Label asp_lbltableTitle;
        protected Label asp_lblLicensePackageNameHeader;
        protected Label asp_lblLicensePackageName;
        protected Label asp_lblLicensePackageIDHeader;
        protected Label asp_lblLicensePackageID;
        protected System.Web.UI.HtmlControls.HtmlTable asp_tblLicenseInfoTable;
        protected DamPackageTargetLicenseListCtrl PackageTargetLicenseList;
        #endregion

        #region control

        #region OnInit
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            // Tracing is started in OnInit, so it runs before Page_Load and OnPreRender write
            // their trace lines.
            SrvcTrace.TraceStart(typeof(DamLicensePackageInfoCtrl), InfoXMLFilePath.INFOMATION_XML_FILE_NAME);
        }
        #endregion

        #region Page_Load
        protected void Page_Load(object sender, EventArgs e)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceInString());
            try
            {
                // Header text is set only on the first request; on postbacks the labels keep their
                // text through view state, so it is not fetched again.
                if (!this.IsPostBack)
                {
                    initSetting();
                }
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                // The exception is not rethrown, so how the error is shown depends on the hosting
                // page.
                this.RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceOutString());
            }
        }
        #endregion

        #region OnPreRender
        protected override void OnPreRender(EventArgs e)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceInString());
            try
            {
                // Populate data to controls
                this.setDisplayLicensePackageInfo();

                //GridView setting
                gridViewSetting();

                base.OnPreRender(e);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                this.RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceOutString());
            }
        }
        #endregion

        #endregion

        #region setMethod

        #region initSetting
        private void initSetting()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceInString());

            // Primary table Title
            asp_lbltableTitle.Text
                = resourceManager.GetL10nString("NativeLicensePackageInfo_asp_lblNativeLicensePackageInfoTitle");
            asp_lblLicensePackageNameHeader.Text
                = resourceManager.GetL10nString("NativeLicensePackageInfo_asp_lblNativeLicensePackageName");
            asp_lblLicensePackageIDHeader.Text
                = resourceManager.GetL10nString("NativeLicensePackageInfo_asp_lblNativeLicensePackageID");
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceOutString());
        }
        #endregion

        #region LicensePackageInfo

        /// <summary>
        /// LicensePackageInfo
        /// </summary>
        private LicensePackage LicensePackageInfo
        {
            // The getter never yields null. If the key is missing or holds another type, a new
            // empty LicensePackage is returned instead, so callers get blank labels rather than an
            // exception.
            get
            {
                LicensePackage licensePackageInfo = new LicensePackage();

                // The type check makes a foreign value under the same key fall back to the empty
                // package rather than fail the cast.
                if (ViewState[Constants_LicenseInfoCtrl.viewstate_LicensePackageInfo] != null
                    && ViewState[Constants_LicenseInfoCtrl.viewstate_LicensePackageInfo] is LicensePackage)
                {
                    licensePackageInfo = (LicensePackage)ViewState[Constants_LicenseInfoCtrl.viewstate_LicensePackageInfo];
                }
                return licensePackageInfo;
            }

            set
            {
                // Whatever is stored here must be serializable for view state to carry it to the
                // next postback.
                ViewState[Constants_LicenseInfoCtrl.viewstate_LicensePackageInfo] = value;
            }
        }
        #endregion

        #region SetLicensePackageInfo
        /// <summary>
        /// Set license package info
        /// </summary>
        /// <param name="i_licPackageinfo">license package info</param>
        public void SetLicensePackageInfo(LicensePackage i_licPackageinfo)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceInString());
            try
            {
                // A null argument is ignored, so the package already held in view state stays in
                // place; this method cannot clear it.
                if (i_licPackageinfo != null)
                {
                    this.LicensePackageInfo = i_licPackageinfo;
                }
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                // Unlike Page_Load, errors here go back to the caller, which decides how to report
                // them.
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceOutString());
            }
        }
        #endregion

        #region setDisplayLicensePackageInfo
        /// <summary>
        /// Show license package information
        /// </summary>
        private void setDisplayLicensePackageInfo()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceInString());
            try
            {
                LicensePackage LicPackageInfo = LicensePackageInfo;
                if (LicPackageInfo != null)
                {
                    //license package name
                    asp_lblLicensePackageName.Text = DamUIUtility.HtmlEncode(LicPackageInfo.LicPackageName);
                    //license package id
                    asp_lblLicensePackageID.Text = DamUIUtility.HtmlEncode(LicPackageInfo.PackageID);
                }
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceOutString());
            }
        }
        #endregion

        #region gridViewSetting
        /// <summary>
        /// gridViewSetting
        /// </summary> 
        private void gridViewSetting()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceInString());
            try
            {
                //Create column to display
                List<MsControl.dt_LicenseColumn> columns = new List<MsControl.dt_LicenseColumn>();
                // The column list is rebuilt on every pre-render and holds just these two columns,
                // so any other columns the child list supports stay hidden.
                columns.Add(MsControl.dt_LicenseColumn.LicenseName);
                columns.Add(MsControl.dt_LicenseColumn.TargetDeviceNumber);

                //Set column to display
                PackageTargetLicenseList.VisibleColumnList = columns;

                LicensePackage LicPackageInfo = LicensePackageInfo;
                // If the package has no licenses, VisibleNativeLicenseList is not assigned, so the
                // child list keeps whatever value it already held. A package with a null or
                // zero-count LicenseList therefore does not reset the grid.
                if ((LicPackageInfo != null)
                    && (LicPackageInfo.LicenseList != null)
                    && (LicPackageInfo.LicenseList.Count > 0))
                {
                    //Set license list to grid view
                    PackageTargetLicenseList.VisibleNativeLicenseList = LicPackageInfo.LicenseList;
                }
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                // Errors here are handled locally instead of rethrown. OnPreRender's catch
                // therefore never sees a grid failure, and base.OnPreRender still runs afterwards.
                this.RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceOutString());
            }
        }
        #endregion
        #endregion

        #region Private procedure
        /// <summary>
        /// Redirect to error display page
        /// </summary>
        /// <param name="i_message">Error message</param>
        /// <param name="i_isWriteSystemLog">Flag to write system log information</param>
        /// <param name="i_ex">ExceptionInfo</param>
        private void RedirectErrorPage(string i_message, bool i_isWriteSystemLog, Exception i_ex)
        {
            // If the hosting page does not implement IPageChange, this only writes the trace lines
            // and returns, and the calling method carries on.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceInString());
            // call page process.
            if (this.Page is DamUiLibrary.Utility.IPageChange)
            {
                ((DamUiLibrary.Utility.IPageChange)this.Page).ChangeErrorPage(
                    i_message
                    , i_isWriteSystemLog
                    , i_ex);
            }
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceOutString());
        }
        #endregion

        #region variable
        /// <summary>
        /// The static readonly field is created once per application domain and shared by every
        /// instance of the control across all requests.
        /// </summary>
        private static readonly L10nAssist.ResourceManagerAdapter m_resourceManager = 
            new L10nAssist.ResourceManagerAdapter("Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Resource.L10nResource", "Cmcp.Dam.Resource");

        /// <summary>
        /// This exposes the shared adapter through the IL10nResourceManager interface, so
        /// initSetting looks strings up by key without touching the concrete type.
        /// </summary>
        private L10nAssist.IL10nResourceManager resourceManager
        {
            get { return m_resourceManager; }
        }
        #endregion
    }
}
