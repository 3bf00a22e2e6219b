/* Machine generated code. */
 
        namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Control.Device {
    using System.Runtime.CompilerServices;
    using System.Web;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    using Framework.UI.PluginUiControl.DialogHelper;
    using Framework.UI.PluginUiControl.ToolBar;
    using Framework.UI.PluginUiControl.PagingNavigator;
    using Selnevel.ManagementConsole.Plugin.Common.Srvc;
    using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.Control;
    using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.ListForm;
    using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.UILogic;
    using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Filter;
    using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants;
    using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
    using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
    using System.Data.SqlClient;
    using Selnevel.ManagementConsole.WebPage.Resource;
    using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Utility;
    using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common;
        
    public partial class DamWLSAuthDeviceListCtrl : System.Web.UI.UserControl {
        
        /// <summary> asp_lblFilterTitle control. </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
        protected global::System.Web.UI.WebControls.Label asp_lblFilterTitle;
        
        /// <summary> asp_drpFilterSelect control. </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
        protected global::System.Web.UI.WebControls.DropDownList asp_drpFilterSelect;
        
        /// <summary> asp_lnbSimpleInput control. </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
        protected global::System.Web.UI.WebControls.LinkButton asp_lnbSimpleInput;
        
        /// <summary> asp_imgFilterApply control. </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
        protected global::System.Web.UI.WebControls.Image asp_imgFilterApply;
        
        /// <summary> asp_lblFilterApply control. </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
        protected global::System.Web.UI.WebControls.Label asp_lblFilterApply;
        
        /// <summary> asp_lnbFilterApply control. </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
        protected global::System.Web.UI.WebControls.LinkButton asp_lnbFilterApply;
        
        /// <summary> asp_lblFilterDevName control. </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
        protected global::System.Web.UI.WebControls.Label asp_lblFilterDevName;
        
        /// <summary> asp_txtFilterDevName control. </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
        protected global::System.Web.UI.WebControls.TextBox asp_txtFilterDevName;
        
        /// <summary> asp_lblFilterLocation control. </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
        protected global::System.Web.UI.WebControls.Label asp_lblFilterLocation;
        
        /// <summary> asp_txtFilterLocation control. </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
        protected global::System.Web.UI.WebControls.TextBox asp_txtFilterLocation;
        
        /// <summary> asp_lblFilterIpv4 control. </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
        protected global::System.Web.UI.WebControls.Label asp_lblFilterIpv4;
        
        /// <summary> asp_txtFilterIpv4 control. </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
        protected global::System.Web.UI.WebControls.TextBox asp_txtFilterIpv4;
        
        /// <summary> asp_lblFilterIpv6 control. </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
        protected global::System.Web.UI.WebControls.Label asp_lblFilterIpv6;
        
        /// <summary> asp_txtFilterIpv6 control. </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
        protected global::System.Web.UI.WebControls.TextBox asp_txtFilterIpv6;
        
        /// <summary> asp_lblFilterAuthType control. </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
        protected global::System.Web.UI.WebControls.Label asp_lblFilterAuthType;
        
        /// <summary> asp_drpFilterAuthType control. </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
        protected global::System.Web.UI.WebControls.DropDownList asp_drpFilterAuthType;
        
        /// <summary> ViewFilter control. </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl ViewFilter;
        
        /// <summary> asp_lblWlsAuthDeviceListTitle control. </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
        protected global::System.Web.UI.WebControls.Label asp_lblWlsAuthDeviceListTitle;
        
        /// <summary> asp_imgFilterState control. </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
        protected global::System.Web.UI.WebControls.Image asp_imgFilterState;
        
        /// <summary> asp_lblApplyTitle control. </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
        protected global::System.Web.UI.WebControls.Label asp_lblApplyTitle;
        
        /// <summary> asp_lblApplyFilterName control. </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
        protected global::System.Web.UI.WebControls.Label asp_lblApplyFilterName;
        
        /// <summary> asp_lnbFilterCancel control. </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
        protected global::System.Web.UI.WebControls.LinkButton asp_lnbFilterCancel;
        
        /// <summary> asp_pnlFilterSummary control. </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
        protected global::System.Web.UI.WebControls.Panel asp_pnlFilterSummary;
        
        /// <summary> asp_toolBar control. </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
        protected global::Selnevel.ManagementConsole.Framework.UI.PluginUiControl.ToolBar.ToolBar asp_toolBar;
        
        /// <summary> asp_upperPagingNavigator control. </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
        protected global::Selnevel.ManagementConsole.Framework.UI.PluginUiControl.PagingNavigator.PagingNavigator asp_upperPagingNavigator;
        
        /// <summary> asp_grvWlsAuthDeviceList control. </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
        protected global::System.Web.UI.WebControls.GridView asp_grvWlsAuthDeviceList;
        
        /// <summary> asp_imgDeviceListTop control. </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
        protected global::System.Web.UI.WebControls.Image asp_imgDeviceListTop;
        
        /// <summary> asp_lowerPagingNavigator control. </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
        protected global::Selnevel.ManagementConsole.Framework.UI.PluginUiControl.PagingNavigator.PagingNavigator asp_lowerPagingNavigator;
        
        /// <summary> asp_litJScript control. </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
        protected global::System.Web.UI.WebControls.Literal asp_litJScript;

}

}
