namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition
{
    /// <summary>
    /// 設定データ登録結果定義クラス
    /// </summary>
    public sealed class SettingDataRegisterResult
    {
        /// <summary>
        /// Holds only static members. Zero means success and every failure is a distinct negative
        /// value from -1 to -5.
        /// </summary>
        private SettingDataRegisterResult()
        { }

        /// <summary>
        /// 成功
        /// </summary>
        public static readonly long Success = (long)(0);             //  成功

        /// <summary>
        /// アプリが存在しない
        /// </summary>
        public static readonly long NoApplication = (long)(-1);      //  アプリが存在しない

        /// <summary>
        /// 登録データ名称が登録済み
        /// </summary>
        public static readonly long ExistSameName = (long)(-2);      //  登録データ名称が登録済み

        /// <summary>
        /// データが存在しない
        /// </summary>
        public static readonly long NoData = (long)(-3);             //  データが存在しない

        /// <summary>
        /// その他のエラー
        /// </summary>
        public static readonly long Others = (long)(-4);             //  その他のエラー

        /// <summary>
        /// データ数上限超過
        /// </summary>
        public static readonly long OverLimit = (long)(-5);          //  データ数上限超過
    }
}
