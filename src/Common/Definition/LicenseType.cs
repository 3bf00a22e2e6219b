namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition
{
    /// <summary>
    /// ライセンスタイプ定義クラス
    /// </summary>
    public enum LicenseType
    {
        /// <summary>
        /// なし
        /// </summary>
        None = 0,
        /// <summary>
        /// アプリケーション
        /// </summary>
        Application = 1,
        /// <summary>
        /// ネイティブ
        /// </summary>
        Native = 2
    }
}
