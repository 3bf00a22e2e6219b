namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition
{
    /// <summary>
    /// UI設定情報XMLをインポートした時の結果
    /// </summary>
    public enum UiXmlImportResult
    {
        /// <summary>
        /// 成功
        /// </summary>
        Success,
        /// <summary>
        /// 登録対象のアプリケーションにUI設定情報が紐づけされていない場合
        /// </summary>
        OtherError,
        /// <summary>
        /// 指定したアプリケーションがMMに存在しない場合
        /// </summary>
        AppIdNotExists,
        /// <summary>
        /// ファイル保存エラー
        /// </summary>
        SaveFileError,
        /// <summary>
        /// XMLデータのDataSet化失敗
        /// </summary>
        SerializeError,
        /// <summary>
        /// その他のエラーの場合
        /// </summary>
        InvalidFileError
    }
}
