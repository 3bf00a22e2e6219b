
namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.MenuApplicationMaintenance
{
    /// <summary>打開應用程式精靈中不同的邏輯策略。</summary>
    internal interface IStartAppWizardStrategy
    {
        /// <summary>初期化 OperationBar。</summary>
        /// <param name="i_wizard">打開應用程式精靈。</param>
        void InitializeOperationBar(DamStartApplicationWizard i_wizard);

        /// <summary>實施 Page load 中的 Page_Load 事件。</summary>
        /// <param name="i_wizard">打開應用程式精靈。</param>
        /// <param name="i_active">代表 Wizard 的目前的 step。</param>
        void OnLoad(DamStartApplicationWizard i_wizard, bool i_active);

        /// <summary>實施 Page load 中的 Page_PreRender 事件。</summary>
        /// <param name="i_wizard">打開應用程式精靈。</param>
        /// <param name="i_active">代表 Wizard 的目前的 step。</param>
        void OnPreRender(DamStartApplicationWizard i_wizard, bool i_active);

        /// <summary>各 StartApplicationManagement的主要 Index。</summary>
        int ViewIndex { get; }

        /// <summary>StartApplicationManagement 視窗上面顯示的 Title 文字。</summary>
        string Title { get; }

        /// <summary>StartApplicationManagement 視窗上面顯示的 Guidance 文字。</summary>
        string Guidance { get; }

        /// <summary>此視窗的步驟。</summary>
        int Step { get; }

        /// <summary>此視窗的 HelpId。</summary>
        string HelpId { get; }
    }
}
