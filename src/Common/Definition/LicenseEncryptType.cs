namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition
{
    /// <summary>
    /// ライセンス暗号化フラグタイプ定義クラス
    /// </summary>
    public enum LicenseEncryptType
    {
        /// <summary>
        /// なし
        /// </summary>
        None = 0, 
        /// <summary>
        /// 重暗号化
        /// </summary>
        Critical = 1,
        /// <summary>
        /// 軽暗号化
        /// </summary>
        Non_Critical = 2,
        /// <summary>
        /// 重・軽両方
        /// </summary>
        Hybrid = 4
    }
}
