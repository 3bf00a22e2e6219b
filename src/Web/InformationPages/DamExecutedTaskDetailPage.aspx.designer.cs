namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.InformationPages {
    
    
    public partial class DamExecutedTaskDetailPage : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState, Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Utility.IPageChange {
        
        /// <summary>
        /// Designer half of the page: one field per server control declared in the markup, bound by
        /// ID at parse time, so renaming a field without its control ID leaves it null.
        /// </summary>
        protected Selnevel.ManagementConsole.Framework.UI.PluginUiControl.OperationBar.TopOperationBar asp_topOperationBar;
        
        protected Selnevel.ManagementConsole.WebPage.Component.TaskSettingsComponent.ExecutedTaskSettings asp_executedTaskSettings;
        
        protected System.Web.UI.WebControls.Label asp_lblResultStatusTitle;
        
        protected Selnevel.ManagementConsole.Framework.UI.PluginUiControl.PagingNavigator.PagingNavigator asp_upperPagingNavigator;
        
        protected System.Web.UI.WebControls.GridView asp_grvResultDetailList;
        
        protected System.Web.UI.WebControls.Image asp_imgListTop;
        
        protected Selnevel.ManagementConsole.Framework.UI.PluginUiControl.PagingNavigator.PagingNavigator asp_lowerPagingNavigator;
        
        protected System.Web.UI.HtmlControls.HtmlGenericControl divGridview;
        
        protected Selnevel.ManagementConsole.Framework.UI.PluginUiControl.OperationBar.BottomOperationBar asp_bottomOperationBar;
        
        /// <summary>
        /// Hides the base Profile to expose the site's typed profile; the cast fails if the context
        /// profile is of another type.
        /// </summary>
        protected new System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Hides the base member so the page sees the running HttpApplication of this request.
        /// </summary>
        protected new System.Web.HttpApplication ApplicationInstance {
            get {
                return this.Context.ApplicationInstance;
            }
        }
    }
}
