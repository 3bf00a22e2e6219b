/*
 * Holds the strings and the column enum that the native license list control uses: IDs for its
 * header and row controls, view-state keys that keep state across postbacks, and a session key. A
 * lookup by one of these IDs or keys only finds what was declared or stored under the very same
 * string, so a value changed here must also change wherever it is matched. The private constructor
 * is the only constructor, so the class is never instantiated and every member is read through the
 * type name.
 */
namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants
{
    /// <summary>
    /// NativeLicenseListCtrlで使用される定数クラスです。
    /// </summary>
    public sealed class Constants_NativeLicenseListCtrl
    {
        #region ==================== コンストラクタ ====================
        /// <summary>
        /// コンストラクタ
        /// </summary>
        private Constants_NativeLicenseListCtrl()
        {
        }
        #endregion

        #region ==================== 定数 ====================
        #region ヘッダー ID定義
        /// <summary>ヘッダー ネイティブライセンス名のコントロールID名</summary>
        public static readonly string asp_lnbNativeLicenseNameHeader = "asp_lnbNativeLicenseNameHeader";

        /// <summary>ヘッダー 対象デバイス数のコントロールID名</summary>
        public static readonly string asp_lnbTargetDeviceHeader = "asp_lnbTargetDeviceHeader";
        #endregion

        #region アイテムのコントロール ID定義
        /// <summary>ネイティブライセンス名のリンクボタンのID名</summary>
        public static readonly string asp_lnbNativeLicenseName = "asp_lnbNativeLicenseName";

        /// <summary>対象デバイス数のID名</summary>
        public static readonly string asp_lblTargetDeviceNumber = "asp_lblTargetDeviceNumber";

        /// <summary>対象デバイス数ソート用ラベルのID名</summary>
        public static readonly string asp_lblTargetDeviceNumberSort = "asp_lblTargetDeviceNumberSort";

        /// <summary>LicenseKeyのラベルのID名</summary>
        public static readonly string asp_lblNativeLicenseKey = "asp_lblNativeLicenseKey";
        #endregion

        #region ページ状態維持

        /// <summary>ビューステート キー 表示対象の項目（列）リスト</summary>
        public static readonly string viewstate_VisibleColumnList = "viewstate_VisibleColumnList";

        /// <summary>ビューステート ネイティブライセンスリスト</summary>
        public static readonly string viewstate_NativeLicenseList = "viewstate_NativeLicenseList";

        /// <summary>セッションキー</summary>
        public static readonly string PAGE_SESSION_KEY = "Constants_NativeLicenseListCtrl";
        #endregion

        #region ネイティブライセンス列挙体

        # region DataTable 列
        /// <summary>
        /// DataTable 列
        /// </summary>
        public enum dt_LicenseColumn
        {
            /// <summary>ネイティブライセンス名</summary>
            NativeLicenseName,

            /// <summary>対象デバイス数</summary>
            TargetDeviceNumber,

            /// <summary>ライセンスキー</summary>
            LicenseKey,
            // The pages name these columns, types and results in their own words too.
            DeviceName,
            /// <summary>
            /// LicenseName shares the value 0 with NativeLicenseName, so both select the same
            /// column. DeviceName, declared just before it, took the next free value, 3. With two
            /// names on one value, ToString on 0 may return either name.
            /// </summary>
            LicenseName = NativeLicenseName
        }
        #endregion
        #endregion
        #endregion
    }
}
