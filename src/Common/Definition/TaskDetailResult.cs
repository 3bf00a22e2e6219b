namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition
{

    /// <summary>
    /// タスク詳細結果の定数を保持する
    /// </summary>
    /// <remarks>
    /// タスク詳細の結果の定数を保持している。
    /// ※バグ修正をを行ったため、「Unknown」は「Others」となった。
    /// </remarks>
    public enum TaskDetailResult
    {
        ///<summary>
        /// Succeeded/成功    = 0
        ///</summary>
        Succeeded = 0,

        ///<summary>
        /// Canceled/取消 = 1
        ///</summary>
        Canceled = 1,

        /// <summary>
        /// Service error/リモーティングエラー = 2
        /// </summary>
        Remoting = 2,

        //Database error/データベースエラー = 3
        DB = 3,

        //Network error/ネットワークエラー = 4
        Network = 4,

        //Credential error/クレデンシャルエラー = 5
        Credential = 5,

        //Device error/デバイスエラー = 6
        Device = 6,

        ///<summary>
        /// Thread pool timeout/スレッドプールエラー = 7
        ///</summary>
        ThreadPool = 7,

        ///<summary>
        /// File error/ファイルエラー = 8
        ///</summary>
        File = 8,

        ///<summary>
        /// Others = 9
        ///</summary>
        Others = 9,

        /// <summary>
        /// Unknown shares the value 9 with Others. The two compare equal, and converting 9 to a
        /// name can give either one.
        /// </summary>
        Unknown = 9 // Unknown/不明 = 9
    }
}
