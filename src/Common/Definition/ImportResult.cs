namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition
{
    /// <summary>
    /// インポート結果
    /// </summary>
    public enum ImportResult
    {
        /// <summary>
        /// 成功
        /// </summary>
        Success = 0,
        /// <summary>
        /// 登録済み
        /// </summary>
        AlreadyExisted = 1,
        /// <summary>
        /// 不正な種類
        /// </summary>
        InvalidKind = 2,
        /// <summary>
        /// NonManifest
        /// </summary>
        NonManifest = 3,
        /// <summary>
        /// AddDataEmpty
        /// </summary>
        AddDataEmpty = 4,
        /// <summary>
        /// OverMaxCount
        /// </summary>
        OverMaxCount = 5,
        /// <summary>
        /// 残り件数なし
        /// </summary>
        ZeroRemain = 6,
        /// <summary>
        /// 同名ファイルあり
        /// </summary>
        ExistFileName = 7,
        /// <summary>
        /// その他のエラー
        /// </summary>
        Other = 8,
        /// <summary>
        /// ZIP内の一部でエラー
        /// </summary>
        PartErrorInZip = 9,
        /// <summary>
        /// FileTypeError
        /// </summary>
        FileTypeError = 10
    }
}
