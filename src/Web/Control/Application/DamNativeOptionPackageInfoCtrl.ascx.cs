/*
 * Shows a native option package's name and the localized names of the native applications it
 * targets, inside a user control. On the first, non-postback load, Page_Load fills the three
 * header captions from the UI resource adapter. SetNativePackageInfo then writes the encoded
 * package name and adds one label per target application to a table cell, using a second resource
 * adapter for the application names. Both adapters are static, so every instance of the control
 * shares them. An error in Page_Load is handed to the host page's error handling, while an error
 * in SetNativePackageInfo is traced and rethrown to the caller.
 */
namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Control.Application {
    using Selnevel.ManagementConsole.L10nAssist;
    using Selnevel.ManagementConsole.Plugin.Common.Srvc;
    using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
    using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants;
    using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.UILogic;
    using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Utility;
    using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
    using Selnevel.ManagementConsole.WebPage.Resource;
    using System;
    using System.Collections.Generic;
    using System.Web;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    
    
    /// <summary>
    /// The protected control fields are bound by ASP.NET to the markup controls that have the same
    /// IDs.
    /// </summary>
    public class DamNativeOptionPackageInfoCtrl : System.Web.UI.UserControl {
        
        protected System.Web.UI.WebControls.Label asp_lblSubTitle;
        
        protected System.Web.UI.WebControls.Label asp_lblNativePackageNameHeader;
        
        protected System.Web.UI.WebControls.Label asp_lblNativePackageName;
        
        protected System.Web.UI.WebControls.Label asp_lblTargetNativeHeader;
        
        protected System.Web.UI.HtmlControls.HtmlTableCell asp_tdNativeAppList;
        
        protected System.Web.UI.HtmlControls.HtmlTable asp_tblNativePackageInfoTable;
        
        /// <summary>
        /// The request's profile is cast to DefaultProfile, so a profile of another type throws
        /// InvalidCastException here.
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
        
        /// <summary>
        /// This adapter is created once per application domain and supplies the captions for the
        /// header labels.
        /// </summary>
        private static global::Selnevel.ManagementConsole.L10nAssist.ResourceManagerAdapter m_resourceManager = new global::Selnevel.ManagementConsole.L10nAssist.ResourceManagerAdapter("Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Resource.L10nResource" +
                "", "Cmcp.Dam.Resource");
        
        /// <summary>
        /// This adapter is keyed by NativeApplication.ApplicationName, so each application's
        /// display name comes from this resource set rather than from the data layer.
        /// </summary>
        private static global::Selnevel.ManagementConsole.L10nAssist.ResourceManagerAdapter m_iROptionResourceManager = new global::Selnevel.ManagementConsole.L10nAssist.ResourceManagerAdapter("Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.iROptResource.L10nResource" +
                "", "Cmcp.Dam.iROptResource");
        
        private IL10nResourceManager resourceManager {
            get {
                return m_resourceManager;
            }
        }
        
        private IL10nResourceManager iROptionResourceManager {
            get {
                return m_iROptionResourceManager;
            }
        }
        
        /// <summary>
        /// Sets only the header captions. Because this runs on first load alone, postbacks keep
        /// whatever text the labels restore from view state.
        /// </summary>
        private void initSetting() {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceInString());
            
            this.asp_lblSubTitle.Text = resourceManager.GetL10nString("ApplicationNativePackageInformation_asp_lblNativePackageInfoTitle");
            this.asp_lblNativePackageNameHeader.Text = resourceManager.GetL10nString("ApplicationNativePackageInformation_asp_lblNativePackageName");
            this.asp_lblTargetNativeHeader.Text = resourceManager.GetL10nString("ApplicationNativePackageInformation_asp_lblTargetApplicationName");
            
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceOutString());
        }
        
        protected override void OnInit(System.EventArgs e) {
            // Tracing starts here, and OnInit runs before Page_Load, so Page_Load's trace calls
            // come after this one.
            SrvcTrace.TraceStart(typeof(DamNativeOptionPackageInfoCtrl), InfoXMLFilePath.INFOMATION_XML_FILE_NAME);
        }
        
        protected void Page_Load(object sender, System.EventArgs e) {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceInString());
            
            try {
                // Captions are set only on the initial GET. A postback skips them.
                if ((false == this.Page.IsPostBack)) {
                    this.initSetting();
                }
            }
            catch (Exception ex) {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                // Passing true asks the page to also write a system log. If the page lacks
                // IPageChange, the exception is only traced.
                this.RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            finally {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceOutString());
            }
        }
        
        /// <summary>
        /// A null argument leaves the control unchanged. With a bare throw, the exception reaches
        /// the caller with its original stack trace.
        /// </summary>
        public void SetNativePackageInfo(TargetPackageInfo i_nativePackageinfo) {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceInString());
            
            try {
                if ((null != i_nativePackageinfo)) {
                    this.setDisplayNativePackageInfo(i_nativePackageinfo);
                }
            }
            catch (Exception ex) {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                throw;
            }
            finally {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceOutString());
            }
        }
        
        /// <summary>
        /// An empty or null PackageName also shows nothing. For example, a package with name ""
        /// never queries ApplicationLogic.
        /// </summary>
        private void setDisplayNativePackageInfo(TargetPackageInfo i_nativePackageinfo) {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceInString());
            
            if (((null != i_nativePackageinfo)
                        && (false == string.IsNullOrEmpty(i_nativePackageinfo.PackageName)))) {
                string packageName = i_nativePackageinfo.PackageName;
                // A Label writes its Text into the HTML unencoded, so the name is encoded first.
                this.asp_lblNativePackageName.Text = DamUIUtility.HtmlEncode(packageName);
                
                ApplicationLogic appLogic = new ApplicationLogic();
                // The target applications are looked up on each call. A null or empty list leaves
                // the cell empty while the name label stays filled.
                List<NativeApplication> nativeApplicationList = appLogic.GetNativeList(packageName);
                if (((null != nativeApplicationList)
                            && (0 < nativeApplicationList.Count))) {
                    foreach (NativeApplication nativeApp in nativeApplicationList) {
                        if ((null != nativeApp)) {
                            Label lblNativeAppResource = new Label();
                            // The application name acts as the resource key. The localized result
                            // is then HTML-encoded before display.
                            string l10nNativeApp = iROptionResourceManager.GetL10nString(nativeApp.ApplicationName);
                            lblNativeAppResource.Text = DamUIUtility.HtmlEncode(l10nNativeApp);
                            lblNativeAppResource.CssClass = Constants_Common.css_One_item;
                            // An empty label follows each application entry, so the cell holds two
                            // child controls per application.
                            Label lblSeparator = new Label();
                            // Dynamically added labels are not recreated on postback. The list
                            // therefore shows only on requests where SetNativePackageInfo is
                            // called.
                            this.asp_tdNativeAppList.Controls.Add(lblNativeAppResource);
                            this.asp_tdNativeAppList.Controls.Add(lblSeparator);
                        }
                    }
                }
            }
            
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceOutString());
        }
        
        private void RedirectErrorPage(string i_message, bool i_isWriteSystemLog, System.Exception i_ex) {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceInString());
            
            // When the page does not implement IPageChange, this method does nothing except trace
            // entry and exit.
            if ((this.Page is IPageChange)) {
                ((IPageChange)(this.Page)).ChangeErrorPage(i_message, i_isWriteSystemLog, i_ex);
            }
            
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceOutString());
        }
    }
}
