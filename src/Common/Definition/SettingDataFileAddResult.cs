namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition
{
    /// <summary>
    /// 設定データを登録処理の結果
    /// </summary>
    public enum SettingDataFileAddResult
    {
        /// <summary>
        /// The members are implicit, numbered 0 to 7 in declaration order. Reordering them changes
        /// any stored or transmitted value.
        /// </summary>
        Success,
        /// <summary>
        /// アプリケーションが存在しない場合
        /// </summary>
        AppNotExists,
        /// <summary>
        /// 指定された設定情報ファイルが存在しない場合
        /// </summary>
        SettingDataFileNotExists,
        /// <summary>
        /// 登録対象のアプリケーションに設定情報ファイルが既に登録されている場合
        /// </summary>
        AppHavedSettingDataFile,
        /// <summary>
        /// 設定データ情報のXMLファイルが取得できないまたは壊れている
        /// </summary>
        InvalidFileError,
        /// <summary>
        /// ファイル保存エラー
        /// </summary>
        SaveFileError,
        /// <summary>
        /// その他のエラーの場合
        /// </summary>
        OtherError,
        /// <summary>
        /// 選択したアプリがnoDataの時
        /// </summary>
        SelectedAppNoData,
        /// <summary>
        /// サービス例外の場合
        /// </summary>
        SRVCEXCEPTION
    }
}
