namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL
{
    /// <summary>
    /// The members are implicit, numbered 0 to 5 in order, with Ok = 0. New members must go at the
    /// end to keep the existing values.
    /// </summary>
    public enum Status
    {
        /// <summary>
        /// 正常終了
        /// </summary>
        Ok,
        /// <summary>
        /// IN引数チェックNGの場合のエラー
        /// </summary>
        InvalidParameterError,
        /// <summary>
        /// メモリ確保失敗の場合のエラー
        /// </summary>
        OutOfMemoryError,
        /// <summary>
        /// データベースが動作していないの場合のエラー
        /// </summary>
        DataBaseError,
        /// <summary>
        /// Nullポインタ参照の場合のエラー
        /// </summary>
        NullReferenceError,
        /// <summary>
        /// その他エラー
        /// </summary>
        GeneralError
    }
}
