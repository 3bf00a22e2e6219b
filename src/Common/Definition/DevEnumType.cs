namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition
{
    /// <summary>
    /// デバイスの取得区分
    /// </summary>
    public enum DevEnumType
    {
        /// <summary>
        /// グループごと（ネスト端末を含む）
        /// </summary>
        ByGroup = 0,
        /// <summary>
        /// グループ分け以外
        /// </summary>
        NonGroup = 1,
        /// <summary>
        /// インストールされているデバイスのみ
        /// </summary>
        InstalledDev = 2,
        /// <summary>
        /// 全てのデバイス
        /// </summary>
        AllDev = 3,
        /// <summary>
        /// 不正な区分
        /// </summary>
        Unknown = 9
    }
}
