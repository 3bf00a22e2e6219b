namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition
{
    /// <summary>
    /// 対象デバイスタイプ定義クラス
    /// </summary>
    public enum DeviceTargetType
    {
        /// <summary>
        /// None
        /// </summary>
        None = 0x0,
        /// <summary>
        /// The values are single bits, so device types can be combined with OR. None = 0 means no
        /// target.
        /// </summary>
        WLS = 0x1,
        Eagle = 0x2,
        LEA = 0x4,
        /// <summary>
        /// All device types
        /// </summary>
        All = WLS | Eagle | LEA
    }
}
