namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition
{
    /// <summary>
    ///FileAccessの内部状態
    /// </summary>    
    public enum FileAccessState
    {
        /// <summary>
        /// None is 0, the default of an uninitialised field. It means no state has been set yet,
        /// which is distinct from Success = 1.
        /// </summary>
        None,
        Success,    //  成功
        BadValue,   //  値がおかしい
        Terminate,  //  プラグイン内部の実行中止状態
        InvalidParameter, //  パラメタ異常
        InvalidData,      //  不正なデータ (プラグイン内部の要因)
        InvalidFile,      //  読み込み不可ファイル
        UIXml,            //  UI情報XML
        SameData,         //  再登録データ
        OverFull,         //  オーバーフロー
        InvalidPasscode,  //  不正なパスコード
        NoTarget,         //  ターゲットなし
        NoAccessPrivilege,//  アクセス権なし
        DB,               //  DB関連エラー
        General           //  その他
    }
}
