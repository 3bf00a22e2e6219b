namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants
{
    # region Constants_ApplicationManagementCtrl
    /// <summary>
    /// ApplicationManagementCtrlで使用される定数クラスです。
    /// </summary>
    public sealed class Constants_ApplicationManagementCtrl
    {
        #region コンストラクタ
        /// <summary>
        /// The private constructor blocks creating an instance. DropDownDisplayItem takes its
        /// values from its order: All is 0 through Package is 4. If the values are used as dropdown
        /// indexes, the order must match the order of the list items.
        /// </summary>
        private Constants_ApplicationManagementCtrl()
        {
        }
        #endregion
        #region 列挙型
        #region DropDownDisplayItem
        /// <summary>
        /// DropDownDisplayItem
        /// </summary>
        public enum DropDownDisplayItem
        {
            /// <summary>
            /// 全アプリ
            /// </summary>
            All,
            /// <summary>
            /// 通常
            /// </summary>
            Nomal,
            /// <summary>
            /// ログイン必要
            /// </summary>
            Login,
            /// <summary>
            /// プレビュー
            /// </summary>
            Flagment,
            /// <summary>
            /// バンドル
            /// </summary>
            Package
        }
        #endregion
        #endregion
    }
    # endregion
}
