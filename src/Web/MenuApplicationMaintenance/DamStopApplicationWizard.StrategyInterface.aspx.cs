/*
 * Contract for one step of the stop-application wizard: an implementation is handed the wizard
 * page in each hook, and exposes that step's view index, title, guidance, step number and help ID.
 */
namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.MenuApplicationMaintenance
{
    internal interface IStopAppWizardStrategy
    {
        #region Methodss

        /// <summary>
        /// The wizard is passed in on each call, so an implementation works on the page it is given
        /// rather than on one it holds.
        /// </summary>
        void InitializeOperationBar(DamStopApplicationWizard i_wizard);


        void OnLoad(DamStopApplicationWizard i_wizard, bool i_active);


        void OnPreRender(DamStopApplicationWizard i_wizard, bool i_active);

        #endregion Methodss

        #region Properties
        /// <summary>ビューのインデックス。</summary>
        /// <value>ビューのインデックス。</value>
        int ViewIndex { get;}
        string Title { get;}
        string Guidance { get;}
        /// <summary>ステップ。</summary>
        /// <value>ステップ。</value>
        int Step { get;}
        /// <summary>ヘルプID。</summary>
        /// <value>ヘルプID。</value>
        string HelpId { get;} 

        #endregion Properties
    }
}
