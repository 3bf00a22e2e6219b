namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition
{
    /// <summary>
    /// 設定情報xmlのタイプ
    /// </summary>
    public enum SettingXMLType
    {
        /// <summary>
        /// アプリ機能情報
        /// </summary>
        ConfigurationUI = 0,

        /// <summary>
        /// ユーザー環境情報
        /// </summary>
        PreferenceUI = 1
    }
}
