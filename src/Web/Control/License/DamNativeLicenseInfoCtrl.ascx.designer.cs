#pragma warning disable 1591

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Control.License {
    using System.Web;
    using System.Web.Profile;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    
    
    /// <summary>
    ///DamNativeLicenseInfoCtrl の派生クラスです。
    ///</summary>
    public partial class DamNativeLicenseInfoCtrl {
        
        /// <summary>
        /// These fields are bound by ID to the controls declared in the control's markup, so
        /// renaming a field without renaming the markup ID leaves it null at run time.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label asp_lblErrorMessage;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl div_errorMessage;
        protected global::System.Web.UI.WebControls.Label asp_lbltableTitle;
        protected global::System.Web.UI.WebControls.Label asp_lblNativeLicenseNameHeader;
        protected global::System.Web.UI.WebControls.Label asp_lblNativeLicenseName;
        protected global::System.Web.UI.WebControls.Label asp_lblNativeLicenseIDHeader;
        protected global::System.Web.UI.WebControls.Label asp_lblNativeLicenseID;
        protected global::System.Web.UI.WebControls.Label asp_lblNativeApplicationNameHeader;
        protected global::System.Web.UI.HtmlControls.HtmlTableCell td_appList;
        protected global::System.Web.UI.WebControls.Label asp_lblTargetDeviceHeader;
        protected global::System.Web.UI.WebControls.Label asp_lblTargetDevice;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow targetdev;
        protected global::System.Web.UI.HtmlControls.HtmlTable asp_tblLicenseInfoTable;
        
        /// <summary>
        ///LicenseTargetDeviceCtrl コントロールです。
        ///</summary>
        protected global::Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Control.Device.DamLicenseTargetDeviceCtrl LicenseTargetDeviceCtrl;
        
        /// <summary>
        ///Profile プロパティです。
        ///</summary>
        protected DefaultProfile Profile {
            get {
                // The cast throws InvalidCastException if the configured profile is not a
                // DefaultProfile.
                return ((DefaultProfile)(this.Context.Profile));
            }
        }

        /// <summary>
        ///ApplicationInstance プロパティです。
        ///</summary>
        protected global::System.Web.HttpApplication ApplicationInstance {
            get {
                // This returns the HttpApplication serving the current request, so it is valid
                // only while a request is being processed.
                return this.Context.ApplicationInstance;
            }
        }
    }
}
