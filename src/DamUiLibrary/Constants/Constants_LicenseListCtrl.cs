namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants
{
    /// <summary>
    /// LicenseListCtrlで使用される定数クラスです。
    /// </summary>
    public sealed class Constants_LicenseListCtrl
    {
        #region ==================== コンストラクタ ====================
        /// <summary>
        /// コンストラクタ
        /// </summary>
        private Constants_LicenseListCtrl()
        {
        }
        #endregion

        #region ==================== 定数 ====================
        #region ヘッダー ID定義
        /// <summary>ヘッダー ライセンス名のコントロールID名</summary>
        public static readonly string asp_lnbLicenseNameHeader = "asp_lnbLicenseNameHeader";

        /// <summary>ヘッダー タイプ名のコントロールID名</summary>
        public static readonly string asp_lnbLicenseTypeNameHeader = "asp_lnbLicenseTypeNameHeader";

        /// <summary>ヘッダー 対象デバイス数のコントロールID名</summary>
        public static readonly string asp_lnbTargetDeviceHeader = "asp_lnbTargetDeviceHeader";

        /// <summary>ヘッダー 有効期限のコントロールID名</summary>
        public static readonly string asp_lnbExpirationDateHeader = "asp_lnbExpirationDateHeader";

        /// <summary>ヘッダー 設定状態のコントロールID名</summary>
        public static readonly string asp_lnbUseStateHeader = "asp_lnbUseStateHeader";

        /// <summary>ヘッダー 登録日時のコントロールID名</summary>
        public static readonly string asp_lnbAddDateTimeHeader = "asp_lnbAddDateTimeHeader";
        #endregion

        #region アイテムのコントロール ID定義
        /// <summary>アイテム 対象デバイス数のリンクボタンのID名</summary>
        public static readonly string asp_lnbTargetDevice= "asp_lnbTargetDevice";

        /// <summary>アイテム ライセンス名のリンクボタンのID名</summary>
        public static readonly string asp_lnbLicenseName = "asp_lnbLicenseName";

        /// <summary>アイテム タイプ名ラベルのID名</summary>
        public static readonly string asp_lblLicenseTypeName = "asp_lblLicenseTypeName";

        /// <summary>アイテム 有効期限ラベルのID名</summary>
        public static readonly string asp_lblExpirationDate = "asp_lblExpirationDate";

        /// <summary>アイテム 設定状態ラベルのID名</summary>
        public static readonly string asp_lblUseState = "asp_lblUseState";

        /// <summary>シリアルNOのラベルのID名</summary>
        public static readonly string asp_lblSerialNo = "asp_lblSerialNo";

        /// <summary>ライセンスKeyラベルのID名</summary>
        public static readonly string asp_lblLicenseKey = "asp_lblLicenseKey";

        /// <summary>アイテム タイプラベルのID名</summary>
        public static readonly string asp_lblType = "asp_lblType";

        /// <summary>アイテム アーカイブ名ラベルのID名</summary>
        public static readonly string asp_lblArchiveName = "asp_lblArchiveName";

        /// <summary>アイテム ラジオボタンのID名</summary>
        public static readonly string asp_rdbButton = "asp_rdbButton";

        /// <summary>アイテム チェックボタンのID名</summary>
        public static readonly string asp_chbButton = "asp_chbButton";
        #endregion

        #region ページ状態維持
        /// <summary> ビューステート キー 表示対象のボタンタイプ </summary>
        public static readonly string viewstate_DisplayButtonType = "viewstate_DisplayButtonType";

        /// <summary> ビューステート キー 表示対象の項目（列）リスト </summary>
        public static readonly string viewstate_VisibleColumnList = "viewstate_VisibleColumnList";

        /// <summary> ビューステート キー ツールバーアイテム </summary>
        public static readonly string viewstate_ToolbarItemList = "viewstate_ToolbarItemList";

        /// <summary> ビューステートキー：ツールバーアイテムの表示/非表示 </summary>
        public static readonly string viewstate_VisibleToolbar = "viewstate_VisibleToolbar";

        /// <summary>ビューステート: 状態受渡用</summary>
        public static readonly string VIEWSTATE_PASSEDPLUGINLICENSE = "viewstate_PassedPluginLicense";

        /// <summary>ビューステートキー : 選択アプリケーションタイプ</summary>
        public static readonly string VIEWSTATE_SELECT_LICENSETYPE = "VIEWSTATE_SELECT_LICENSETYPE";

        /// <summary>ビューステートキー : 警告メッセージの表示非表示</summary>
        public static readonly string VIEWSTATE_VISIBLEWARNINGMESSAGE = "VIEWSTATE_VISIBLEWARNINGMESSAGE";

        /// <summary>ビューステートキー : アプリケーションIDのリスト </summary>
        public static readonly string VIEWSTATE_SELECTAPPIDLIST = "VIEWSTATE_SELECTAPPIDLIST";
        #endregion

        #region セッションキー
        /// <summary>セッションキー</summary>
        public static readonly string PAGE_SESSION_KEY = "Constants_LicenseListCtrl";
        #endregion

        #region ボタン区別
        /// <summary>
        /// ボタン区別
        /// </summary>
        public enum DisplayButtonType
        {
            /// <summary>
            /// None is 0 and is the default value. The values match the DisplayButtonType in
            /// NativeOptionListCtrl, but the two are separate types, and a cast is needed to go
            /// from one to the other.
            /// </summary>
            None,
            /// <summary>
            /// RadioButton is 1.
            /// </summary>
            RadioButton,
            /// <summary>
            /// CheckBox is 2.
            /// </summary>
            CheckBox,
            // The pages name these columns, types and results in their own words too.
            NONE = None,
            RADIO = RadioButton,
            CHECK = CheckBox,
            LicenseImport = CheckBox
        }
        #endregion

        #region ツールバーアイテム
        /// <summary>
        /// ツールバーアイテム
        /// </summary>
        public enum ToolbarItemType
        {
            /// <summary>
            /// Separator is 0. From Separator through Delete the numbers match the
            /// NativeOptionListCtrl ToolbarItemType.
            /// </summary>
            Separator,
            /// <summary>
            /// SelectAll is 1.
            /// </summary>
            SelectAll,
            /// <summary>
            /// ClearAll is 2.
            /// </summary>
            ClearAll,
            /// <summary>
            /// Add is 3.
            /// </summary>
            Add,
            /// <summary>
            /// Delete is 4. Export, which comes after it, is 5 and exists only in this enum.
            /// </summary>
            Delete,
            /// <summary>出力</summary>
            Export,
            // The pages name these columns, types and results in their own words too.
            Import,
            Refresh,
            Filter,
            UserFilter,
            SEPARATER = Separator,
            SELECT_ALL = SelectAll,
            CLEAR_ALL = ClearAll,
            ADD = Add,
            DELETE = Delete,
            EXPORT = Export
        }
        #endregion

        #region DataTable 列
        /// <summary>
        /// DataTable 列
        /// </summary>
        public enum dt_LicenseColumn
        {
            /// <summary>ラジオボタン</summary>
            RadioButton,    
            /// <summary>チェックボタン</summary>
            CheckBox,       
            /// <summary>ライセンス名</summary>
            LicenseName,    
            /// <summary>タイプ（アプリケーション、ライセンスキー、ライセンスパッケージ）</summary>
            LicenseTypeName,
            /// <summary>対象デバイス数</summary>
            TargetDeviceNumber,
            /// <summary>有効期限</summary>
            ExpirationDate,  
            /// <summary>設定状態（コールバック確認）</summary>
            UseState,        
            /// <summary>登録日時</summary>
            AddDateTime,
            /// <summary>ライセンスKey</summary>
            LicenseKey,
            /// <summary>アーカイブ名</summary>
            ArchiveName,
            // The pages name these columns, types and results in their own words too.
            Service,
            Group,
            AccessPrivilege,
            ImportedBy,
            TargetDevice = TargetDeviceNumber,
            AddDate = AddDateTime,
            LicenseType = LicenseTypeName,
            ImportedOn = AddDateTime,
            ExpireDate = ExpirationDate

        }
        #endregion

        #region LicTypeソート用インデックス
        /// <summary>
        /// LicTypeソート用インデックス
        /// </summary>
        public enum LicTypeSortValue
        {
            /// <summary> MEAPアプリケーション </summary>
            MeapApplication = (int)LicenseType.AppLicense,
            /// <summary> I/Rオプションライセンス </summary>
            IRoption = (int)LicenseType.NativeLicense,
            /// <summary> I/Rパッケージライセンス </summary>
            IRoptionPackage = (int)LicenseType.LicensePackage,
        }
        #endregion

        #region ライセンスタイプ
        /// <summary>
        /// ライセンスタイプ
        /// </summary>
        public enum LicenseType
        {
            /// <summary> アプリケーションライセンス </summary>
            AppLicense      = 0,
            /// <summary> ネイティブライセンス </summary>
            NativeLicense   = 1,
            /// <summary> OPパッケージライセンス </summary>
            LicensePackage  = 2,
            /// <summary> 全ライセンスタイプ </summary>
            All             = 3,
            // The pages name these columns, types and results in their own words too.
            NORMAL = AppLicense,
            NATIVE_OPTION = NativeLicense,
            NATIVE_OPTION_PACKAGE = LicensePackage,
            ALL = All
        }
        #endregion

        #region アイテムのコントロール以外 ID定義
        #endregion

        #endregion
    }
}
