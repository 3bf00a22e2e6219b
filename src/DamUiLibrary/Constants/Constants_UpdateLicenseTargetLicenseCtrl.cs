/*
 * Collects the column names, command names, session keys and control IDs used by the control that
 * picks the target license when a license is updated. The COLUMN_ strings equal the names of the
 * COLUMN enum members, so COLUMN.LicName.ToString() gives "LicName", the same as COLUMN_LICNAME.
 * Either form therefore reaches the same DataTable column. The column names and command names are
 * const rather than static readonly, so their values are compiled into every caller and can serve
 * as switch case labels. Changing one of them takes effect only once the callers are rebuilt too.
 */
using System;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants
{
    # region Constants_UpdateLicenseTargetLicenseCtrl
    /// <summary>
    /// UpdateLicenseTargetLicenseCtrlで使用される定数クラスです。
    /// </summary>
    public sealed class Constants_UpdateLicenseTargetLicenseCtrl
    {
        # region 定数
        /// <summary> ライセンス名の列名称 </summary>
        public const string COLUMN_LICNAME = "LicName";
        /// <summary> 対象デバイス数の列名称 </summary>
        public const string COLUMN_DEVICECOUNT = "DeviceCount";
        /// <summary> ライセンスIDの列名称 </summary>
        public const string COLUMN_LICID = "LicId";
        /// <summary> アプリケーション名の列名称 </summary>
        public const string COLUMN_APPNAME = "AppName";
        /// <summary> バージョンの列名称 </summary>
        public const string COLUMN_VERSION = "Version";
        /// <summary> CommandName 並び順指定 </summary>
        public const string Cmd_Sort = "Sort";
        /// <summary> CommandName リンク選択 </summary>
        public const string Cmd_Select = "Select";

        /// <summary>セッションキー:使用許諾契約ライセンス</summary>
        public static readonly string SESSION_LICMODEL = "Constants_UpdateLicenseTargetLicenseCtrl_LicModel";
        /// <summary>セッションキー:ライセンスパッケージ</summary>
        public static readonly string SESSION_PACMODEL = "Constants_UpdateLicenseTargetLicenseCtrl_PacModel";
        /// <summary>セッションキー:変更ライセンスのID</summary>
        public static readonly string SESSION_NEWLICID = "Constants_UpdateLicenseTargetLicenseCtrl_NewLicID";
        /// <summary>セッションキー:変更ライセンスパッケージのID</summary>
        public static readonly string SESSION_NEWPACID = "Constants_UpdateLicenseTargetLicenseCtrl_NewPacID";

        #region コントロールID
        /// <summary>ライセンス名ヘッダ</summary>
        public static readonly string Asp_lnkLicNameTitle = "asp_lnkLicNameTitle";
        /// <summary>対象デバイス数ヘッダ</summary>
        public static readonly string Asp_lnkDeviceCountTitle = "asp_lnkDeviceCountTitle";
        /// <summary>アプリケーション名ヘッダ</summary>
        public static readonly string Asp_lnkAppNameTitle = "asp_lnkAppNameTitle";
        /// <summary>バージョンヘッダ</summary>
        public static readonly string Asp_lnkVersionTitle = "asp_lnkVersionTitle";
        /// <summary>ライセンス選択</summary>
        public static readonly string Asp_lnkSelect = "asp_lnkSelect";
        #endregion
        #endregion

        #region 列挙体
        # region DataTable 列
        /// <summary>
        /// DataTable 列
        /// </summary>
        public enum COLUMN
        {
            /// <summary>
            /// ライセンス名
            /// </summary>
            LicName,
            /// <summary>
            /// 対象デバイス数
            /// </summary>
            DeviceCount,
            /// <summary>
            /// ライセンスID
            /// </summary>
            LicId,
            /// <summary>
            /// アプリケーション名
            /// </summary>
            AppName,
            /// <summary>
            /// バージョン
            /// </summary>
            Version
        }
        # endregion
        # endregion

        #region コンストラクタ
        /// <summary>
        /// Placed after the members, where it works the same as anywhere else; being private and
        /// the only constructor, it still prevents instances.
        /// </summary>
        private Constants_UpdateLicenseTargetLicenseCtrl()
        {
        }
        #endregion
    }
    # endregion
}
