namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition
{
    /// <summary>
    /// アプリケーション情報の認証タイプ定義クラス
    /// </summary>
    public enum AuthKind
    {
        /// <summary>
        /// Sms
        /// </summary>
        Sms = 1,

        /// <summary>
        /// Wls
        /// </summary>
        Wls = 2,

        /// <summary>
        /// 画面IDが'AP220'以外
        /// </summary>
        Unknown = 0
    }
}
