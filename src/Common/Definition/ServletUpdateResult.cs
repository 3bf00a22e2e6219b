namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition
{
    /// <summary>
    /// ServletUpdateの結果
    /// </summary>
    public enum ServletUpdateResult
    {
        /// <summary>
        /// The members are implicit, so Success = 0, AppNotExists = 1 and OtherError = 2.
        /// </summary>
        Success,
        /// <summary>
        /// アプリケーションが存在しない場合
        /// </summary>
        AppNotExists,
        /// <summary>
        /// その他のエラーの場合
        /// </summary>
        OtherError
    }
}
