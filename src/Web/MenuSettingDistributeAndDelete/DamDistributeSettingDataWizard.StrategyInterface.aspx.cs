/*
 * Defines the contract for one step of the distribute-settings wizard: supplying its view index,
 * title, guidance, step number and help id, and hooking operation-bar setup, load and pre-render.
 * Warning 1591, missing XML comments, is suppressed throughout.
 */
#pragma warning disable 1591

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.MenuSettingDistributeAndDelete {
    
    internal interface IDistSettingWizardStrategy {
        
        void InitializeOperationBar(DamDistributeSettingDataWizard i_wizard);
        
        /// <summary>
        /// Each hook receives the wizard and a flag for whether this strategy is active.
        /// </summary>
        void OnLoad(DamDistributeSettingDataWizard i_wizard, bool i_active);
        
        void OnPreRender(DamDistributeSettingDataWizard i_wizard, bool i_active);
        
        int ViewIndex {
            get;
        }
        
        string Title {
            get;
        }
        
        string Guidance {
            get;
        }
        
        int Step {
            get;
        }
        
        string HelpId {
            get;
        }
    }
}
#pragma warning restore 1591
