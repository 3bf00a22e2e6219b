namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition
{
    /// <summary>
    /// タスク種別
    /// </summary>
    public enum TaskType
    {
        /// <summary>
        /// 不明
        /// </summary>
        Unknown = 0,
        /// <summary>
        /// アプリケーション情報取得
        /// </summary>
        GetAppInfo = 1,
        /// <summary>
        /// アプリケーションインストール
        /// </summary>
        InstallApp = 2,
        /// <summary>
        /// アプリケーションアンインストール
        /// </summary>
        UninstallApp = 3,
        /// <summary>
        /// ライセンス更新
        /// </summary>
        UpdateLicense = 4,
        /// <summary>
        /// アプリケーション起動
        /// </summary>
        StartApp = 5,
        /// <summary>
        /// アプリケーション停止
        /// </summary>
        StopApp = 6,
        /// <summary>
        /// ネイティブインストール
        /// </summary>
        NativeInstall = 7,
        /// <summary>
        /// 設定配信
        /// </summary>
        DistributeSetting = 8,
        /// <summary>
        /// 設定削除
        /// </summary>
        DeleteSetting = 9,
        /// <summary>
        /// バックアップ取得
        /// </summary>
        RetrieveBackup = 10
    }
}
