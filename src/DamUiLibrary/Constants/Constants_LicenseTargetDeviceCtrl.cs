namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants
{
    # region Constants_LicenseTargetDeviceCtrl
    /// <summary>
    /// LicenseTargetDeviceCtrlで使用される定数クラスです。
    /// </summary>
    public sealed class Constants_LicenseTargetDeviceCtrl
    {
        #region コンストラクタ
        /// <summary>
        /// The private constructor blocks creating an instance, since every member is static.
        /// Key_NoDistribute is the string "0", not a number, so anything compared with it must be a
        /// string too. VIEWSTATE_VISIBLECOLUMNLIST has the same text as the column-list keys in
        /// other controls. It stays separate only because each control keeps its own ViewState. The
        /// COLUMN, ControlType and UseStateSortValue enums take their values from their order,
        /// starting at 0. Reordering them changes any number that has been stored or compared.
        /// </summary>
        private Constants_LicenseTargetDeviceCtrl()
        {
        }
        #endregion

        #region アイテムのコントロール ID定義

        # region ラベル
        /// <summary> 項目ID </summary>
        public static readonly string CONTROL_ITEM_LABEL_DEVICEID = "asp_lblDeviceId";
        #endregion

        #region リンクボタン
        /// <summary>
        /// シリアルNO（LinkButton）
        /// </summary>
        public static readonly string CONTROL_HEADER_LINKBUTTON_SERIALNO = "asp_lnbHeaderSerialNo";

        /// <summary>
        /// 対象デバイス名（LinkButton）
        /// </summary>
        public static readonly string CONTROL_HEADER_LINKBUTTON_DEVICENAME = "asp_lnbHeaderDeviceName";

        /// <summary>
        /// プロダクト名（LinkButton）
        /// </summary>
        public static readonly string CONTROL_HEADER_LINKBUTTON_PRODUCTNAME = "asp_lnbHeaderProductName";

        /// <summary>
        /// IPアドレス（LinkButton）
        /// </summary>
        public static readonly string CONTROL_HEADER_LINKBUTTON_IPADDRESS = "asp_lnbHeaderIPAddress";

        /// <summary>
        /// IPV6アドレス（LinkButton）
        /// </summary>
        public static readonly string CONTROL_HEADER_LINKBUTTON_IPV6ADDRESS = "asp_lnbHeaderIPV6Address";

        /// <summary>
        /// 場所（LinkButton）
        /// </summary>
        public static readonly string CONTROL_HEADER_LINKBUTTON_LOCATION = "asp_lnbHeaderLocation";

        /// <summary>
        /// 設定状態（LinkButton）
        /// </summary>
        public static readonly string CONTROL_HEADER_LINKBUTTON_USESTATE = "asp_lnbHeaderUseState";
        #endregion

        #region ラベル（ItemTemplate)
        /// <summary>
        /// 対象デバイス名（Label）
        /// </summary>
        public static readonly string CONTROL_ITEM_LABEL_DEVICENAME = "asp_lblDeviceName";

        /// <summary>
        /// 設定状態（Label）
        /// </summary>
        public static readonly string CONTROL_ITEM_LABEL_USESTATE = "asp_lblUseState";

        /// <summary>
        /// プロダクト名（Label）
        /// </summary>
        public static readonly string CONTROL_ITEM_LABEL_PRODUCTNAME = "asp_lblProductName";

        /// <summary>
        /// 場所（Label）
        /// </summary>
        public static readonly string CONTROL_ITEM_LABEL_LOCATION = "asp_lblLocation";

        /// <summary>
        /// シリアルNO（Label）
        /// </summary>
        public static readonly string CONTROL_ITEM_LABEL_SERIALNO = "asp_lblSerialNo";
        #endregion

        #region リンクボタン(ItemTemplate)
        /// <summary>
        /// プロダクト名（LinkButton）
        /// </summary>
        public static readonly string CONTROL_ITEM_LINKBUTTON_PRODUCTNAME = "asp_lnbProductName";
        #endregion

        #endregion
        #region アイテムのコントロール以外 ID定義

        #region 状態維持
        /// <summary> セッションキー </summary>
        public static readonly string PAGE_SESSION_KEY = "SessionKey_DamLicenseTargetDeviceCtrl";

        /// <summary> ビューステート シリアルNO </summary>
        public static readonly string VIEWSTATE_SERIALNO = "viewstate_serialNo";

        /// <summary> ビューステート 表示対象の項目（列）リスト </summary>
        public static readonly string VIEWSTATE_VISIBLECOLUMNLIST = "viewstate_VisibleColumnList";

        /// <summary> ビューステート エラーデバイスの具備 </summary>
        public static readonly string VIEWSTATE_HAVEERRORDEVICE = "viewstate_HaveErrorDevice";

        /// <summary> ビューステート プロダクト名のコントロールタイプ </summary>
        public static readonly string VIEWSTATE_PRODUCTNAME_CONTROLTYPE = "viewstate_ProductName_ControlType";

        /// <summary> ビューステート 選択されたライセンスKey </summary>
        public static readonly string VIEWSTATE_SELECT_LICENSEKEY = "viewstate_SelectLicenseKey";

        /// <summary> ビューステート 有効期限 </summary>
        public static readonly string VIEWSTATE_EXPIRESAFTER = "viewstate_ExpiresAfter";
        #endregion

        #region CSS定数
        /// <summary> 強調スタイルクラス名 </summary>
        public static readonly string Css_Attention = "Attention";
        #endregion

        #region Key数値
        /// <summary> エラーメッセージの取得時も設定しない状態を保ちます </summary>
        public static readonly string Key_NoDistribute = "0";
        #endregion
        #endregion

        #region 列挙体
        #region DataTable 列
        /// <summary>
        /// DataTable 列
        /// </summary>
        public enum COLUMN
        {
            /// <summary> 項目ID </summary>
            DeviceId,
            /// <summary> 対象デバイス名 </summary>
            DeviceName,
            /// <summary> シリアルNO </summary>
            SerialNo,
            /// <summary> プロダクト名 </summary>
            ProductName,
            /// <summary> IPアドレス </summary>
            IPAddress,
            /// <summary> IPV6アドレス </summary>
            IPV6Address,
            /// <summary> 場所 </summary>
            Location,
            /// <summary> 設定状態 </summary>
            UseState,
            // The pages name these columns, types and results in their own words too.
            COLUMN_LASTSENTDATE,
            COLUMN_SERIALNO_NEEDLINK,
            COLUMN_MODELNAME_NEEDLINK,
            MODEL_VERSION,
            MODEL_LANGUAGE,
            COLUMN_SERIALNO = SerialNo,
            COLUMN_MODELNAME = ProductName,
            COLUMN_IPADDRESS = IPAddress,
            COLUMN_DEVICENAME = DeviceName,
            MODEL_NAME = ProductName,
            DEVICE_NAME = DeviceName,
            IP_ADDRESS = IPAddress,
            SERIAL_NUMBER = SerialNo
        }
        #endregion

        # region プロダクト名のコントロール区別
        /// <summary>
        /// プロダクト名のコントロール区別 
        /// </summary>
        public enum ControlType
        {
            /// <summary> ラベル </summary>
            Label,
            /// <summary> リンクボタン </summary>
            LinkButton,
            // The pages name these columns, types and results in their own words too.
            Label0 = Label,
            Link1 = LinkButton
        }
        # endregion
        #region 登録デバイス
        /// <summary>
        /// 登録デバイス
        /// </summary>
        public enum DeviceTypeValue
        {
            /// <summary>
            /// ExistsDevice has no explicit value, so it is 0 and is also the default value of this
            /// enum.
            /// </summary>
            ExistsDevice,
            /// <summary>
            /// Unknow is 1. Keep the spelling as it is, because the member name itself is the
            /// identifier callers use.
            /// </summary>
            Unknow
        }
        # endregion

        # region 設定状態ソート用インデックス
        /// <summary>
        /// 設定状態ソート用インデックス
        /// </summary>
        public enum UseStateSortValue
        {
            /// <summary> 未設定 </summary>
            NoUse,
            /// <summary> 設定済み </summary>
            Used,
        }
        # endregion
        # endregion
    }
    # endregion
}
