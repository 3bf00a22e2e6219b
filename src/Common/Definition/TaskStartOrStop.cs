namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition
{
    /// <summary>
    /// アプリケーション起動・停止タイプ
    /// </summary>
    [System.Serializable]
    public enum TaskStartOrStop
    {
        /// <summary>
        /// 起動
        /// </summary>
        Start = 0,

        /// <summary>
        /// 停止
        /// </summary>
        Stop = 1,

        /// <summary>
        /// 不正な値
        /// </summary>
        Unknown = 9
    }
}
