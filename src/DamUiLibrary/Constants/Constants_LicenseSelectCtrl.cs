using System;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants
{
    # region Constants_LicenseSelectCtrl
    /// <summary>
    /// LicenseSelectCtrlで使用される定数クラスです。
    /// </summary>
    public sealed class Constants_LicenseSelectCtrl
    {
        # region コンストラクタ
        /// <summary>
        /// The private constructor stops anyone creating an instance, so this class is only a
        /// holder for static values. Its members are static readonly rather than const, so other
        /// assemblies read the strings at run time instead of copying them in when they compile.
        /// The view-state keys here reuse names that other controls also use, such as
        /// "ViewState_VisibleColumnList". That does no harm as long as each control writes only to
        /// its own ViewState. SESSION_SELECTLICENSELISTTABLE and PAGE_SESSION_KEY live in Session,
        /// which every page of a user shares, so renaming either one moves that data to a different
        /// slot.
        /// </summary>
        private Constants_LicenseSelectCtrl()
        {
        }
        #endregion

        # region 定数
        /// <summary>
        /// 対象デバイス名のヘッダーリンクボタン
        /// </summary>
        public static readonly string asp_lnbDeviceNameHeader = "asp_lnbDeviceNameHeader";

        /// <summary>
        /// IP AddressのヘッダーリンクボタンのID名
        /// </summary>
        public static readonly string asp_lnbIPAddressHeader = "asp_lnbIPAddressHeader";

        /// <summary>
        /// IP V6 AddressのヘッダーリンクボタンのID名
        /// </summary>
        public static readonly string asp_lnbIPv6AddressHeader = "asp_lnbIPv6AddressHeader";

        /// <summary>
        /// シリアルNOのヘッダーリンクボタン
        /// </summary>
        public static readonly string asp_lnbSerialNoHeader = "asp_lnbSerialNoHeader";

        /// <summary>
        /// アプリケーション名のヘッダーリンクボタン
        /// </summary>
        public static readonly string asp_lnbApplicationNameHeader = "asp_lnbApplicationNameHeader";

        /// <summary>
        /// ライセンス名のヘッダーリンクボタン
        /// </summary>
        public static readonly string asp_lnbLicenseNameHeader = "asp_lnbLicenseNameHeader";

        /// <summary>
        /// 有効期限のヘッダーリンクボタン
        /// </summary>
        public static readonly string asp_lnbExpirationDateHeader = "asp_lnbExpirationDateHeader";

        /// <summary>
        /// 設定状態のヘッダーリンクボタン
        /// </summary>
        public static readonly string asp_lnbUseStateHeader = "asp_lnbUseStateHeader";

        /// <summary>
        /// 登録日時のヘッダーリンクボタン
        /// </summary>
        public static readonly string asp_lnbAddDateTimeHeader = "asp_lnbAddDateTimeHeader";

        /// <summary>
        /// チェックボックスのID名
        /// </summary>
        public static readonly string asp_chbButton = "asp_chbButton";

        /// <summary>
        /// 対象デバイス名のラベルのID名
        /// </summary>
        public static readonly string asp_lblDeviceName = "asp_lblDeviceName";

        /// <summary>
        /// シリアルNOのラベルのID名
        /// </summary>
        public static readonly string asp_lblSerialNo = "asp_lblSerialNo";

        /// <summary>
        /// アプリケーション名のラベルのID名
        /// </summary>
        public static readonly string asp_lblApplicationName = "asp_lblApplicationName";

        /// <summary>
        /// バージョンのラベルのID名
        /// </summary>
        public static readonly string asp_lblVersion = "asp_lblVersion";

        /// <summary>
        /// ライセンス名
        /// </summary>
        public static readonly string asp_lblLicenseName = "asp_lblLicenseName";

        /// <summary>
        /// ドロップダウンリスト
        /// </summary>
        public static readonly string asp_drpLicenseSelect = "asp_drpLicenseSelect";

        /// <summary>
        /// ラベルライセンスエラー
        /// </summary>
        public static readonly string asp_lblLicenseError = "asp_lblLicenseError";

        /// <summary>
        /// ラベルライセンスコントロールタイプ
        /// </summary>
        public static readonly string asp_lblLicenseControlType = "asp_lblLicenseControlType";

        /// <summary>
        /// ラベル有効期限
        /// </summary>
        public static readonly string asp_lblExpirationDate = "asp_lblExpirationDate";

        /// <summary>
        /// ラベルライセンスキー
        /// </summary>
        public static readonly string asp_lblLicenseKey = "asp_lblLicenseKey";

        /// <summary>
        /// ラベル項目ID
        /// </summary>
        public static readonly string asp_lblItemId = "asp_lblItemId";

        /// <summary>
        /// ラベルアプリケーションタイプ
        /// </summary>
        public static readonly string asp_lblAppType = "asp_lblAppType";
        /// <summary>
        /// ラベルエラーアプリケーション
        /// </summary>
        public static readonly string asp_lblApplicationError = "asp_lblApplicationError";

        /// <summary>
        /// ビューステート キー 項目の表示可否リスト
        /// </summary>
        public static readonly string ViewState_VisibleColumnList = "ViewState_VisibleColumnList";

        /// <summary> ビューステート キー ツールバー項目リスト </summary>
        public static readonly string viewstate_ToolbarItemList = "viewstate_ToolbarItemList";

        /// <summary>
        /// ビューステート キー ページの切り替え
        /// </summary>
        public static readonly string viewstate_VisiblePaging = "viewstate_VisiblePaging";

        /// <summary>
        /// ビューステート キー ライセンスフィルター情報の具備
        /// </summary>
        public static readonly string ViewState_VisibleLicenseFilter = "ViewState_VisibleLicenseFilter";

        /// <summary>
        /// ビューステート キー ライセンスフィルター
        /// </summary>
        public static readonly string ViewState_LicenseFilterInfo = "ViewState_LicenseFilterInfo";

        /// <summary> ビューステート キー 選択デバイスリスト </summary>
        public static readonly string ViewState_SelectDeviceList = "ViewState_SelectDeviceList";

        /// <summary> ビューステート キー 選択アプリケーションリスト </summary>
        public static readonly string ViewState_SelectApplicationList = "ViewState_SelectApplicationList";

        /// <summary> ビューステート キー 選択アプリケーションリスト(Native) </summary>
        public static readonly string ViewState_SelectNativeList = "ViewState_SelectNativeList";

        /// <summary> ビューステート キー NativeLicensePackage情報 </summary>
        public static readonly string ViewState_NativePackage = "ViewState_NativePackage";

        /// <summary> ビューステート キー ライセンス表選択Table </summary>
        public static readonly string ViewState_LicenseListTable = "ViewState_LicenseListTable";

        /// <summary> セッションキー 選択ライセンス表Table </summary>
        public static readonly string SESSION_SELECTLICENSELISTTABLE = "Session_SelectLicenseListTable";

        /// <summary> ビューステート キー エラー場所 </summary>
        public static readonly string ViewState_ErrorItemIdList = "ViewState_ErrorItemIdList";

        /// <summary> ライセンス自動設定しない項目 </summary>
        public static readonly string ViewState_NotAutoSelectValueItemIdList = "ViewState_NotAutoSelectValueItemIdList";

        /// <summary> 初回かを判定 </summary>
        public static readonly string ViewState_IsFirstTime = "ViewState_IsFirstTime";

        /// <summary>
        /// ライセンス情報が不要なアプリケーションのLic用キー情報Listを保持
        /// </summary>
        public static readonly string ViewState_NoNeedLicenseAppKeyList = "ViewState_NoNeedLicenseAppKeyList";

        /// <summary>
        /// ログインアプリケーションエラー項目IDリスト
        /// </summary>
        public static readonly string ViewState_LoginAppErrorItemIdList = "ViewState_LoginAppErrorItemIdList";

        /// <summary> 選択必須Error記録用 </summary>
        public static readonly string ViewState_NoneSelectedError = "ViewState_NoneSelectedError";

        /// <summary>アプリケーション選択タイプ(DP/IR)</summary>
        public static readonly string ViewState_LicSelectTaskType = "ViewState_LicSelectTaskType";

        /// <summary> セッションキー </summary>
        public static readonly string PAGE_SESSION_KEY = "Constants_LicenseSelectCtrl";
        #endregion

        # region 列挙体
        # region ライセンスのコントロールのタイプ
        /// <summary>
        /// ライセンスのコントロールのタイプ
        /// </summary>
        public enum LicenseControlType
        {
            /// <summary> ドロップダウン </summary>
            DropDownList,
            /// <summary> ラベル </summary>
            Label,
            /// <summary> 不要 </summary>
            NoNeed,
            /// <summary> 存在しない </summary>
            None,
            // The pages name these columns, types and results in their own words too.
            NOTREQUIRED = NoNeed,
            NONEXISTENCE = None
        }
        #endregion

        # region 選択デバイスの追加（ToolbarItem）で使用
        /// <summary>
        /// 選択デバイスの追加（ToolbarItem）で使用
        /// </summary>
        public enum ToolbarItemType
        {
            /// <summary> 全選択 </summary>
            SelectAll,
            /// <summary> 全解除 </summary>
            ClearAll,
            // The pages name these columns, types and results in their own words too.
            CHECK_BUTTON,
            NO_CHECK_BUTTON,
            TB_MYFILTER,
            TB_FILTER_START,
            SELECTALL = SelectAll,
            CLEARALL = ClearAll
        }
        #endregion

        # region DataTable 列
        /// <summary>
        /// DataTable 列
        /// </summary>
        public enum dt_LicenseColumn
        {
            /// <summary>チェックボタン</summary>
            CheckBox,
            /// <summary>対象デバイス名</summary>
            DeviceName,
            /// <summary>IPv4アドレス</summary>
            IPv4Address,
            /// <summary>IPv6アドレス</summary>
            IPv6Address,    
            /// <summary>シリアルNO</summary>
            SerialNo,             
            /// <summary>アプリケーション名</summary>
            ApplicationName,
            /// <summary>バージョン</summary>
            Version,
            /// <summary>ライセンスコントロール</summary>
            LicenseControl,   
            /// <summary>有効期限</summary>
            ExpirationDate,      
            /// <summary>ライセンスキー</summary>
            LicenseKey,      
            /// <summary>項目ID</summary>
            ItemId,          
            /// <summary>アプリケーションタイプ</summary>
            AppType,         
            // The pages name these columns, types and results in their own words too.
            Page,
            AprosVersion,
            AprosSerial,
            LicenseStatus,
            LicenseError,
            LICENSED_DEVICE_NUM,
            REQUIRED_DEVICE_NUM,
            UNUSED_LICENCES_NUM,
            PRODUCT_ID,
            SITE_ID,
            VENDOR,
            DESCRIPTION,
            Checkbox = CheckBox,
            License = LicenseControl,
            SerialNumber = SerialNo,
            IPAddress = IPv4Address,
            LICENSE_NAME = ApplicationName,
            LICENSE_EXPIRY = ExpirationDate
        }
        #endregion
        # endregion
    }
    # endregion
}
