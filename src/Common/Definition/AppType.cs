namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition
{
    /// <summary>
    /// アプリケーション種別を保持するクラス
    /// </summary>
    /// <remarks>
    /// 保持する定数は以下の通り
    /// All：all application 
    ///    通常アプリケーション
    /// Login：login application 
    ///    ServletLib アプリケーション
    ///     Ｓｌ認証対象アプリケーション
    /// Extended：extended application
    ///    機能拡張アプリケーション
    ///     Ｓｌ利用 ホストアプリケーションを持つもの
    /// </remarks>
    [System.Serializable]
    public enum AppType
    {
        ///<summary>
        /// All Application
        ///</summary>
        AllApplication = 1,

        ///<summary>
        /// General application 
        ///</summary>        
        GeneralApp = 2,

        ///<summary>
        /// Login application 
        ///</summary>
        LoginApp = 3,

        ///<summary>
        /// Extended application 
        ///</summary>
        ExtendedApp = 4,

        /// <summary>
        /// Fragment Bundle
        /// </summary>
        FragmentBundle = 5,

        /// <summary>
        /// ApplicationPackage
        /// </summary>
        ApplicationPackage = 6,

        /// <summary>
        /// LEA application (its list counts every checked key)
        /// </summary>
        LEA = 7,

        /// <summary>
        /// ROM update package
        /// </summary>
        RomUpdatePackage = 8,

        /// <summary>
        /// other embedded application (the application management control's view list)
        /// </summary>
        EMBEDDED_OTHER = 9,

        /// <summary>
        /// Unknown アプリケーション種類
        /// </summary>
        Unknown = 0
    }
}
