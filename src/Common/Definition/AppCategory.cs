namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition
{

    /// <summary>
    /// アプリケーション機能種類
    /// </summary>
    /// <remarks>
    /// 保持する定数は以下の通り
    ///  Meap ：Meap アプリケーション
    ///    通常アプリケーション
    ///  Native : Native アプリケーション
    ///    特定アプリケーション 「Copy」「Fax」「Scan」「Totality」
    /// </remarks>
    public enum AppCategory
    {
        ///<summary>
        /// Meap アプリケーション
        ///</summary>        
        Meap = 0,

        ///<summary>
        /// Native アプリケーション
        ///</summary>
        Native = 1,

        ///<summary>
        /// 不明
        ///</summary>
        Unknown = 9
    }
}
