namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants
{
    /// <summary>
    /// 配信方法選択クラス用の定数管理クラス
    /// </summary>
    public sealed class Constants_DistributeTypeSelectCtrl
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        private Constants_DistributeTypeSelectCtrl() { }

        #region 定数

        #region ViewState用定数

        /// <summary>
        /// Target type用キー
        /// </summary>
        public static readonly string VIEWSTATE_VISIBLETARGETTYPE =
            "Constants_DistributeTypeSelectCtrl_ViewState_VisibleTargetType";

        /// <summary>
        /// Select backup file type用キー
        /// </summary>
        public static readonly string VIEWSTATE_SELECTBACKUPFILETYPE =
            "Constants_DistributeTypeSelectCtrl_ViewState_SelectBackupFileType";

        /// <summary>
        /// Select backup file id用キー
        /// </summary>
        public static readonly string VIEWSTATE_SELECTBACKUPFILEID =
            "Constants_DistributeTypeSelectCtrl_ViewState_SelectBackupFileId";

        #endregion

        #endregion
    }
}
