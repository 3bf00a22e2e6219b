namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition
{
    /// <summary>
    /// タスクログ結果定義クラス
    /// </summary>
    public enum TaskLogResult :uint 
    {
        ///<summary>
        ///実行中
        ///</summary>
        RUN = 0,

        ///<summary>
        ///失敗
        ///</summary>
        NG = 1,

        ///<summary>
        /// 成功
        ///</summary>
        OK = 2,

        ///<summary>
        /// キャンセル
        ///</summary>
        CANCEL = 3,

        ///<summary>
        /// 不明
        ///</summary>
        Unknown = 9
    }
}
