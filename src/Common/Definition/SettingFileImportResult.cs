namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition
{
    /// <summary>
    /// 「設定情報エクスポート」画面において、ファイルをインポートした時の結果
    /// </summary>
    public enum SettingFileImportResult
    {
        /// <summary>
        /// 成功
        /// </summary>
        Success = 0,
        /// <summary>
        /// 不正なデータです。
        /// </summary>
        InvalidDataError = 1,
        /// <summary>
        /// ファイルを読み込めません。
        /// </summary>
        InvalidFileError = 2,
        /// <summary>
        /// 異なるアプリケーションのファイルです。
        /// </summary>
        DifferentApplicationError = 3,
        /// <summary>
        /// 暗号化エラー
        /// </summary>
        DecriptError = 4,
        /// <summary>
        /// その他のエラー
        /// </summary>
        OtherError = 5
    }
}
